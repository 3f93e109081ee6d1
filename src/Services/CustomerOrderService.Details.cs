/*
 * Looks up one customer order through the API client, refreshes the local database copy from the
 * response, then answers from the local copy as a JSON string. A completed order marks the local
 * order completed and replaces its invoice cache. An open order creates or updates the header and
 * its lines, keyed by salesOrderNo, saves them, and then replaces the invoice cache. A failed live
 * fetch is logged and the local copy is used instead. Any other exception becomes a JSON error
 * object.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Text;
using System.Text.Json;

namespace BRARATIA.App.Services;

public partial class CustomerOrderService : ICustomerOrderService
{
    /// <summary>
    /// Cancellation during the live fetch is caught by the inner handler like any other failure, so
    /// the method still goes on to read the local copy.
    /// </summary>
    public async Task<string> GetCustomerOrderDetailsAsync(string orderNo, CancellationToken ct = default)
    {
        try
        {
            // This starts as the requested number and changes only when the response carries
            // salesOrderNo, so the local lookup below uses the number the server resolved to.
            var resolvedNo = orderNo;

            try
            {
                var companyId = await GetCompanyIdAsync();

                var apiResult = await _apiClient.GetCustomerOrderDetailsAsync(companyId, orderNo, ct);

                if (apiResult.Success && !string.IsNullOrEmpty(apiResult.Data) && apiResult.Data != "{}")
                {
                    // This is a plain substring test, so a body with any quoted error token is
                    // skipped, even a value such as status set to error, and the cached copy is
                    // returned unchanged.
                    if (apiResult.Data.Contains("\"error\""))
                    {
                        // fall through to cache
                    }
                    else
                    using (var doc = JsonDocument.Parse(apiResult.Data))
                    {
                        var root = doc.RootElement;
                        if (IsCompletedOrderResult(root))
                        {
                            // Header fields are left untouched here, and both calls use the
                            // requested number, not a resolved one.
                            await MarkOrderCompletedLocallyAsync(orderNo, ct);
                            await CustomerOrderInvoiceCache.ReplaceForOrderAsync(_db, orderNo, root, ct);
                        }
                        else
                        {
                            // Without salesOrderNo nothing is written and resolvedNo keeps the
                            // requested number.
                            if (root.TryGetProperty("salesOrderNo", out var sonProp))
                            {
                                var salesNo = sonProp.GetString() ?? orderNo;
                                resolvedNo = salesNo;

                                var header = await _db.CustomerOrderHeaders
                                    .Include(h => h.Lines)
                                    .FirstOrDefaultAsync(h => h.SalesOrderNo == salesNo, ct);

                                // A new header is only tracked here; it reaches the database at
                                // the SaveChangesAsync call below.
                                if (header == null)
                                {
                                    header = new CustomerOrderHeader { SalesOrderNo = salesNo };
                                    _db.CustomerOrderHeaders.Add(header);
                                }

                                // For these string fields, a missing property and a JSON null both
                                // become an empty string.
                                header.StoreId = root.TryGetProperty("storeId", out var si) ? si.GetString() ?? "" : "";
                                // A missing staffId gives null, a non-number such as a string
                                // gives 0, and 17 gives 17.
                                header.StaffId = root.TryGetProperty("staffId", out var sti) ? sti.ValueKind == JsonValueKind.Number ? sti.GetInt32() : 0 : null;
                                header.StaffName = root.TryGetProperty("staffName", out var sn) ? sn.GetString() ?? "" : "";
                                header.CustomerNo = root.TryGetProperty("customerNo", out var cn) ? cn.GetString() ?? "" : "";
                                header.CustomerName = root.TryGetProperty("customerName", out var cnm) ? cnm.GetString() ?? "" : "";
                                header.CustomerPhone = root.TryGetProperty("customerPhone", out var cp) ? cp.GetString() ?? "" : "";
                                header.CustomerAddress = root.TryGetProperty("customerAddress", out var ca) ? ca.GetString() ?? "" : "";
                                header.OrderDate = root.TryGetProperty("orderDate", out var od) ? od.GetString() ?? "" : "";
                                // GetBoolean and GetDecimal throw on a value of the wrong kind.
                                // The inner catch then runs before SaveChangesAsync, so none of
                                // these edits are saved.
                                header.IsLayaway = root.TryGetProperty("isLayaway", out var ila) && ila.GetBoolean();
                                header.DepositPercentage = root.TryGetProperty("depositPercentage", out var dp) ? dp.GetDecimal() : 0m;
                                header.LayawayMinDepositPct = root.TryGetProperty("layawayMinDepositPct", out var lmdp) ? lmdp.GetDecimal() : 0m;
                                header.AmountIncludingVAT = root.TryGetProperty("amountIncludingVAT", out var aivat) ? aivat.GetDecimal() : 0m;
                                header.PrepaymentAmountInvoiced = root.TryGetProperty("prepaymentAmountInvoiced", out var pai) ? pai.GetDecimal() : 0m;
                                header.BalanceDue = root.TryGetProperty("balanceDue", out var bd2) ? bd2.GetDecimal() : 0m;
                                header.FulfillmentStatus = CustomerOrderStatuses.FromBusinessCentral(
                                    root.TryGetProperty("fulfillmentStatus", out var fs) ? fs.GetString() : null);
                                header.PaymentMethodCode = OrderPaymentMethod(root, header.PaymentMethodCode);
                                // A missing canEdit leaves the order editable.
                                header.CanEdit = !root.TryGetProperty("canEdit", out var ce) || ce.GetBoolean();
                                header.SystemModifiedAt = DateTime.UtcNow;

                                if (root.TryGetProperty("lines", out var linesProp) && linesProp.ValueKind == JsonValueKind.Array)
                                {
                                    foreach (var lp in linesProp.EnumerateArray())
                                    {
                                        // A line without lineNo maps to 0. Two such lines share
                                        // one record, and the later line's values win.
                                        var lineNo = lp.TryGetProperty("lineNo", out var lno) ? lno.GetInt32() : 0;
                                        var line = header.Lines.FirstOrDefault(l => l.LineNo == lineNo);
                                        if (line == null)
                                        {
                                            line = new CustomerOrderLine { SalesOrderNo = salesNo, LineNo = lineNo };
                                            header.Lines.Add(line);
                                        }
                                        ApplyBcLine(line, lp);
                                    }
                                    // This runs only when lines is an array, so a response without
                                    // lines keeps every stored line.
                                    RemoveLinesNotInBc(header, linesProp);
                                }

                                ApplyBcChangeState(header, root);
                                // Saving comes before the invoice cache is replaced, which then
                                // uses the resolved salesNo.
                                await _db.SaveChangesAsync(ct);
                                await CustomerOrderInvoiceCache.ReplaceForOrderAsync(_db, salesNo, root, ct);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Live fetch from BC for order {OrderNo} failed, using local cache", orderNo);
            }

            // Read from local cache
            var local = await _db.CustomerOrderHeaders
                .AsNoTracking()
                .Include(h => h.Lines)
                .FirstOrDefaultAsync(h => h.SalesOrderNo == resolvedNo, ct);

            // The second lookup also matches the requested number against PosReceiptNo, which
            // covers a receipt number given when the API was unreachable or returned no
            // salesOrderNo.
            if (local == null)
                local = await _db.CustomerOrderHeaders
                    .AsNoTracking()
                    .Include(h => h.Lines)
                    .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo || h.PosReceiptNo == orderNo, ct);

            if (local != null)
            {
                var detail = await BuildOrderDetailAsync(local, ct);
                return JsonSerializer.Serialize(detail, JsonOptions);
            }

            // This is reached only when neither lookup finds a header.
            return JsonSerializer.Serialize(new { success = false, error = "Order not found." }, JsonOptions);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetCustomerOrderDetailsAsync exception");
            // The exception's own message is passed back to the caller in the error field.
            return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions);
        }
    }
}
