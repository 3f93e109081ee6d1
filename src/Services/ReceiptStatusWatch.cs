using System.Collections.Concurrent;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

// Watches the Business Central posting status of uploaded sale and return receipts from the
// last week that are not yet marked posted. Posted receipts are marked so they are not asked
// again; receipts Business Central refused are reported once on the UI message bus.
public static class ReceiptStatusWatch
{
    public static readonly TimeSpan Interval = TimeSpan.FromMinutes(5);
    // How far back unposted receipts are checked.
    public const int LookbackDays = 7;
    // Receipt numbers sent per status request.
    public const int BatchSize = 100;

    public const string PostOperation = "post";

    public const string ReceiptRefused =
        "Receipt {0} could not be posted in Business Central ({1}): {2} Correct it in Business Central; the sale stays recorded on this till.";
    public const string ReturnRefused =
        "Return receipt {0} could not be posted in Business Central ({1}): {2} Correct it in Business Central; the return stays recorded on this till.";

    // Reports the same refusal once, not once per poll.
    static readonly ConcurrentDictionary<string, byte> Reported = new();

    public static async Task<int> CheckAsync(
        BraratiaDbContext db, IBcApiClient api, IUiMessageBus? bus, string companyId, CancellationToken ct = default)
    {
        // A blank company id checks nothing and reports zero refusals.
        if (string.IsNullOrWhiteSpace(companyId))
        {
            return 0;
        }

        // UTC is compared with PostingDateTime, so PostingDateTime must be stored in UTC for the
        // seven-day window to hold.
        var since = DateTime.UtcNow.AddDays(-LookbackDays);
        var orders = await db.RetailTransactions
            .Where(t => (t.DocumentType == DocumentType.Sale || t.DocumentType == DocumentType.Return)
                && t.BcReceiptNo != null && !t.BcPostedStatus && t.PostingDateTime >= since)
            .ToListAsync(ct);

        var reported = 0;
        // Each status request is scoped to one store, with at most BatchSize receipt numbers, e.g.
        // 250 receipts in one store make three requests: 100, 100, 50.
        foreach (var store in orders.GroupBy(t => t.StoreId))
        {
            foreach (var batch in store.Chunk(BatchSize))
            {
                var statuses = await api.GetOrderReceiptStatusAsync(
                    companyId, store.Key, batch.Select(t => t.BcReceiptNo).ToList(), ct);
                if (!statuses.Success)
                {
                    // A failed batch is skipped and retried on the next poll; the other batches
                    // still run.
                    continue;
                }

                foreach (var status in CustomerOrderPending.ReadReceiptStatuses(statuses.Data))
                {
                    // A status matches only a receipt in its own batch, compared
                    // case-insensitively. Unmatched statuses are ignored.
                    var order = batch.FirstOrDefault(t =>
                        string.Equals(t.BcReceiptNo, status.PosReceiptNo, StringComparison.OrdinalIgnoreCase));
                    if (order is null)
                    {
                        continue;
                    }

                    if (status.ProcessingStatus == "Posted")
                    {
                        // Only "Posted" marks the receipt. Other statuses leave it to be asked
                        // again until it leaves the lookback window.
                        order.BcPostedStatus = true;
                    }
                    else if (status.ProcessingStatus is "Error" or "NeedsAttention")
                    {
                        // The cache lives in memory only, so a refusal still pending is
                        // reported again after a restart.
                        var key = $"{status.PosReceiptNo}|{status.ProcessingStatus}|{status.LastError}";
                        // TryAdd succeeds only for the first caller, so concurrent checks cannot
                        // report the same refusal twice.
                        if (Reported.TryAdd(key, 0))
                        {
                            var refusedMessage = order.DocumentType == DocumentType.Return
                                ? ReturnRefused
                                : ReceiptRefused;
                            bus?.Publish("bcOperationOutcome", new
                            {
                                subject = "Receipt",
                                operation = PostOperation,
                                key = status.PosReceiptNo,
                                state = "Error",
                                message = string.Format(
                                    refusedMessage,
                                    status.PosReceiptNo, status.ProcessingStatus, status.LastError)
                            });
                            reported++;
                        }
                    }
                }
            }
        }

        // Saves the posted flags once, after all batches. A cancellation or exception before this
        // point discards every flag set in this run.
        await db.SaveChangesAsync(ct);
        // Returns the count of refusals newly published this run, not the total unposted.
        return reported;
    }
}
