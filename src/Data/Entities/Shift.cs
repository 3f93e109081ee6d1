namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A staff member's working period on this device: opened with a starting amount,
/// closed with a closing amount.
/// </summary>
public class Shift : ISyncEntity
{
    /// <summary>
    /// Shift key; sales and reconciliations refer back to it as text.
    /// </summary>
    public string ShiftId { get; set; } = string.Empty;

    public int StaffId { get; set; }

    public string StoreId { get; set; } = string.Empty;

    /// <summary>
    /// Client generated idempotency key.
    /// </summary>
    public string IdempotencyKey { get; set; } = string.Empty;

    /// <summary>
    /// The device the shift was opened on.
    /// </summary>
    public string? DeviceId { get; set; }

    public DateTime StartDateTime { get; set; }

    /// <summary>
    /// Null while the shift is open, set together with ClosingAmount at close.
    /// </summary>
    public DateTime? EndDateTime { get; set; }

    /// <summary>
    /// Cash counted into the drawer at open; the base an expected closing amount grows from.
    /// </summary>
    public decimal StartingAmount { get; set; }

    /// <summary>
    /// Null while the shift is still open.
    /// </summary>
    public decimal? ClosingAmount { get; set; }

    /// <summary>
    /// Reason code recorded for a closing discrepancy; null where none was recorded.
    /// </summary>
    public string? DiscrepancyReasonCode { get; set; }

    /// <summary>
    /// Business Central's own code for this shift; null on a row that never reached it.
    /// </summary>
    public string? BcShiftCode { get; set; }

    /// <summary>
    /// Open or closed state; check it together with EndDateTime.
    /// </summary>
    public ShiftStatus Status { get; set; }

    /// <summary>
    /// The signed on local user's username, copied rather than referenced.
    /// </summary>
    public string? OwnerUserName { get; set; }

    /// <summary>
    /// Set on a shift rebuilt after a datastore reset.
    /// </summary>
    public bool RestoredAfterReset { get; set; }

    /// <summary>
    /// The moment that restore finished.
    /// </summary>
    public DateTime? RestoreCompletedAt { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }

    public Store? StoreNavigation { get; set; }

    public Staff? StaffNavigation { get; set; }
}
