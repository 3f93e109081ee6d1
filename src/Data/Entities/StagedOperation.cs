namespace BRARATIA.App.Data.Entities;

/// <summary>
/// One staged operation sent to Business Central, with the outcome this register
/// recorded and the server's own job queue state for it.
/// </summary>
public class StagedOperation : ISyncEntity
{
    /// <summary>
    /// Client own identifier for this row.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// The send's idempotency key, the same on every resend.
    /// </summary>
    public Guid ClientKey { get; set; }

    /// <summary>
    /// Kind and Operation describe what was posted; Reference names the local document.
    /// </summary>
    public string Kind { get; set; } = string.Empty;

    public string Operation { get; set; } = string.Empty;

    public string Reference { get; set; } = string.Empty;

    public decimal Amount { get; set; }

    /// <summary>
    /// Outcome recorded on this register; may differ from ReportedOutcome until reported forward.
    /// </summary>
    public string Outcome { get; set; } = string.Empty;

    /// <summary>
    /// What this register reported forward to the server.
    /// </summary>
    public string ReportedOutcome { get; set; } = string.Empty;

    /// <summary>
    /// The most recent reason an attempt failed.
    /// </summary>
    public string LastError { get; set; } = string.Empty;

    /// <summary>
    /// When the operation was first staged, in UTC.
    /// </summary>
    public DateTime RequestedAtUtc { get; set; }

    /// <summary>
    /// Business Central's own job queue state for this post.
    /// </summary>
    public string JobQueueStatus { get; set; } = string.Empty;

    /// <summary>
    /// Whether the job queue missed its deadline to process this post.
    /// </summary>
    public bool JobOverdue { get; set; }

    /// <summary>
    /// When the outcome was first settled; null until then.
    /// </summary>
    public DateTime? ProcessedAtUtc { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
