namespace BRARATIA.App.Data.Entities;

/// <summary>
/// One attempt to record a finished retail sale in Business Central. Every attempt
/// of one sale shares its <see cref="ClientKey"/>, which is also the idempotency key
/// the sale names.
/// </summary>
public class SenderLog
{
    /// <summary>
    /// Local row key; one sale can have many rows, one per attempt.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Shared across every attempt of one sale, so grouping by it gives the attempt history.
    /// </summary>
    public string ClientKey { get; set; } = string.Empty;

    public string LocalReceiptNo { get; set; } = string.Empty;

    public string StoreId { get; set; } = string.Empty;

    public string DeviceId { get; set; } = string.Empty;

    /// <summary>
    /// Always the sale lane.
    /// </summary>
    public string Lane { get; set; } = "sale";

    public DateTime AttemptUtc { get; set; }

    /// <summary>
    /// The outcome name, stored as text.
    /// </summary>
    public string Outcome { get; set; } = string.Empty;

    /// <summary>
    /// The receipt number the service assigned, present once an attempt settled.
    /// </summary>
    public string? AssignedReceiptNo { get; set; }

    /// <summary>
    /// Null where the attempt failed before any HTTP reply arrived.
    /// </summary>
    public int? HttpStatus { get; set; }

    /// <summary>
    /// Failure detail of this attempt; null on success.
    /// </summary>
    public string? ErrorText { get; set; }

    /// <summary>
    /// The exact JSON the attempt posted.
    /// </summary>
    public string? RequestPayload { get; set; }
}
