using System.Globalization;
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// Local customer-order fulfilment tracking. State lives in the same header table the
/// BC api/Sales/SyncReceipt/Orders feed projects onto; the feed contract is untouched.
/// </summary>
public static class CustomerOrderPending
{
    private const string OrderDateFormat = "yyyy-MM-dd";

    /// <summary>
    /// Records a customer-order header + unsynced lines for a legacy receipt into the
    /// local fulfilment table (same projection as api/Sales/SyncReceipt/Orders).
    /// Commits the caller's context such that the tracking row and any pending
    /// numbering advance are durable together. No-ops when the receipt is already tracked.
    /// </summary>
    public static async Task<CustomerOrderHeader?> AddForReceiptAsync(
        BraratiaDbContext db, RetailTransaction tx, string? paymentMethodCode,
        CancellationToken ct = default)
    {
        // Matches on the local number and on the posted receipt number in either column, so a
        // receipt already projected by the feed is not tracked twice.
        if (await db.CustomerOrderHeaders.AnyAsync(h =>
                h.SalesOrderNo == tx.No
                || (tx.BcReceiptNo != null && (h.SalesOrderNo == tx.BcReceiptNo || h.PosReceiptNo == tx.BcReceiptNo)),
                ct))
        {
            return null;
        }

        var staffName = await db.Staff.Where(s => s.Id == tx.StaffId)
            .Select(s => s.Name).FirstOrDefaultAsync(ct);
        Customer? customer = string.IsNullOrEmpty(tx.CustomerNo)
            ? null
            : await db.Customers.AsNoTracking().FirstOrDefaultAsync(c => c.No == tx.CustomerNo, ct);

        var chargedToAccount = await ChargedToAccountAsync(db, tx.StoreId, paymentMethodCode, ct);
        // An account tender collects no deposit, so nothing is prepaid and the whole amount stays
        // due; e.g. total 120 with deposit 30 gives balance 90 for cash and 120 on account.
        var prepaymentInvoiced = chargedToAccount ? 0m : tx.DepositAmount;
        var header = new CustomerOrderHeader
        {
            SalesOrderNo = tx.No,
            PosReceiptNo = tx.BcReceiptNo,
            StoreId = tx.StoreId,
            StaffId = tx.StaffId,
            StaffName = staffName ?? string.Empty,
            CustomerNo = tx.CustomerNo ?? string.Empty,
            CustomerName = tx.CustomerName ?? customer?.Name ?? string.Empty,
            CustomerPhone = customer?.PhoneNo ?? string.Empty,
            CustomerAddress = customer?.Address ?? string.Empty,
            OrderDate = tx.PostingDateTime.ToLocalTime()
                .ToString(OrderDateFormat, CultureInfo.InvariantCulture),
            IsLayaway = tx.IsLayaway,
            IsCustomerOrder = !tx.IsLayaway,
            DepositPercentage = tx.DepositPercentage,
            AmountIncludingVAT = tx.AmountInclTax,
            PrepaymentAmountInvoiced = prepaymentInvoiced,
            BalanceDue = tx.AmountInclTax - prepaymentInvoiced,
            FulfillmentStatus = "PENDING",
            PaymentMethodCode = paymentMethodCode,
            CanEdit = false,
            SystemModifiedAt = DateTime.UtcNow,
        };
        // VAT per line: the receipt holds the line's gross total; derive the per-unit
        // gross price with Dynamics' unit-price rounding (round then multiply) while the
        // line net totals stay authoritative, so the header gross reconciles.
        var vatPrecision = await PosRounding.AmountPrecisionAsync(db, ct);
        // Voided lines are left out; ordering by line number keeps the projection in receipt
        // order.
        foreach (var l in tx.Lines.Where(l => !l.Voided).OrderBy(l => l.LineNo))
        {
            header.Lines.Add(new CustomerOrderLine
            {
                SalesOrderNo = tx.No,
                LineNo = l.LineNo,
                ItemNo = l.ItemNo,
                Description = l.Description,
                UnitOfMeasure = l.UnitOfMeasure,
                LocationCode = l.LocationCode ?? string.Empty,
                Quantity = l.Quantity,
                UnitPrice = l.UnitPriceExclTax,
                LineAmount = l.LineAmountExclTax,
                UnitPriceInclVat = OrderLineVat.UnitPriceInclVat(
                    l.UnitPriceExclTax, l.TaxRate, vatPrecision),
                LineAmountInclVat = l.LineAmountInclTax,
                FulfillmentMethod = l.FulfillmentMethod ?? string.Empty,
                RequestedDeliveryDate = l.RequestedDeliveryDate?
                    .ToString(OrderDateFormat, CultureInfo.InvariantCulture),
                StaffId = tx.StaffId,
                SystemModifiedAt = DateTime.UtcNow,
            });
        }

        db.CustomerOrderHeaders.Add(header);
        // Saves here so the tracking row commits with any numbering change already pending on the
        // same context.
        await db.SaveChangesAsync(ct);
        return header;
    }

    /// <summary>
    /// True when the tender settles the order on the customer's account (the
    /// applicable StorePaymentMethods row's DefaultFunction classifies as
    /// Customer) — no deposit is collected at sale. A null/unknown tender keeps
    /// the historical cash treatment.
    /// </summary>
    public static async Task<bool> ChargedToAccountAsync(
        BraratiaDbContext db, string storeId, string? paymentMethodCode,
        CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(paymentMethodCode))
        {
            return false;
        }
        var defaultFunction = await db.StorePaymentMethods.AsNoTracking()
            .Where(m => m.StoreId == storeId && m.PaymentMethodCode == paymentMethodCode)
            .Select(m => m.DefaultFunction)
            .FirstOrDefaultAsync(ct);
        // Anything not classed as Customer, including a tender with no row for this store, counts
        // as cash.
        return TenderRoleService.Matches(defaultFunction, "Customer");
    }

    /// <summary>
    /// Loads the unsynced fulfilment rows for a store with their lines and seeds each
    /// header's posted receipt reference from the local transaction row (no reliance on
    /// the feed's post-receipt sync having run first). Tracked so resolution can mutate.
    /// </summary>
    public static async Task<List<CustomerOrderHeader>> LoadUnsyncedAsync(
        BraratiaDbContext db, string storeId, CancellationToken ct = default)
    {
        var unsynced = await db.CustomerOrderHeaders
            .Include(h => h.Lines)
            .Where(h => CustomerOrderStatuses.Unsynced.Contains(h.FulfillmentStatus))
            .Where(h => String.IsNullOrEmpty(storeId) || h.StoreId == storeId || String.IsNullOrEmpty(h.StoreId))
            .ToListAsync(ct);
        if (unsynced.Count > 0)
        {
            var localNos = unsynced.Select(r => r.SalesOrderNo).ToList();
            var receipts = await db.RetailTransactions.AsNoTracking()
                .Where(t => localNos.Contains(t.No) && t.BcReceiptNo != null)
                .Select(t => new { t.No, t.BcReceiptNo })
                .ToListAsync(ct);
            foreach (var receipt in receipts)
            {
                // First cannot throw because every receipt was selected from these rows' own
                // numbers.
                var row = unsynced.First(r => r.SalesOrderNo == receipt.No);
                // Assigns only on a difference so unchanged rows are not marked modified.
                if (row.PosReceiptNo != receipt.BcReceiptNo)
                {
                    row.PosReceiptNo = receipt.BcReceiptNo;
                }
            }
        }
        return unsynced;
    }

    /// <summary>
    /// Maps every PosReceiptNo in the api/Sales/SyncReceipt/Orders feed payload to the
    /// order number it projects onto. A split order's receipt appears once per order.
    /// </summary>
    public static Dictionary<string, string> ReadReceiptOrderMap(JsonElement orders)
    {
        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (orders.ValueKind != JsonValueKind.Array)
        {
            return map;
        }
        foreach (var o in orders.EnumerateArray())
        {
            var orderNo = o.TryGetProperty("salesOrderNo", out var so)
                ? so.GetString() ?? string.Empty : string.Empty;
            // Records with no order number are skipped since there is nothing to map to.
            if (String.IsNullOrEmpty(orderNo)) continue;
            if (o.TryGetProperty("posReceiptNos", out var receipts) && receipts.ValueKind == JsonValueKind.Array)
            {
                foreach (var r in receipts.EnumerateArray())
                {
                    var no = r.GetString();
                    // A number in the list overrides any earlier entry, so the last order listing
                    // a receipt wins.
                    if (!string.IsNullOrEmpty(no)) map[no] = orderNo;
                }
            }
            if (o.TryGetProperty("posReceiptNo", out var one) && one.ValueKind == JsonValueKind.String)
            {
                var no = one.GetString();
                // The single-receipt field only fills gaps and never overrides a list entry.
                if (!string.IsNullOrEmpty(no)) map.TryAdd(no, orderNo);
            }
        }
        return map;
    }

    /// <summary>
    /// Parses the pos_receipt_status JSON column into receipt statuses; a null or empty
    /// column, or one that is not an array, yields no statuses.
    /// </summary>
    public static List<OrderReceiptStatus> ReadReceiptStatuses(string? json)
    {
        var result = new List<OrderReceiptStatus>();
        if (String.IsNullOrWhiteSpace(json)) return result;
        // Text that is not JSON throws from Parse; only blank text is treated as no statuses.
        using var doc = JsonDocument.Parse(json);
        if (doc.RootElement.ValueKind != JsonValueKind.Array) return result;
        foreach (var el in doc.RootElement.EnumerateArray())
        {
            result.Add(new OrderReceiptStatus(
                el.TryGetProperty("posReceiptNo", out var r) ? r.GetString() ?? string.Empty : string.Empty,
                el.TryGetProperty("salesOrderNo", out var s) ? s.GetString() ?? string.Empty : string.Empty,
                el.TryGetProperty("processingStatus", out var p) ? p.GetString() ?? string.Empty : string.Empty,
                el.TryGetProperty("lastError", out var e) ? e.GetString() ?? string.Empty : string.Empty));
        }
        return result;
    }

    /// <summary>
    /// Receipt numbers BC post-receipt has reported Posted (PI created) — the only
    /// permanent-success signal that may roll an order forward while its posted
    /// receipt is still awaiting fiscal confirmation.
    /// </summary>
    public static IReadOnlySet<string> PostedReceipts(IEnumerable<OrderReceiptStatus> statuses)
    {
        return statuses
            .Where(s => !String.IsNullOrEmpty(s.SalesOrderNo)
                && String.Equals(s.ProcessingStatus, "Posted", StringComparison.OrdinalIgnoreCase))
            .Select(s => s.PosReceiptNo)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Resolves local fulfilment rows from the server's receipt state. A receipt that BC
    /// has processed into a documented order (posted-receipt/pending-invoice row exists,
    /// even if BC then errored or needs attention on it) rolls its local row forward: the
    /// local rows are replaced via the store's delete path and control returns to BC via
    /// the unchanged feed. One whose receipt is still absent keeps the POS definitive
    /// display states.
    /// </summary>
    /// <param name="postedReceipts">
    /// When provided, only receipts reported Posted in the status feed roll an order
    /// forward; when null (no status feed), the feed's callback signal alone
    /// decides.
    /// </param>
    public static async Task<int> ResolveAsync(
        BraratiaDbContext db, List<CustomerOrderHeader> unsynced,
        IReadOnlyDictionary<string, string> orderByReceipt,
        CancellationToken ct = default, IReadOnlySet<string>? postedReceipts = null)
    {
        var resolved = 0;
        // Iterates a snapshot because rows are removed from the list inside the loop.
        foreach (var row in unsynced.ToList())
        {
            // Legacy receipts keep their original POS number in BcReceiptNo; a posted
            // store stamps the *sales order* no. into that column. Only POS-stamped
            // receipts can be resolved this way — the processing status feed projects
            // the posted receipt as its ORIGINAL PosReceiptNo (BC normalisation
            // fallback), never the advanced BC number, so roll-forward applies to
            // POS-numbered receipts only.
            if (String.IsNullOrEmpty(row.PosReceiptNo)
                || !orderByReceipt.TryGetValue(row.PosReceiptNo, out var orderNo))
            {
                continue;
            }
            // A status-feed Posted (permanent success) rolls the order forward even
            // while its posted receipt is still awaiting fiscal registration — the
            // new projection appears alongside the awaiting row and supersedes it.
            var posted = postedReceipts?.Contains(row.PosReceiptNo) == true;
            // Look in the change tracker first so a header added or loaded earlier in this unit of
            // work is found before it is saved; the unsynced row itself is excluded because a
            // split order can share its number with the projected order.
            var saved = db.CustomerOrderHeaders.Local
                .FirstOrDefault(h => h.SalesOrderNo == orderNo && !ReferenceEquals(h, row));
            // Falls back to the database only when no tracked header matches; the row being
            // resolved is excluded here as well.
            saved ??= (await db.CustomerOrderHeaders
                .Where(h => h.SalesOrderNo == orderNo).ToListAsync(ct))
                .FirstOrDefault(h => !ReferenceEquals(h, row));
            // Without a Posted status and without a projected order row, nothing shows the order
            // system has taken the receipt, so the local row stays.
            if (!posted && saved is null)
            {
                continue; // no receipt signal — keep the optimistic local display
            }
            // Carries the tender onto the projected header only when it has none, so the tender is
            // not lost when the local row is deleted.
            if (saved is not null && string.IsNullOrWhiteSpace(saved.PaymentMethodCode))
            {
                saved.PaymentMethodCode = row.PaymentMethodCode;
            }
            // Lines are removed explicitly along with the header; nothing is saved here, so the
            // caller's SaveChanges commits the removal.
            db.CustomerOrderLines.RemoveRange(row.Lines);
            db.CustomerOrderHeaders.Remove(row);
            // Also drops the row from the caller's list so a later status pass does not touch a
            // deleted entity; iterating a copy keeps this removal legal.
            unsynced.Remove(row);
            resolved++;
        }
        return resolved;
    }

    /// <summary>
    /// Applies BC's receipt processing status to an unsynced row of the order (split
    /// orders have one feed record per split): a pending fiscal retry shows PENDING, a
    /// terminal error ERROR, a needs-attention state NEEDS ATTENTION (reason surfaced).
    /// Writes only on change so re-polling doesn't churn the local table.
    /// </summary>
    public static void ApplyReceiptStatus(CustomerOrderHeader row, OrderReceiptStatus status)
    {
        // Exact, case-sensitive match; any other status, including Posted or empty, shows as
        // PENDING.
        var fulfillment = status.ProcessingStatus switch
        {
            "Error" => "ERROR",
            "NeedsAttention" => "NEEDS ATTENTION",
            _ => "PENDING"
        };
        // The reason is cleared on PENDING so an old error text does not linger after a retry.
        var reason = fulfillment == "PENDING"
            ? null
            : status.LastError;
        // No-op when nothing changed, so SystemModifiedAt only advances on a real transition.
        if (row.FulfillmentStatus == fulfillment && row.StatusReason == reason)
        {
            return;
        }
        row.FulfillmentStatus = fulfillment;
        row.StatusReason = reason;
        row.SystemModifiedAt = DateTime.UtcNow;
    }
}
