/*
 * Serves the customer order list and detail views and cancels orders. Before it reads the list, it
 * starts a throttled background sync and resolves pending local orders. It then derives each
 * order's totals and status with CustomerOrderStateCalculator and serializes the result to JSON.
 * Helpers here also record local fulfillment quantities, settle unsynced orders by matching their
 * POS receipts, and check requested line quantities against unit-of-measure precision. Cancelling
 * calls the Business Central API first and then marks the local header, so a local save failure
 * never hides a remote cancel that succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public partial class CustomerOrderService : ICustomerOrderService
{
    /// <summary>
    /// Mirrors a fulfillment request into local tables and returns false instead of throwing if any
    /// step fails, so the caller can treat the local record as best effort. A positive direction
    /// also updates the matching retail transaction. Customer order lines are updated for every
    /// direction, and both changes are saved in one SaveChangesAsync.
    /// </summary>
    private async Task<bool> RecordLocalFulfillmentAsync(
        string orderNo,
        string fulfillmentAction,
        IReadOnlyList<FulfillmentRequestLine> requested,
        int direction,
        CancellationToken ct)
    {
        try
        {
            var now = DateTime.UtcNow;
            if (direction > 0)
            {
                // The order number may be stored as the transaction's own No or as its
                // OrderReferenceNo, so both are matched.
                var transaction = await _db.RetailTransactions
                    .Include(t => t.Lines)
                    .FirstOrDefaultAsync(t => t.No == orderNo || t.OrderReferenceNo == orderNo, ct);
                if (transaction != null)
                {
                    transaction.FulfillmentAction = fulfillmentAction;
                    transaction.SystemModifiedAt = now;
                    foreach (var request in requested)
                    {
                        // Requested line numbers with no matching line are skipped without error.
                        var line = transaction.Lines.FirstOrDefault(l => l.LineNo == request.LineNo);
                        if (line == null)
                            continue;
                        // The action decides which quantities are copied: a ship-only action
                        // leaves QtyToInvoice untouched, and an invoice-only action leaves
                        // QtyToShip untouched.
                        if (FulfillmentActions.Ships(fulfillmentAction))
                            line.QtyToShip = request.QtyToShip;
                        if (FulfillmentActions.Invoices(fulfillmentAction))
                            line.QtyToInvoice = request.QtyToInvoice;
                        line.SystemModifiedAt = now;
                    }
                }
            }

            var lines = await _db.CustomerOrderLines
                .Where(l => l.SalesOrderNo == orderNo)
                .ToListAsync(ct);
            foreach (var request in requested)
            {
                var line = lines.FirstOrDefault(l => l.LineNo == request.LineNo);
                if (line == null)
                    continue;
                // ApplyPending receives the direction, so the same path can record or reverse
                // pending quantities on the customer order line.
                FulfillmentActions.ApplyPending(line, fulfillmentAction, request, direction);
            }

            await _db.SaveChangesAsync(ct);
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(
                ex,
                "Could not record local fulfillment transaction state for order {OrderNo}",
                orderNo);
            // Exceptions are logged as warnings only; the false result is the caller's only
            // signal.
            return false;
        }
    }

    private async Task ResolvePendingAgainstLocalOrdersAsync(string storeId, CancellationToken ct)
    {
        var unsynced = await CustomerOrderPending.LoadUnsyncedAsync(_db, storeId, ct);
        if (unsynced.Count == 0)
            return;

        // An empty receipt map means resolution can only use what ResolveAsync finds in the local
        // database, with no mapping from BC receipts.
        await CustomerOrderPending.ResolveAsync(_db, unsynced, new Dictionary<string, string>(), ct);
        await _db.SaveChangesAsync(ct);
    }

    /// <summary>
    /// Resolves unsynced orders in two passes. The first uses the caller's receipt-to-order map.
    /// The second uses receipt statuses fetched from the API for every unsynced header that has a
    /// POS receipt number.
    /// </summary>
    private async Task ResolvePendingOrdersAsync(
        string companyId,
        string storeId,
        IReadOnlyDictionary<string, string> orderByReceipt,
        CancellationToken ct)
    {
        var unsynced = await CustomerOrderPending.LoadUnsyncedAsync(_db, storeId, ct);
        if (unsynced.Count == 0)
            return;

        await CustomerOrderPending.ResolveAsync(_db, unsynced, orderByReceipt, ct);

        // Receipt numbers are de-duplicated case-insensitively, so "R1" and "r1" produce a single
        // API request entry.
        var unresolved = unsynced
            .Where(h => !string.IsNullOrEmpty(h.PosReceiptNo))
            .Select(h => h.PosReceiptNo!)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        if (unresolved.Count > 0)
        {
            var response = await _apiClient.GetOrderReceiptStatusAsync(companyId, storeId, unresolved, ct);
            if (response.Success)
            {
                var statuses = CustomerOrderPending.ReadReceiptStatuses(response.Data);
                // If the API returns one receipt with several order numbers, only the first is
                // kept. For example, two statuses for receipt "R1" with orders SO1 and SO2 map R1
                // to SO1.
                var receiptToOrderNo = statuses
                    .Where(s => !string.IsNullOrEmpty(s.PosReceiptNo) && !string.IsNullOrEmpty(s.SalesOrderNo))
                    .GroupBy(s => s.PosReceiptNo!, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(g => g.Key, g => g.First().SalesOrderNo!, StringComparer.OrdinalIgnoreCase);
                var posted = CustomerOrderPending.PostedReceipts(statuses);

                // The second resolve pass also passes the posted receipts, which the first pass
                // lacked.
                await CustomerOrderPending.ResolveAsync(_db, unsynced, receiptToOrderNo, ct, posted);

                foreach (var status in statuses)
                {
                    // Only the first unsynced header with a matching receipt number receives each
                    // status.
                    var header = unsynced.FirstOrDefault(h =>
                        string.Equals(h.PosReceiptNo, status.PosReceiptNo, StringComparison.OrdinalIgnoreCase));
                    if (header != null)
                        CustomerOrderPending.ApplyReceiptStatus(header, status);
                }
            }
        }

        // The save runs even when the API call fails or no receipts exist, so the first pass's
        // changes are still persisted.
        await _db.SaveChangesAsync(ct);
    }

    /// <summary>
    /// Starts a fire-and-forget sync, at most one at a time, and skips it when the last successful
    /// sync finished less than three seconds ago.
    /// </summary>
    private void TriggerBackgroundSync(string storeId, int staffId, string searchQuery)
    {
        if (string.IsNullOrWhiteSpace(storeId)) return;
        if (_scopeFactory == null) return; // No parallel sync executor registered

        // Throttle: sync max once every 3 seconds automatically
        if ((DateTime.UtcNow - _lastAutoSyncUtc) < TimeSpan.FromSeconds(3)) return;

        // Concurrency guard: skip if already syncing
        if (Interlocked.CompareExchange(ref _isSyncing, 1, 0) != 0) return;

        // The discarded task is not awaited, so the caller's request returns without waiting for
        // the sync.
        _ = Task.Run(async () =>
        {
            try
            {
                // The service is resolved from a new scope instead of using this instance, so the
                // background work does not share this instance's _db with the request that
                // continues.
                using var scope = _scopeFactory!.CreateScope();
                var asyncService = scope.ServiceProvider.GetRequiredService<ICustomerOrderService>();
                await asyncService.SyncCustomerOrdersFromBcAsync(storeId, staffId, searchQuery);
                // The timestamp changes only after a successful sync, so a failed sync does not
                // start the three-second throttle.
                _lastAutoSyncUtc = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Background auto-sync for customer orders encountered transient error");
            }
            finally
            {
                // The flag is reset in finally, so a failure never leaves later syncs blocked.
                Interlocked.Exchange(ref _isSyncing, 0);
            }
        });
    }

    /// <summary>
    /// An order is editable only when the header allows it and no change is pending. It must also
    /// not be fully invoiced, awaiting posting, unsynced or cancelled, and no line may have any
    /// quantity already shipped or invoiced.
    /// </summary>
    private static bool CanEdit(CustomerOrderHeader header, CustomerOrderState state) =>
        header.CanEdit
        && !header.ChangePending
        && !state.FullyInvoiced
        && !state.PostingPending
        && !header.Lines.Any(l => l.QtyShipped > 0 || l.QtyInvoiced > 0)
        && !CustomerOrderStatuses.IsUnsynced(header.FulfillmentStatus)
        && !CustomerOrderStatuses.IsCancelled(header.FulfillmentStatus);

    /// <summary>
    /// Returns a JSON array of order summaries, newest order date first. Orders with the same date
    /// are sorted by order number, descending.
    /// </summary>
    public async Task<string> GetCustomerOrdersAsync(
        string storeId,
        int staffId,
        string searchQuery,
        CancellationToken ct = default)
    {
        try
        {
            // Auto-sync from BC in background (throttled to once every 3s)
            TriggerBackgroundSync(storeId, staffId, searchQuery);

            await ResolvePendingOrdersAsync(storeId, ct);

            var query = _db.CustomerOrderHeaders
                .AsNoTracking()
                .Include(h => h.Lines)
                .Where(CustomerOrderKinds.Listed);

            if (!string.IsNullOrWhiteSpace(storeId))
            {
                var storeIdTrimmed = storeId.Trim();
                // Headers with no store ID are included for every store.
                query = query.Where(h => EF.Functions.Like(h.StoreId, storeIdTrimmed) || string.IsNullOrEmpty(h.StoreId));
            }

            if (!string.IsNullOrWhiteSpace(searchQuery))
            {
                // Both the query and each field are lowercased, so the match is case-insensitive.
                // PosReceiptNo is the only nullable field checked, so it is the only one guarded
                // for null.
                var q = searchQuery.Trim().ToLower();
                query = query.Where(h =>
                    h.SalesOrderNo.ToLower().Contains(q) ||
                    h.CustomerName.ToLower().Contains(q) ||
                    h.CustomerNo.ToLower().Contains(q) ||
                    h.CustomerPhone.ToLower().Contains(q) ||
                    h.StaffName.ToLower().Contains(q) ||
                    (h.PosReceiptNo != null && h.PosReceiptNo.ToLower().Contains(q)));
            }

            var list = await query
                .OrderByDescending(h => h.OrderDate)
                .ThenByDescending(h => h.SalesOrderNo)
                .ToListAsync(ct);

            var invoiceNos = list.Select(h => h.SalesOrderNo).ToList();
            var inputs = await CustomerOrderStateCalculator.LoadInputsAsync(_db, invoiceNos, ct);
            var precision = await PosRounding.AmountPrecisionAsync(_db, ct);

            // The Select runs lazily during JsonSerializer.Serialize, which is still inside the
            // try, so errors from Derive are caught below.
            var result = list.Select(h =>
            {
                var stateInputs = inputs[h.SalesOrderNo];
                var state = CustomerOrderStateCalculator.Derive(h, h.Lines, stateInputs.Invoices, stateInputs.Payments, precision);
                return new
                {
                    SalesOrderNo = h.SalesOrderNo,
                    StoreId = h.StoreId,
                    StaffId = h.StaffId ?? 0,
                    StaffName = h.StaffName,
                    CustomerNo = h.CustomerNo,
                    CustomerName = h.CustomerName,
                    CustomerPhone = h.CustomerPhone,
                    CustomerAddress = h.CustomerAddress,
                    OrderDate = h.OrderDate,
                    IsLayaway = h.IsLayaway,
                    IsCustomerOrder = h.IsCustomerOrder,
                    OpenBalance = state.OpenInvoiceBalance,
                    DepositPercentage = h.DepositPercentage,
                    LayawayMinDepositPct = h.LayawayMinDepositPct,
                    Total = state.Total,
                    Prepayment = h.PrepaymentAmountInvoiced,
                    Paid = state.Paid,
                    Balance = state.Balance,
                    Status = state.Status,
                    PostingPending = state.PostingPending,
                    PaymentMethodCode = h.PaymentMethodCode,
                    CanEdit = CanEdit(h, state),
                    PosReceiptNo = h.PosReceiptNo,
                    StatusReason = h.StatusReason,
                    ChangePending = h.ChangePending,
                    ChangeError = h.ChangeError,
                    IsUnsynced = CustomerOrderStatuses.IsUnsynced(h.FulfillmentStatus),
                };
            });

            return JsonSerializer.Serialize(result, JsonOptions);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetCustomerOrdersAsync exception");
            // On any failure the caller still receives valid JSON, an empty array, rather than an
            // error object.
            return JsonSerializer.Serialize(Array.Empty<object>(), JsonOptions);
        }
    }

    /// <summary>
    /// Builds the detail view of one order: the same header fields as the list, plus the pickup
    /// location and lines sorted by line number. Each line's quantity precision comes from a single
    /// lookup over all item and unit-of-measure pairs.
    /// </summary>
    private async Task<object> BuildOrderDetailAsync(CustomerOrderHeader header, CancellationToken ct)
    {
        var state = await CustomerOrderStateCalculator.DeriveAsync(_db, header, ct);
        var precisions = await QuantityPrecision.LoadAsync(
            _db,
            header.Lines.Select(l => (l.ItemNo, l.UnitOfMeasure)),
            ct);

        return new
        {
            SalesOrderNo = header.SalesOrderNo,
            StoreId = header.StoreId,
            StaffId = header.StaffId ?? 0,
            StaffName = header.StaffName,
            CustomerNo = header.CustomerNo,
            CustomerName = header.CustomerName,
            CustomerPhone = header.CustomerPhone,
            CustomerAddress = header.CustomerAddress,
            OrderDate = header.OrderDate,
            IsLayaway = header.IsLayaway,
            IsCustomerOrder = header.IsCustomerOrder,
            DepositPercentage = header.DepositPercentage,
            LayawayMinDepositPct = header.LayawayMinDepositPct,
            Total = state.Total,
            Prepayment = header.PrepaymentAmountInvoiced,
            Paid = state.Paid,
            Balance = state.Balance,
            OpenBalance = state.OpenInvoiceBalance,
            Status = state.Status,
            PostingPending = state.PostingPending,
            PaymentMethodCode = header.PaymentMethodCode,
            CanEdit = CanEdit(header, state),
            PosReceiptNo = header.PosReceiptNo,
            StatusReason = header.StatusReason,
            ChangePending = header.ChangePending,
            ChangeError = header.ChangeError,
            PickupLocation = await PickupLocationAsync(header.StoreId, ct),
            IsUnsynced = CustomerOrderStatuses.IsUnsynced(header.FulfillmentStatus),
            Lines = header.Lines.OrderBy(l => l.LineNo).Select(l => new
            {
                LineNo = l.LineNo,
                ItemNo = l.ItemNo,
                Description = l.Description,
                UnitOfMeasure = l.UnitOfMeasure,
                LocationCode = l.LocationCode,
                Quantity = l.Quantity,
                UnitPrice = l.UnitPrice,
                LineAmount = l.LineAmount,
                UnitPriceInclVat = l.UnitPriceInclVat,
                LineAmountInclVat = l.LineAmountInclVat,
                IsSystemLine = l.IsSystemLine,
                QtyToShip = l.QtyToShip,
                QtyShipped = l.QtyShipped,
                QtyToInvoice = l.QtyToInvoice,
                QtyInvoiced = l.QtyInvoiced,
                QtyShipPending = l.QtyShipPending,
                QtyInvoicePending = l.QtyInvoicePending,
                PrepaidAmount = l.PrepaidAmount,
                QtyPrecision = QuantityPrecision.Of(precisions, l.ItemNo, l.UnitOfMeasure),
                FulfillmentMethod = l.FulfillmentMethod,
                RequestedDeliveryDate = l.RequestedDeliveryDate,
                StaffId = l.StaffId ?? 0,
            })
        };
    }

    /// <summary>
    /// Returns a failure JSON string for the first requested line whose quantity breaks its unit's
    /// precision, or null when every line passes.
    /// </summary>
    private async Task<string?> RefuseOrderLinePrecisionAsync(JsonElement linesElement, CancellationToken ct)
    {
        var requested = linesElement.EnumerateArray()
            .Select(e => new
            {
                Item = e.TryGetProperty("itemNo", out var itemEl) ? itemEl.GetString() ?? "" : "",
                Uom = e.TryGetProperty("unitOfMeasure", out var uomEl) ? uomEl.GetString() ?? "" : "",
                Qty = e.TryGetProperty("quantity", out var qtyEl) && qtyEl.ValueKind == JsonValueKind.Number ? qtyEl.GetDecimal() : 0m,
            })
            .Where(x => !string.IsNullOrWhiteSpace(x.Item))
            .ToList();

        var precisions = await QuantityPrecision.LoadAsync(
            _db,
            requested.Select(r => (r.Item, r.Uom)),
            ct);

        var refusal = requested
            .Select(r => QuantityPrecision.Refuse(r.Item, r.Uom, r.Qty, QuantityPrecision.Of(precisions, r.Item, r.Uom)))
            .FirstOrDefault(r => r != null);

        return refusal == null
            ? null
            : JsonSerializer.Serialize(new { success = false, error = refusal }, JsonOptions);
    }

    /// <summary>
    /// Cancels the order in BC first. The local header is changed only after BC returns a
    /// successful, non-empty response.
    /// </summary>
    public async Task<string> CancelCustomerOrderAsync(string orderNo, CancellationToken ct = default)
    {
        try
        {
            // Orders that are not yet synced are refused before any API call.
            var refusal = await RefuseUnsyncedOrderAsync(orderNo, ct);
            if (refusal != null)
                return refusal;

            var companyId = await GetCompanyIdAsync();
            var res = await _apiClient.CancelCustomerOrderAsync(companyId, orderNo, ct);
            if (!res.Success || string.IsNullOrEmpty(res.Data))
            {
                var fail = res.ErrorMessage ?? "Failed to cancel customer order in Business Central.";
                _logger.LogWarning("CancelCustomerOrderAsync error: {Error}", fail);
                return JsonSerializer.Serialize(new { success = false, error = fail }, JsonOptions);
            }

            // The local update has its own try, so a local failure after a successful remote
            // cancel is only logged and the BC result is still returned.
            try
            {
                var header = await _db.CustomerOrderHeaders
                    .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
                if (header != null)
                {
                    // Marking the header cancelled also makes CanEdit report false for it.
                    header.FulfillmentStatus = "CANCELLED";
                    header.CanEdit = false;
                    header.SystemModifiedAt = DateTime.UtcNow;
                    await _db.SaveChangesAsync(ct);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to update local status on cancel for order {OrderNo}", orderNo);
            }

            // The API's response body is returned unchanged as this method's JSON result.
            return res.Data;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "CancelCustomerOrderAsync exception");
            // Unexpected exceptions are returned as failure JSON carrying the exception message.
            return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions);
        }
    }
}
