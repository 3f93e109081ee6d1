/*
 * Checks a customer-order edit and passes it to Business Central, returning a JSON string with
 * success, error or message fields in every case. Guards run in a fixed order: the order number
 * must be present, then five refusal helpers, then payload checks for at least one
 * positive-quantity line and for line precision. When the order has a local header, it works out
 * per item and unit how much stock the edit adds and refuses if the store is short. After Business
 * Central accepts the edit, the local header is marked as having a change pending and is no longer
 * editable.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public partial class CustomerOrderService : ICustomerOrderService
{
    public async Task<string?> UpdateCustomerOrderAsync(string orderNo, string jsonPayload, CancellationToken ct = default)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(orderNo))
                return JsonSerializer.Serialize(new { success = false, error = "Order number is required." }, JsonOptions);

            // Each refusal helper returns a ready-made error JSON or null, and the first non-null
            // one is returned, so the order of these calls decides which message the user sees.
            var unsyncedError = await RefuseUnsyncedOrderAsync(orderNo, ct);
            if (unsyncedError is not null)
                return unsyncedError;

            var pendingPostingError = await RefusePendingPostingAsync(orderNo, ct);
            if (pendingPostingError is not null)
                return pendingPostingError;

            var pendingChangeError = await RefusePendingChangeAsync(orderNo, ct);
            if (pendingChangeError is not null)
                return pendingChangeError;

            var completedError = await RefuseCompletedOrderAsync(orderNo, ct);
            if (completedError is not null)
                return completedError;

            var postedEditError = await RefusePostedOrderEditAsync(orderNo, ct);
            if (postedEditError is not null)
                return postedEditError;

            using var jDoc = JsonDocument.Parse(jsonPayload);
            var root = jDoc.RootElement;

            // Refused when lines is missing or not an array, or when no line has a numeric
            // quantity above zero; setting every quantity to 0 therefore cannot empty the order.
            if (!root.TryGetProperty("lines", out var lines) || lines.ValueKind != JsonValueKind.Array
                || !lines.EnumerateArray().Any(l => l.TryGetProperty("quantity", out var q)
                    && q.ValueKind == JsonValueKind.Number && q.GetDecimal() > 0))
            {
                return JsonSerializer.Serialize(new
                {
                    success = false,
                    error = $"Order {orderNo} must keep at least one line. To stop the order, cancel it instead."
                }, JsonOptions);
            }

            if (root.TryGetProperty("lines", out var lineArr) && lineArr.ValueKind == JsonValueKind.Array)
            {
                var precisionError = await RefuseOrderLinePrecisionAsync(lineArr, ct);
                if (precisionError is not null)
                    return precisionError;
            }

            var header = await _db.CustomerOrderHeaders
                .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);

            if (header is not null && root.TryGetProperty("lines", out var newLinesEl) && newLinesEl.ValueKind == JsonValueKind.Array)
            {
                // Only lines that have already shipped something are read, and without tracking,
                // since they serve purely as the baseline for the increase calculation below.
                var soldByLine = await _db.CustomerOrderLines.AsNoTracking()
                    .Where(l => l.SalesOrderNo == orderNo && l.QtyShipped > 0)
                    .Select(l => new { l.ItemNo, l.UnitOfMeasure, l.QtyShipped })
                    .ToListAsync(ct);
                var readyLocation = await OrderLocationAsync(header.CustomerNo, ct);

                var addedLines = new List<StockRequestLine>();
                // Lines with no item number, or with a missing, non-numeric or non-positive
                // quantity, are dropped; a missing unit becomes an empty string and still forms
                // its own group.
                var newLines = newLinesEl.EnumerateArray()
                    .Select(e => new
                    {
                        Item = e.TryGetProperty("itemNo", out var v) ? v.GetString() ?? "" : "",
                        Uom = e.TryGetProperty("unitOfMeasure", out var u) ? u.GetString() ?? "" : "",
                        Qty = e.TryGetProperty("quantity", out var q) && q.ValueKind == JsonValueKind.Number ? q.GetDecimal() : 0
                    })
                    .Where(x => !string.IsNullOrWhiteSpace(x.Item) && x.Qty > 0);

                // Worked case: two payload lines for item A in PCS with quantities 3 and 2 give
                // ordered 5; with 4 already shipped the increase is 1 and a stock request line for
                // 1 is added, while with 6 shipped the increase is -1 and the group is skipped.
                foreach (var group in newLines.GroupBy(x => new { x.Item, x.Uom }))
                {
                    var ordered = group.Sum(x => x.Qty);
                    var sold = soldByLine
                        .Where(s => s.ItemNo == group.Key.Item && s.UnitOfMeasure == group.Key.Uom)
                        .Sum(s => s.QtyShipped);
                    var increase = ordered - sold;
                    if (increase <= 0)
                        continue;

                    addedLines.Add(new StockRequestLine(
                        group.Key.Item,
                        null,
                        group.Key.Uom,
                        increase,
                        null,
                        await ShipFromLocationAsync(header.StoreId, readyLocation, ct),
                        null,
                        orderNo));
                }

                // Only the added quantities are checked against stock, and the whole check is
                // skipped when no local header exists.
                var shortMessage = await RefuseShortStockAsync(header.StoreId, addedLines, ct);
                if (shortMessage is not null)
                    return shortMessage;
            }

            var companyId = await GetCompanyIdAsync();
            var result = await _apiClient.UpdateCustomerOrderAsync(companyId, orderNo, jsonPayload, ct);
            // A reply marked successful but carrying no data is treated as a failure too.
            if (!result.Success || string.IsNullOrEmpty(result.Data))
            {
                var message = ReadableError(result.ErrorMessage, result.StatusCode, UpdateFailedMessage);
                _logger.LogWarning("UpdateCustomerOrderAsync for order {OrderNo} refused by Business Central: {Error}",
                    orderNo, result.ErrorMessage);
                return JsonSerializer.Serialize(new { success = false, error = message }, JsonOptions);
            }

            // The header is changed only after Business Central has accepted the payload, so a
            // refused edit leaves local state untouched.
            if (header is not null)
            {
                header.ChangePending = true;
                header.ChangeError = null;
                header.CanEdit = false;
                header.SystemModifiedAt = DateTime.UtcNow;
                await _db.SaveChangesAsync(ct);
            }

            return JsonSerializer.Serialize(new
            {
                success = true,
                salesOrderNo = orderNo,
                saved = true,
                message = $"The changes to order {orderNo} are saved and will be applied in Business Central by the sales posting job."
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "UpdateCustomerOrderAsync exception");
            // The exception text goes back to the caller as the error, so unexpected failures
            // still produce the same JSON shape.
            return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions);
        }
    }
}
