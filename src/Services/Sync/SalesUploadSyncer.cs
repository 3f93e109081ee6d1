using System.Linq.Expressions;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Uploads unsynced completed transactions to Business Central, oldest first.
/// Only transactions whose shift already carries a BC shift number are sent;
/// the others are counted as waiting for a shift number. Failures leave
/// transactions unsynced so they re-drain next cycle. Transactions BC refused
/// for good (RetailTransaction.BcUploadFailedAt) are skipped by the drain and
/// reported instead.
/// </summary>
public class SalesUploadSyncer : IEntitySyncer
{
    /// <summary>
    /// What the result says when neither the push attempts nor the shift check
    /// give a reason for the work left behind.
    /// </summary>
    private const string UnreportedFailure =
        "Business Central did not accept one or more transactions and gave no reason.";

    /// <summary>
    /// {0} is the number of refused transactions and {1} is the list of "receipt: error" entries
    /// joined with PermanentFailureSeparator.
    /// </summary>
    private const string PermanentFailureSummary =
        "{0} transaction(s) were refused by Business Central because of a setup problem and will not be sent again: {1}";

    private const string PermanentFailureSeparator = " | ";

    /// <summary>
    /// EntitySet names the Business Central endpoint this syncer reports on; Direction marks it as
    /// upload only.
    /// </summary>
    public string EntityName => "SalesUpload";
    public string EntitySet => "posTransactionIngest";
    public SyncDirection Direction => SyncDirection.Push;

    public async Task<SyncEntityResult> SyncAsync(SyncContext ctx, CancellationToken ct)
    {
        var db = ctx.Services.GetRequiredService<BraratiaDbContext>();
        var transactionPush = ctx.Services.GetRequiredService<ITransactionPushService>();
        var logger = ctx.Services.GetRequiredService<ILoggerFactory>().CreateLogger($"{EntityName}Syncer");
        // Without a company there is nowhere to post, so nothing is queried.
        if (string.IsNullOrEmpty(ctx.CompanyId))
            return SyncEntityResult.Failed(EntityName, "No company selected — cannot upload");
        try
        {
            // Oldest first preserves numbering and avoids pushing a later sale that
            // references a still-unsynced earlier one (prepayment adjustment / credit memo).
            var unsyncedQuery = db.RetailTransactions
                .Include(t => t.Lines)
                .Include(t => t.Payments)
                .Where(t => t.BcSyncedAt == null && t.BcUploadFailedAt == null
                            && (t.DocumentType == DocumentType.Sale
                                || t.DocumentType == DocumentType.Return
                                || t.DocumentType == DocumentType.CustomerOrder
                                || t.DocumentType == DocumentType.Layaway)
                            && t.PosStatus == PosStatus.Completed
                            // Only sales whose shift already has a BC shift number can be sent.
                            && db.Shifts.Any(s => s.ShiftId == t.ShiftId && s.BcShiftCode != null))
                .OrderBy(t => t.PostingDateTime);

            // Sales whose shift has no BC shift number yet stay in the queue.
            var awaitingShiftNo = await db.RetailTransactions
                .CountAsync(t => t.BcSyncedAt == null && t.BcUploadFailedAt == null
                                 && (t.DocumentType == DocumentType.Sale || t.DocumentType == DocumentType.Return
                                     || t.DocumentType == DocumentType.CustomerOrder
                                     || t.DocumentType == DocumentType.Layaway)
                                 && t.PosStatus == PosStatus.Completed
                                 && !db.Shifts.Any(s => s.ShiftId == t.ShiftId && s.BcShiftCode != null), ct);

            // A BatchSize of zero or less means no limit: the whole backlog is loaded and sent in
            // one request.
            var uploadable = ctx.BatchSize > 0
                ? await unsyncedQuery.Take(ctx.BatchSize).ToListAsync(ct)
                : await unsyncedQuery.ToListAsync(ct);

            // pushedMalformed counts accepted transactions that the InvalidEntityIdFilter flagged,
            // kept apart from pushed so the result can report them separately.
            int pushed = 0, pushedMalformed = 0, rejected = 0, transport = 0, waiting = 0;
            string? failureDetail = null;
            // Evaluated before the push, in the same order as uploadable.
            var malformed = uploadable.Select(IntegrationEndpoints.InvalidEntityIdFilter).ToList();
            // One request, however many transactions are ready. A single
            // transaction keeps the single-record path.
            IReadOnlyList<PushAttempt> attempts;
            if (uploadable.Count > 1)
            {
                attempts = await transactionPush.TryPushBatchAsync(uploadable, ct);
            }
            else if (uploadable.Count == 1)
            {
                var single = await transactionPush.TryPushAsync(uploadable[0], ct);
                attempts = [single];
            }
            else
            {
                // With nothing to send, no request is made and the loop below does nothing.
                attempts = [];
            }
            // uploadable, malformed and attempts are parallel lists.
            for (var i = 0; i < uploadable.Count; i++)
            {
                ct.ThrowIfCancellationRequested();
                var txn = uploadable[i];
                var isMalformed = malformed[i];
                // Indexing assumes the push services return exactly one attempt per transaction,
                // in input order; a shorter list throws and the whole cycle fails.
                var attempt = attempts[i];
                // Success is read from the entity, not from the attempt outcome: the push services
                // mark BcSyncedAt on the loaded transaction when it is accepted.
                if (txn.BcSyncedAt.HasValue)
                {
                    if (isMalformed) pushedMalformed++;
                    else pushed++;
                    continue;
                }
                if (attempt.Outcome == PushOutcome.Rejected) rejected++;
                else if (attempt.Outcome == PushOutcome.TransportFailed) transport++;
                else if (attempt.Outcome != PushOutcome.RejectedPermanently) waiting++;
                // The last reported reason is kept.
                if (!string.IsNullOrWhiteSpace(attempt.Error))
                    failureDetail = attempt.Error;
            }

            // Idle cycles are not logged, to keep the log quiet.
            if (uploadable.Count > 0 || awaitingShiftNo > 0)
                logger.LogInformation(
                    "Sales upload: {Pushed} accepted, {Rejected} rejected, {Transport} undelivered, {Waiting} waiting, {Batch} attempted, {AwaitingShiftNo} awaiting a shift number (batch size {Size}).",
                    pushed, rejected, transport, waiting, uploadable.Count, awaitingShiftNo,
                    ctx.BatchSize);

            // Transactions BC refused for good are never resent; they are
            // reported so the cycle does not count as finished.
            var reviewBacklog = await db.RetailTransactions
                .Where(t => t.BcSyncedAt == null && t.BcUploadFailedAt != null)
                .OrderBy(t => t.PostingDateTime)
                .Select(t => new { t.ReceiptNo, t.No, t.BcUploadError })
                .ToListAsync(ct);
            // Checked before the ordinary outcome so a refused-for-good backlog always makes the
            // cycle incomplete, even when everything else went out. The failed count adds the
            // backlog to the rejected, waiting and awaiting figures.
            if (reviewBacklog.Count > 0)
                return SyncEntityResult.Incomplete(EntityName,
                    string.Format(PermanentFailureSummary, reviewBacklog.Count,
                        string.Join(PermanentFailureSeparator, reviewBacklog.Select(f =>
                            $"{(string.IsNullOrEmpty(f.ReceiptNo) ? f.No : f.ReceiptNo)}: {f.BcUploadError}"))),
                    pushed, pushedMalformed, rejected + waiting + awaitingShiftNo + reviewBacklog.Count, transport);

            // Waiting alone does not make the cycle incomplete; it is passed to Ok as its own
            // count.
            if (rejected + transport + awaitingShiftNo == 0)
                return SyncEntityResult.Ok(EntityName, pushed, pushedMalformed, waiting);

            // There is work left that could not go out, so the cycle is not complete.
            var cause = failureDetail ??
                (awaitingShiftNo > 0
                    ? $"{awaitingShiftNo} completed transaction(s) cannot be uploaded yet: their shift has no Business Central shift number."
                    : UnreportedFailure);
            return SyncEntityResult.Incomplete(EntityName, cause,
                pushed, pushedMalformed, rejected + waiting + awaitingShiftNo, transport);
        }
        catch (Exception ex)
        {
            // The inner message is preferred because it usually holds the database or HTTP reason;
            // the outer one is used when there is none.
            var detail = ex.InnerException?.Message ?? ex.Message;
            // Nothing is marked synced or failed here, so every queued sale is picked up again
            // next cycle.
            logger.LogWarning(ex, "Sales upload failed; queued sales stay drainable.");
            return SyncEntityResult.Failed(EntityName, detail);
        }
    }
}
