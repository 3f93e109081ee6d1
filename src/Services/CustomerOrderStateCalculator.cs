using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// Customer-order header states.
/// </summary>
public static class CustomerOrderStateCalculator
{
    public const string Open = "OPEN";
    public const string PartiallyShipped = "PARTIALLY SHIPPED";
    public const string Shipped = "SHIPPED";
    public const string PartiallyInvoiced = "PARTIALLY INVOICED";
    public const string Invoiced = "INVOICED";
    public const string Paid = "PAID";
    public const string LayawayPartPaid = "LAYAWAY - PART PAID";
    public const string LayawayPaidInFull = "LAYAWAY - PAID IN FULL";

    /// <summary>None of double counting: pending + posted &lt;= quantity.</summary>
    public static decimal EffectiveShipped(CustomerOrderLine line) =>
        Math.Min(line.Quantity, line.QtyShipped + line.QtyShipPending);

    public static decimal EffectiveInvoiced(CustomerOrderLine line) =>
        Math.Min(line.Quantity, line.QtyInvoiced + line.QtyInvoicePending);

    /// <summary>Quantity rindas bez system līnijām; ja tādu nav, visas Quantity rindas.</summary>
    public static IReadOnlyList<CustomerOrderLine> QuantityLines(IEnumerable<CustomerOrderLine> lines)
    {
        var all = lines.Where(l => l.Quantity > 0).ToList();
        var nonSystem = all.Where(l => !l.IsSystemLine).ToList();
        // Falls back to system lines only when the order has nothing else, so an order made only
        // of system lines still gets a shipped or invoiced state.
        return nonSystem.Count > 0 ? nonSystem : all;
    }

    /// <summary>Viss Quantity līniju daudzums ir faktūrēts.</summary>
    public static bool IsFullyInvoiced(IEnumerable<CustomerOrderLine> lines)
    {
        var qty = QuantityLines(lines);
        return qty.Count > 0 && qty.All(l => EffectiveInvoiced(l) >= l.Quantity);
    }

    /// <summary>Ir nesinhronizēti BC tekošās piegādes/faktūras uzdevumi.</summary>
    public static bool HasPendingPosting(IEnumerable<CustomerOrderLine> lines) =>
        lines.Any(l => l.QtyShipPending > 0 || l.QtyInvoicePending > 0);

    /// <summary>Faktūrai vēl atlikusī summa.</summary>
    public static decimal InvoiceRemaining(CustomerOrderInvoice invoice) =>
        invoice.IsOpen ? Math.Max(0, invoice.AmountRemaining) : 0m;

    /// <summary>Maksājums, kurš vēl nav parādījies BC salīdzinājumā ar pēdējo maksājumu reģistru atsvaidzināšanu.</summary>
    public static bool IsPaymentPending(CustomerOrderPaymentEntry payment, DateTime reflectedAt) =>
        payment.IsSynced ? payment.PostingDateTime > reflectedAt : string.IsNullOrEmpty(payment.SyncError);

    /// <summary>Atlikušais maksājumam, pēc atkārtotām atsvaidzināšanām līdzsvarojot reģistra atlikumu un ievietotos maksājumus.</summary>
    public static decimal InvoiceOpenAmount(
        CustomerOrderInvoice invoice, IEnumerable<CustomerOrderPaymentEntry> payments)
    {
        var remaining = InvoiceRemaining(invoice);
        var enteredPending = payments
            .Where(p => string.Equals(p.InvoiceNo, invoice.InvoiceNo, StringComparison.OrdinalIgnoreCase)
                   && IsPaymentPending(p, invoice.RefreshedAt))
            .Sum(p => p.Amount);
        // Pending amounts reported by the ledger and locally entered pending payments both reduce
        // what is open, capped at the remaining amount so the open amount never goes below zero.
        // Example: remaining 100, ledger pending 30, entered 90 gives reconciled 100 and open 0.
        var reconciled = Math.Min(remaining, Math.Max(0, invoice.PendingPaymentAmount) + enteredPending);

        return remaining - reconciled;
    }

    /// <summary>Galvene tikai no esošiem datiem (DB + BC atbild), bez sinhronizācijas.</summary>
    public static CustomerOrderState Derive(
        CustomerOrderHeader header, IEnumerable<CustomerOrderLine> lines,
        IEnumerable<CustomerOrderInvoice> invoices,
        IEnumerable<CustomerOrderPaymentEntry> payments, decimal precision)
    {
        var lineList = lines.ToList();
        var invoiceList = invoices.ToList();
        var paymentList = payments.ToList();
        var tolerance = Math.Max(0m, precision);
        var totalDue = header.AmountIncludingVAT;
        var invoiceNos = invoiceList.Select(i => i.InvoiceNo).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var linked = paymentList
            .Where(p => !string.IsNullOrEmpty(p.InvoiceNo) && invoiceNos.Contains(p.InvoiceNo)).ToList();
        // Payments naming an invoice that is not in this set are treated as unlinked, the same as
        // payments with no invoice number.
        var unlinked = paymentList.Except(linked).ToList();
        var openInvoices = new List<CustomerOrderPayableInvoice>();
        decimal paid;
        if (invoiceList.Count > 0)
        {
            paid = 0m;
            foreach (var invoice in invoiceList)
            {
                var open = InvoiceOpenAmount(invoice, linked);
                // Paid is taken per invoice as invoice amount minus what is still open. Example:
                // invoice 200 with 50 open adds 150.
                paid += invoice.InvoiceAmount - open;
                if (open > 0)
                {
                    openInvoices.Add(new CustomerOrderPayableInvoice(invoice, open));
                }
            }

            var reflectedAt = invoiceList.Max(i => i.RefreshedAt);
            // Unlinked payments count only while still pending against the newest invoice refresh;
            // once the ledger reflects them, they are already inside some invoice's remaining
            // amount.
            paid += unlinked.Where(p => IsPaymentPending(p, reflectedAt)).Sum(p => p.Amount);
            if (header.IsLayaway)
            {
                // For layaway, the invoiced prepayment is a floor on the amount paid, so invoice
                // reconciliation never reports less than it.
                paid = Math.Max(paid, header.PrepaymentAmountInvoiced);
            }
        }
        else
        {
            // With no invoices, payments cannot be reflected in a register yet, so every pending
            // unlinked payment counts. DateTime.MaxValue makes synced ones never pending, since no
            // posting time is later.
            paid = header.PrepaymentAmountInvoiced
                   + unlinked.Where(p => IsPaymentPending(p, DateTime.MaxValue)).Sum(p => p.Amount);
        }

        var balance = Math.Max(0m, totalDue - paid);
        var invoiced = IsFullyInvoiced(lineList);

        return new CustomerOrderState(
            Status(header, lineList, paid, balance, tolerance),
            totalDue, paid, balance, invoiced, HasPendingPosting(lineList),
            openInvoices.OrderByDescending(p => p.Invoice.PostingDate).ThenByDescending(p => p.Invoice.InvoiceNo).ToList());
    }

    private static string Status(
        CustomerOrderHeader header, IReadOnlyList<CustomerOrderLine> lines,
        decimal paid, decimal balance, decimal tolerance)
    {
        var existing = (header.FulfillmentStatus ?? string.Empty).Trim();
        // Unsynced statuses are returned unchanged and override all derived states; cancelled
        // orders come next.
        if (CustomerOrderStatuses.IsUnsynced(existing))
        {
            return existing;
        }

        if (CustomerOrderStatuses.IsCancelled(existing))
        {
            return "CANCELLED";
        }

        var lineOps = QuantityLines(lines);
        var anyShipped = lineOps.Any(l => EffectiveShipped(l) > 0);
        var anyInvoiced = lineOps.Any(l => EffectiveInvoiced(l) > 0);
        var allShipped = lineOps.Count > 0 && lineOps.All(l => EffectiveShipped(l) >= l.Quantity);
        var allInvoiced = lineOps.Count > 0 && lineOps.All(l => EffectiveInvoiced(l) >= l.Quantity);
        // The balance counts as settled within the rounding tolerance; a negative precision is
        // treated as zero.
        var paidInFull = balance <= tolerance;

        // Invoicing progress takes priority over shipping progress, and the layaway and accepted
        // states apply only when nothing is shipped or invoiced.
        if (allInvoiced)
        {
            return paidInFull ? Paid : Invoiced;
        }

        if (anyInvoiced)
        {
            return PartiallyInvoiced;
        }

        if (allShipped)
        {
            return Shipped;
        }

        if (anyShipped)
        {
            return PartiallyShipped;
        }

        if (header.IsLayaway)
        {
            // A layaway with nothing paid stays part paid even if the balance is within tolerance,
            // for example a zero total.
            return !paidInFull || paid <= 0 ? LayawayPartPaid : LayawayPaidInFull;
        }

        if (CustomerOrderStatuses.IsAccepted(existing))
        {
            return "ACCEPTED";
        }

        return Open;
    }

    /// <summary>Ielādē pasūtījumu faktūras un maksājumus.</summary>
    public static async Task<Dictionary<string, CustomerOrderStateInputs>> LoadInputsAsync(
        BraratiaDbContext db, IReadOnlyCollection<string> orderNos, CancellationToken ct = default)
    {
        var invoices = await db.CustomerOrderInvoices.AsNoTracking()
            .Where(i => orderNos.Contains(i.SalesOrderNo))
            .ToListAsync(ct);
        var invoiceNos = invoices.Select(i => i.InvoiceNo).ToList();
        var payments = await db.CustomerOrderPaymentEntries.AsNoTracking()
            .Where(p => orderNos.Contains(p.SalesOrderNo) || invoiceNos.Contains(p.InvoiceNo))
            .ToListAsync(ct);
        // An invoice number found under several orders is assigned to the first order loaded for
        // it.
        var orderOfInvoice = invoices
            .GroupBy(i => i.InvoiceNo, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First().SalesOrderNo, StringComparer.OrdinalIgnoreCase);

        // A payment belongs to the order of its invoice when that invoice is known, otherwise to
        // its own order number.
        string Order(CustomerOrderPaymentEntry p) =>
            !string.IsNullOrEmpty(p.InvoiceNo) && orderOfInvoice.TryGetValue(p.InvoiceNo, out var no)
                ? no : p.SalesOrderNo;
        // Every requested order gets an entry, possibly with empty lists, so the lookup by order
        // number in DeriveAsync finds a key.
        return orderNos.Distinct(StringComparer.OrdinalIgnoreCase).ToDictionary(
            no => no,
            no => new CustomerOrderStateInputs(
                invoices.Where(i => string.Equals(i.SalesOrderNo, no, StringComparison.OrdinalIgnoreCase)).ToList(),
                payments.Where(p => string.Equals(Order(p), no, StringComparison.OrdinalIgnoreCase)).ToList()),
            StringComparer.OrdinalIgnoreCase);
    }

    public static async Task<CustomerOrderState> DeriveAsync(
        BraratiaDbContext db, CustomerOrderHeader header, CancellationToken ct = default)
    {
        var inputs = await LoadInputsAsync(db, new[] { header.SalesOrderNo }, ct);
        var precision = await PosRounding.AmountPrecisionAsync(db, ct);
        var input = inputs[header.SalesOrderNo];

        return Derive(header, header.Lines, input.Invoices, input.Payments, precision);
    }
}
