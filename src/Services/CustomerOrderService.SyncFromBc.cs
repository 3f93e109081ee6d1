/*
 * Pulls a store's customer orders from Business Central through the API client and copies them
 * into the local database. Cached stub headers and their lines are deleted first. Each order in
 * the returned JSON array is then upserted with its lines, change state and invoice cache, and
 * pending local orders are matched to BC orders through receipt numbers. On an unfiltered sync,
 * local orders missing from the response are marked completed unless fully invoiced. Pending-order
 * and invoice refreshes follow in their own try blocks that only log warnings, and the result is
 * returned as a JSON string.
 */
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

public partial class CustomerOrderService : ICustomerOrderService
{
    /// <summary>
    /// staffId is not sent with the request; a positive value only turns off the reconcile of
    /// missing orders further down, while searchQuery is both forwarded and checked there.
    /// </summary>
    public async Task<string> SyncCustomerOrdersFromBcAsync(
        string storeId,
        int staffId = 0,
        string searchQuery = "",
        CancellationToken ct = default)
    {
        try
        {
            var companyId = await GetCompanyIdAsync();
            var fetched = 0;
            // Order numbers seen in the response, compared case-insensitively, so "so-1" and
            // "SO-1" count as the same order; an empty set later skips the reconcile step.
            var syncedOrderNos = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Drop cached stub rows (no customer and no amount or name) so they are
            // rebuilt from the fresh response below.
            var refreshable = await _db.CustomerOrderHeaders
                .Where(h => string.IsNullOrEmpty(h.CustomerNo)
                    && (h.AmountIncludingVAT == 0
                    || string.IsNullOrEmpty(h.CustomerName)))
                .Where(h => !CustomerOrderStatuses.Unsynced.Contains(h.FulfillmentStatus))
                .ToListAsync(ct);
            // Lines are removed before their headers, and the deletion is saved before the fetch
            // so the per-order lookup below cannot find a stub and reuse it; headers in an
            // unsynced status are excluded by the query so pending local orders survive.
            if (refreshable.Count > 0)
            {
                var stubOrderNos = refreshable.Select(s => s.SalesOrderNo).ToList();
                var stubLines = await _db.CustomerOrderLines
                    .Where(l => stubOrderNos.Contains(l.SalesOrderNo))
                    .ToListAsync(ct);
                if (stubLines.Count > 0)
                    _db.CustomerOrderLines.RemoveRange(stubLines);
                _db.CustomerOrderHeaders.RemoveRange(refreshable);
                await _db.SaveChangesAsync(ct);
            }

            // Pairs receipt numbers with BC sales orders so pending rows can be resolved.
            var receiptOrderMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var bcResult = await _apiClient.GetCustomerOrdersAsync(
                companyId, storeId, 0, searchQuery, ct);

            // A failed call, an empty body or a literal "[]" skips the whole upsert, so
            // syncedOrderNos and receiptOrderMap stay empty.
            if (bcResult.Success && !string.IsNullOrEmpty(bcResult.Data) && bcResult.Data != "[]")
            {
                using var doc = JsonDocument.Parse(bcResult.Data);
                if (doc.RootElement.ValueKind == JsonValueKind.Array)
                {
                    // The map is built from the whole array before any order is processed.
                    receiptOrderMap = CustomerOrderPending.ReadReceiptOrderMap(doc.RootElement);
                    foreach (var item in doc.RootElement.EnumerateArray())
                    {
                        // Items without a sales order number are skipped and not counted in
                        // fetched.
                        var orderNo = item.TryGetProperty("salesOrderNo", out var orderNoProp) ? orderNoProp.GetString() ?? "" : "";
                        if (string.IsNullOrEmpty(orderNo)) continue;
                        syncedOrderNos.Add(orderNo);

                        // Lines are loaded with the header so existing lines can be matched by
                        // LineNo; a new header is only tracked here and written by the
                        // SaveChangesAsync after the loop.
                        var header = await _db.CustomerOrderHeaders.Include(h => h.Lines)
                            .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
                        if (header == null)
                        {
                            header = new CustomerOrderHeader { SalesOrderNo = orderNo };
                            _db.CustomerOrderHeaders.Add(header);
                        }

                        // A missing or null storeId falls back to the requested store.
                        header.StoreId = item.TryGetProperty("storeId", out var sid) ? sid.GetString() ?? storeId : storeId;
                        // Three outcomes: property absent gives null, present but not a number
                        // (such as JSON null) gives 0, otherwise the number.
                        header.StaffId = item.TryGetProperty("staffId", out var stid)
                            ? (stid.ValueKind == JsonValueKind.Number ? stid.GetInt32() : 0)
                            : null;
                        header.StaffName = item.TryGetProperty("staffName", out var sname) ? sname.GetString() ?? "" : "";
                        header.CustomerNo = item.TryGetProperty("customerNo", out var cno) ? cno.GetString() ?? "" : "";
                        header.CustomerName = item.TryGetProperty("customerName", out var cname) ? cname.GetString() ?? "" : "";
                        header.CustomerPhone = item.TryGetProperty("customerPhone", out var cphone) ? cphone.GetString() ?? "" : "";
                        header.CustomerAddress = item.TryGetProperty("customerAddress", out var caddr) ? caddr.GetString() ?? "" : "";
                        header.OrderDate = item.TryGetProperty("orderDate", out var od) ? od.GetString() ?? "" : "";
                        // When present, the value must be a JSON boolean; any other kind throws
                        // and the outer catch returns a failure result.
                        header.IsLayaway = item.TryGetProperty("isLayaway", out var il) && il.GetBoolean();
                        // The header's current value is passed as the fallback, so an order that
                        // omits the field keeps what it had.
                        header.IsCustomerOrder = CustomerOrderKinds.ReadIsCustomerOrder(item, header.IsCustomerOrder);
                        header.DepositPercentage = item.TryGetProperty("depositPercentage", out var dp) ? dp.GetDecimal() : 0m;
                        header.LayawayMinDepositPct = item.TryGetProperty("layawayMinDepositPct", out var lminPct) ? lminPct.GetDecimal() : 0m;
                        header.AmountIncludingVAT = item.TryGetProperty("amountIncludingVAT", out var amt) ? amt.GetDecimal() : 0m;
                        header.PrepaymentAmountInvoiced = item.TryGetProperty("prepaymentAmountInvoiced", out var pai) ? pai.GetDecimal() : 0m;
                        // The fallback depends on the two assignments above, for example amount
                        // 120 and prepayment 30 give a balance of 90.
                        header.BalanceDue = item.TryGetProperty("balanceDue", out var bal) ? bal.GetDecimal() : header.AmountIncludingVAT - header.PrepaymentAmountInvoiced;
                        header.PaymentMethodCode = OrderPaymentMethod(item, header.PaymentMethodCode);
                        header.FulfillmentStatus = CustomerOrderStatuses.FromBusinessCentral(
                            item.TryGetProperty("fulfillmentStatus", out var fs) ? fs.GetString() : null);
                        // canEdit defaults to true when BC omits it.
                        header.CanEdit = !item.TryGetProperty("canEdit", out var ce) || ce.GetBoolean();
                        // Only a non-empty receipt number from BC replaces the cached one.
                        if (item.TryGetProperty("posReceiptNo", out var rno)
                            && rno.ValueKind == JsonValueKind.String
                            && !string.IsNullOrEmpty(rno.GetString()))
                            header.PosReceiptNo = rno.GetString();
                        header.SystemModifiedAt = DateTime.UtcNow;

                        if (item.TryGetProperty("lines", out var lines) && lines.ValueKind == JsonValueKind.Array)
                        {
                            foreach (var ln in lines.EnumerateArray())
                            {
                                // A missing lineNo reads as 0, and such lines are skipped.
                                var lineNo = ln.TryGetProperty("lineNo", out var lno) ? lno.GetInt32() : 0;
                                if (lineNo == 0) continue;

                                var line = header.Lines.FirstOrDefault(l => l.LineNo == lineNo);
                                if (line == null)
                                {
                                    line = new CustomerOrderLine
                                    {
                                        SalesOrderNo = orderNo,
                                        LineNo = lineNo
                                    };
                                    header.Lines.Add(line);
                                }

                                ApplyBcLine(line, ln);
                            }
                            // Pruning runs only when a lines array is present; an order sent
                            // without one keeps all its cached lines.
                            RemoveLinesNotInBc(header, lines);
                        }

                        ApplyBcChangeState(header, item);

                        // Invoices cached for this order are replaced from the same item.
                        await CustomerOrderInvoiceCache.ReplaceForOrderAsync(_db, orderNo, item, ct);
                        // Counts new and updated orders alike; this is the count returned to the
                        // caller.
                        fetched++;
                    }

                    // Pending (unsynced) orders are resolved against the receipt map from this response.
                    var pendingOrders = await CustomerOrderPending.LoadUnsyncedAsync(_db, storeId, ct);
                    // Pending orders are resolved with the receipt map from this same response.
                    await CustomerOrderPending.ResolveAsync(_db, pendingOrders, receiptOrderMap, ct);
                    // Header and line changes made in the loop are written by this call.
                    await _db.SaveChangesAsync(ct);
                }
            }

            // Local orders missing from an unfiltered response may have been deleted directly in
            // Business Central; mark them completed unless they were fully invoiced. A staff-filtered
            // or searched response is expected to lack orders, so no reconcile is done then.
            if (syncedOrderNos.Count > 0 && staffId <= 0 && string.IsNullOrWhiteSpace(searchQuery))
            {
                // Headers with no StoreId are reconciled along with the store's own; unsynced and
                // CANCELLED orders are left alone.
                var localOrders = await _db.CustomerOrderHeaders
                    .Include(h => h.Lines)
                    .Where(h => h.StoreId == storeId || string.IsNullOrEmpty(h.StoreId))
                    .Where(h => !CustomerOrderStatuses.Unsynced.Contains(h.FulfillmentStatus)
                               && h.FulfillmentStatus != "CANCELLED")
                    .ToListAsync(ct);
                foreach (var app in localOrders)
                {
                    if (syncedOrderNos.Contains(app.SalesOrderNo)) continue;
                    // Fully invoiced orders genuinely left SalesHeaderList (normal fulfillment flow) — skip
                    if (CustomerOrderStatuses.IsFullyInvoiced(app)) continue;
                    MarkCompleted(app);
                }
                await _db.SaveChangesAsync(ct);
            }

            try
            {
                // This runs even when the fetch failed, in which case the receipt map is empty;
                // errors here are logged and do not fail the sync.
                await ResolvePendingOrdersAsync(companyId, storeId, receiptOrderMap, ct);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Could not refresh pending customer orders from Business Central");
            }

            // Pull invoices BC posted meanwhile and recheck open orders.
            try
            {
                // New invoices are pulled first, so the recheck of open orders sees them.
                await CustomerOrderInvoiceCache.PullDeltaAsync(_db, _apiClient, companyId, ct);
                await CustomerOrderInvoiceCache.RecheckOpenAsync(_db, _apiClient, companyId, ct);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to pull posCustomerOrderInvoices in SyncCustomerOrdersFromBcAsync");
            }

            // A partial failure in the two guarded steps above still reports success.
            return JsonSerializer.Serialize(new { success = true, count = fetched }, JsonOptions);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "SyncCustomerOrdersFromBcAsync exception");
            // Any exception outside the inner try blocks ends the sync and returns its message,
            // and changes saved before that point are kept.
            return JsonSerializer.Serialize(new { success = false, message = ex.Message }, JsonOptions);
        }
    }
}
