/*
 * Declares four sealed records that hold rows pulled by sync, each extending PullDtoBase with
 * settable properties that are all nullable except one.
 */
namespace BRARATIA.App.Services.Sync;

/// <summary>Pulled shift row.</summary>
public sealed record PosShiftDto : PullDtoBase
{
    public string? ShiftNo { get; set; }
    public string? StoreCode { get; set; }
    public string? DeviceId { get; set; }
    public string? OwnerUserName { get; set; }
    /// <summary>
    /// Unlike the other fields, StaffId is a non-nullable int, so a row where it is never set keeps
    /// the default 0 rather than null.
    /// </summary>
    public int StaffId { get; set; }
    public string? Status { get; set; }
    public DateTime? OpenedAt { get; set; }
    /// <summary>
    /// ClosedAt is nullable, so a shift row can carry no close time at all.
    /// </summary>
    public DateTime? ClosedAt { get; set; }
}

/// <summary>Pulled POS user row.</summary>
public sealed record PosUserDto : PullDtoBase
{
    public string? UserName { get; set; }
    public string? AuthenticationEmail { get; set; }
    public string? ContactEmail { get; set; }
}

/// <summary>Pulled device row.</summary>
public sealed record DeviceDto : PullDtoBase
{
    public string? DeviceId { get; set; }
    public string? DeviceName { get; set; }
    public string? StoreId { get; set; }
    public string? HardwareProfile { get; set; }
}

/// <summary>Pulled user setup row.</summary>
public sealed record UserSetupDto : PullDtoBase
{
    public string? UserId { get; set; }
    public string? ZaldarexPosDeviceId { get; set; }
    public string? SalespersonPurchaserCode { get; set; }
}
