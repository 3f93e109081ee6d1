using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace BRARATIA.App.Services;

/// <summary>
/// Shared customer-order work for the POS and the back-office: posting-conflict checks,
/// local drawer entries for order payments and resolution of pending local orders.
/// </summary>
public partial class CustomerOrderService : ICustomerOrderService
{
    /// <summary>
    /// Detects a POS-side order edit that collides with a shipment or invoice posting
    /// still pending in Business Central. Returns the error JSON, or null when the order
    /// has no line with a pending shipment or invoice quantity.
    /// </summary>
    private async Task<string?> RefusePendingPostingAsync(string orderNo, CancellationToken ct = default)
    {
        // A single line with either pending quantity above zero is enough to block the whole
        // order.
        var hasPosting = await _db.CustomerOrderLines.AsNoTracking()
            .AnyAsync(l => l.SalesOrderNo == orderNo && (l.QtyShipPending > 0 || l.QtyInvoicePending > 0), ct);
        if (!hasPosting)
            return null;

        return JsonSerializer.Serialize(new
        {
            success = false,
            error = string.Format(CustomerOrderReasons.PostingInBusinessCentral, orderNo),
        }, JsonOptions);
    }

    /// <summary>
    /// Records a cash order payment in the local drawer ledger. Non-cash payments, zero
    /// amounts and payments without a shift are skipped. The shift is matched by its
    /// local id or its BC shift code; store and staff fall back to the shift's.
    /// </summary>
    private async Task RecordCashOrderPaymentAsync(string? shiftId, string? drawerId, string? paymentMethodCode,
        decimal amount, string documentType, string documentNo, int staffId, string? storeId,
        CancellationToken ct = default)
    {
        // Returns before any database read, so a payment with no shift, no method or a zero amount
        // leaves no drawer entry and costs no query.
        if (string.IsNullOrWhiteSpace(shiftId) || string.IsNullOrWhiteSpace(paymentMethodCode) || amount == 0)
            return;

        var shift = await _db.Shifts.AsNoTracking()
            .FirstOrDefaultAsync(s => s.ShiftId == shiftId || s.BcShiftCode == shiftId, ct);

        // An explicit store wins; otherwise the shift's store is used, and an empty string when
        // the shift is not found.
        var entryStoreId = !string.IsNullOrWhiteSpace(storeId) ? storeId : shift?.StoreId ?? string.Empty;
        var cashCode = await StoreDenominations.CashCodeAsync(_db, entryStoreId, ct);
        // The cash test needs the store's cash code, so it can only run after the store is
        // settled.
        if (!ExpectedCashCalculator.IsCash(paymentMethodCode, cashCode))
            return;

        // One local timestamp feeds both posting fields so date and time cannot straddle midnight.
        var now = DateTime.Now;
        _db.LocalDrawerEntries.Add(new LocalDrawerEntry
        {
            ShiftNo = shift?.ShiftId ?? shiftId,
            DrawerId = drawerId ?? string.Empty,
            DocumentType = documentType,
            Description = ExpectedCashCalculator.OrderPaymentDescription(documentType, documentNo),
            PaymentMethod = paymentMethodCode,
            Amount = amount,
            PostingDate = now.ToString(LocalDrawerDateFormat),
            PostingTime = now.ToString(LocalDrawerTimeFormat),
            StaffId = staffId != 0 ? staffId : shift?.StaffId ?? 0,
            StoreId = entryStoreId,
            SyncedToBC = true,
            IdempotencyKey = Guid.NewGuid().ToString(),
            CreatedAt = DateTime.UtcNow,
        });
        await _db.SaveChangesAsync(ct);
    }

    /// <summary>
    /// Resolves unsynced local orders against synced orders carrying the same POS
    /// receipt number, and saves when any order was resolved.
    /// </summary>
    private async Task ResolvePendingOrdersAsync(string storeId, CancellationToken ct = default)
    {
        var pending = await CustomerOrderPending.LoadUnsyncedAsync(_db, storeId, ct);
        if (pending.Count == 0)
            return;

        var pendingNos = pending.Select(h => h.SalesOrderNo).ToList();
        // Pending orders are excluded so an unsynced order is never resolved against itself or
        // another unsynced order with the same receipt.
        var synced = await _db.CustomerOrderHeaders.AsNoTracking()
            .Where(h => h.PosReceiptNo != null && h.PosReceiptNo != string.Empty && !pendingNos.Contains(h.SalesOrderNo))
            .Where(h => !CustomerOrderStatuses.Unsynced.Contains(h.FulfillmentStatus))
            .Select(h => new { h.PosReceiptNo, h.SalesOrderNo })
            .ToListAsync(ct);

        // Several synced orders can share a receipt number; grouping case-insensitively keeps the
        // first one, so the lookup never throws on duplicate keys.
        var orderByReceipt = synced
            .GroupBy(h => h.PosReceiptNo, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First().SalesOrderNo, StringComparer.OrdinalIgnoreCase);
        // With no synced receipts there is nothing to match against, so ResolveAsync is not
        // called.
        if (orderByReceipt.Count == 0)
            return;

        if (await CustomerOrderPending.ResolveAsync(_db, pending, orderByReceipt, ct, null) > 0)
            await _db.SaveChangesAsync(ct);
    }
}
