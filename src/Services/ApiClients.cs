using System;
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services;

/// <summary>
/// Drawer history entry exchanged with the back office; string properties default to empty rather
/// than null, so a missing JSON field reads as "".
/// </summary>
public sealed record BcDrawerHistoryDto
{
    public Guid SystemId { get; set; }
    public int No { get; set; }
    public string DrawerId { get; set; } = "";
    public string DocumentType { get; set; } = "";
    public string Description { get; set; } = "";
    public decimal Amount { get; set; }
    public string PaymentMethod { get; set; } = "";
    /// <summary>
    /// Date and time travel as separate strings and are not parsed here.
    /// </summary>
    public string PostingDate { get; set; } = "";
    public string PostingTime { get; set; } = "";
    public int StaffId { get; set; }
    public string StoreId { get; set; } = "";
    public string ReasonCode { get; set; } = "";
    public string DocumentNo { get; set; } = "";
    public bool ClosedOut { get; set; }
    public string ShiftNo { get; set; } = "";
    public string CurrencyCode { get; set; } = "";
    /// <summary>
    /// When the key is null, the property is left out of the serialized JSON entirely instead of
    /// being written as null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public Guid? ClientIdempotencyKey { get; set; }
    public string PaymentKind { get; set; } = "";
}

/// <summary>
/// Terminal registration record; SystemId and the timestamps are nullable, so they can be absent.
/// </summary>
public sealed record BcDeviceRegistrationDto
{
    public Guid? SystemId { get; set; }
    public string DeviceId { get; set; } = "";
    public string DeviceName { get; set; } = "";
    public string StoreId { get; set; } = "";
    public string AppVersion { get; set; } = "";
    public int QueueDepth { get; set; }
    public string ApprovalStatus { get; set; } = "";
    public DateTime? LastSeenDateTime { get; set; }
    public bool SelfRegistered { get; set; }
    public DateTime? RegisteredDateTime { get; set; }
}
