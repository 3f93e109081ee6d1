/*
 * Three record types hold rows of the transfer, customer and cash-entry operation logs, each
 * pairing its own identifying fields with the same processing status, last error, retry count,
 * timestamps and job queue fields. As records they compare by property value rather than by
 * reference, and every property has a public setter.
 */
namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Riga monitor transazioni: <c>TransferOperation</c> sincronizzata nel log
/// locale, con lo stato di elaborazione in BC.
/// </summary>
public sealed record TransferOperationDto : PullDtoBase
{
    public int EntryNo { get; set; }
    public Guid ClientKey { get; set; }
    /// <summary>
    /// The null! initializer only silences the compiler's nullable warning, so the property still
    /// holds null until something assigns it.
    /// </summary>
    public string Operation { get; set; } = null!;
    public string DocumentNo { get; set; } = null!;
    public string ProcessingStatus { get; set; } = null!;
    public string? LastError { get; set; }
    /// <summary>
    /// A new instance starts at zero retries until a value is assigned.
    /// </summary>
    public int RetryCount { get; set; }
    public DateTime? TransactionDateTime { get; set; }
    /// <summary>
    /// Null means no processed time has been set.
    /// </summary>
    public DateTime? ProcessedDateTime { get; set; }
    public string? JobQueueStatus { get; set; }
    public bool JobOverdue { get; set; }
}

/// <summary>
/// Riga monitor transazioni cliente (<c>CustomerOperation</c>).
/// </summary>
public sealed record CustomerOperationDto : PullDtoBase
{
    public int EntryNo { get; set; }
    public Guid ClientKey { get; set; }
    public string Operation { get; set; } = null!;
    public string CustomerNo { get; set; } = null!;
    public string ProcessingStatus { get; set; } = null!;
    public string? LastError { get; set; }
    public int RetryCount { get; set; }
    public DateTime? TransactionDateTime { get; set; }
    public DateTime? ProcessedDateTime { get; set; }
    public string? JobQueueStatus { get; set; }
    public bool JobOverdue { get; set; }
}

/// <summary>
/// Riga monitor movimenti di cassa (<c>CashEntryOperation</c>).
/// </summary>
public sealed record CashEntryOperationDto : PullDtoBase
{
    public int EntryNo { get; set; }
    public Guid ClientKey { get; set; }
    public string EntryType { get; set; } = null!;
    public string StoreId { get; set; } = null!;
    public string DeviceId { get; set; } = null!;
    public string ShiftNo { get; set; } = null!;
    public string DrawerId { get; set; } = null!;
    /// <summary>
    /// Decimal keeps cash amounts exact in base ten, so a value such as 0.10 is not rounded the way
    /// a double would round it.
    /// </summary>
    public decimal Amount { get; set; }
    public int DrawerHistoryNo { get; set; }
    public string JournalDocumentNo { get; set; } = null!;
    public string ProcessingStatus { get; set; } = null!;
    public string? LastError { get; set; }
    public int RetryCount { get; set; }
    public DateTime? TransactionDateTime { get; set; }
    public DateTime? ProcessedDateTime { get; set; }
    public string? JobQueueStatus { get; set; }
    /// <summary>
    /// Defaults to false when nothing assigns it.
    /// </summary>
    public bool JobOverdue { get; set; }
}
