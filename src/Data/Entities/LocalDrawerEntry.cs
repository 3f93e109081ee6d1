namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Stores a drawer add/remove transaction locally and queues it for upload to BC.
/// Once <see cref="SyncedToBC"/> is true the row serves as a local audit trail
/// until it is removed during a <c>ClearAllSyncedDataAsync</c> call.
/// Both add-cash and remove-cash entries live here, distinguished by DocumentType.
/// </summary>
public class LocalDrawerEntry
{
    /// <summary>
    /// Local key; IdempotencyKey, not Id, is what the server sees.
    /// </summary>
    public int Id { get; set; }

    /// <summary>BC ShiftId this entry belongs to — mirrors CurrentShiftId.</summary>
    public string ShiftNo { get; set; } = string.Empty;
    /// <summary>BC drawer ID — mirrors CurrentDrawerId.</summary>
    public string DrawerId { get; set; } = string.Empty;
    /// <summary>
    /// BC info document type. Allowed values (from InfoType page 70804557):
    ///   opening (0), transfer-in (1), transfer-out (2), sale (3), refund (4),
    ///   add-cash (5), remove-cash (6), tender-declaration (7), return (8), closing (9).
    /// </summary>
    public string DocumentType { get; set; } = string.Empty;
    /// <summary>Human-readable reason note — stFinanceEntry.Description.</summary>
    public string Description { get; set; } = string.Empty;
    /// <summary>Payment method code — stFinanceEntry.PaymentType.</summary>
    public string PaymentMethod { get; set; } = string.Empty;
    /// <summary>
    /// Amount in CurrencyCode; the direction comes from DocumentType rather than the sign.
    /// </summary>
    public decimal Amount { get; set; }
    public int StaffId { get; set; }
    /// <summary>
    /// PostingDate and PostingTime are held as text in the format the server expects, separate from
    /// CreatedAt.
    /// </summary>
    public string PostingDate { get; set; } = string.Empty;
    public string PostingTime { get; set; } = string.Empty;
    public string StoreId { get; set; } = string.Empty;
    /// <summary>
    /// ReasonCode and Comment are nullable yet default to empty; treat both alike.
    /// </summary>
    public string? ReasonCode { get; set; } = string.Empty;
    public string CurrencyCode { get; set; } = string.Empty;
    public string? Comment { get; set; } = string.Empty;
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
    public bool SyncedToBC { get; set; }
    /// <summary>
    /// Set with UploadError on a failed upload; the row stays unsynced so it can be retried.
    /// </summary>
    public DateTime? UploadFailedAt { get; set; }
    public string? UploadError { get; set; }
    /// <summary>Client-generated key sent as <c>entryId</c> to the BC drawer-entry API.</summary>
    public string IdempotencyKey { get; set; } = string.Empty;
}
