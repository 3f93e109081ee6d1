using System.Linq.Expressions;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Result of syncing one business-central entity to local POS cache.
/// </summary>
public sealed record SyncEntityResult(
    string EntityName,
    bool Success,
    int Inserted,
    int Updated,
    int Skipped,
    string? Error,
    int TransportFailed = 0,
    bool Unsupported = false,
    string? ReferenceId = null,
    bool PullStopped = false)
{
    /// <summary>
    /// Success with no error text. Counts default to zero, so a call that passes only the name
    /// records a pull that changed nothing.
    /// </summary>
    public static SyncEntityResult Ok(string name, int inserted = 0, int updated = 0, int skipped = 0)
        => new(name, true, inserted, updated, skipped, null);

    /// <summary>
    /// Still counts as Success, but carries the message in Error and sets PullStopped so callers
    /// can tell a stop at a limit apart from a finished pull.
    /// </summary>
    public static SyncEntityResult StoppedAtLimit(
        string name, string message, int inserted = 0, int updated = 0, int skipped = 0)
        => new(name, true, inserted, updated, skipped, message, 0, false, null, PullStopped: true);

    /// <summary>
    /// Use this when there is no exception to inspect. The message is kept verbatim and every count
    /// is zero.
    /// </summary>
    public static SyncEntityResult Failed(string name, string error)
        => new(name, false, 0, 0, 0, error);

    /// <summary>
    /// Failure shaped by the captured exception. An access denial keeps its message and
    /// reference id, so support can match it to the server event.
    /// </summary>
    public static SyncEntityResult Failed(string name, Exception ex)
    {
        // Only an access denial found in the exception brings a reference id. Any other exception
        // keeps just its own Message.
        var denied = BcAccessDenied.Find(ex);

        return denied is null
            ? new(name, false, 0, 0, 0, ex.Message)
            : new(name, false, 0, 0, 0, denied.Message, 0, false, denied.ReferenceId);
    }

    /// <summary>
    /// Success is false and Unsupported is true, so callers can tell an entity set the server lacks
    /// from a failed download.
    /// </summary>
    public static SyncEntityResult UnsupportedEntitySet(string entitySet, string error)
        => new(entitySet, false, 0, 0, 0, error, 0, true);

    /// <summary>
    /// Unlike Failed, this keeps the counts reached before the stop, including rows lost to
    /// transport errors.
    /// </summary>
    public static SyncEntityResult Incomplete(
        string name, string error, int inserted = 0, int updated = 0, int skipped = 0, int transportFailed = 0)
        => new(name, false, inserted, updated, skipped, error, transportFailed);
}

/// <summary>
/// Contract for entity syncers.
/// </summary>
public interface IEntitySyncer
{
    string EntityName { get; }
    string EntitySet { get; }                 // e.g. "posCustomers"
    SyncDirection Direction { get; }
    Task<SyncEntityResult> SyncAsync(SyncContext ctx, CancellationToken ct);

    // The local CLR type backing the rows this syncer writes.
    Type? LocalEntityType => null;
}
