using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// The cash the drawer should hold now, broken down by source, plus the resulting expected
/// balance. Computed by <see cref="ExpectedCashCalculator.Compute"/>; kept as a record so the
/// breakdown survives into a download/print receipt.
/// </summary>
/// <param name="OrderPayments">Cash received as a customer prepayment (an installment or an invoice payment).</param>
/// <param name="OtherMovements">Cash on drawer rows of a document type no other term covers, so nothing they hold is lost.</param>
public sealed record ExpectedCashBreakdown(
    decimal StartingAmount, decimal Added, decimal Removed,
    decimal BankDrop, decimal SafeDrop,
    decimal Income, decimal Expense, decimal CashTransactionsNet,
    decimal OrderPayments = 0m, decimal OtherMovements = 0m)
{
    /// <summary>The cash the drawer should hold: every inflow minus every outflow.</summary>
    public decimal ExpectedCash =>
        StartingAmount + Added + Income + CashTransactionsNet + OrderPayments + OtherMovements
        - Removed - Expense - BankDrop - SafeDrop;
}

/// <summary>
/// Computes the expected drawer balance for a shift from its locally synced drawer journal.
///
/// The drawer journal (<see cref="BRARATIA.App.Data.Entities.LocalDrawerEntry"/>) holds
/// one row per money movement at a terminal, keyed by document type: the starting float taken when
/// the shift opens, each cash sale/return, additions/removals, bank drops, safe drops, and the
/// cashier's closing count. Expected cash is:
///
///   Expected = Starting Amount + Added to Drawer + Income + Cash Sales − Cash Returns
///            + Order Payments + Other Movements
///            − Removed from Drawer − Expense − Bank Drop − Safe Drop
///
/// PaymentMethod is matched case-insensitively against a caller-supplied "cash" code so the
/// comparison tolerates hand-typed transaction-type codes (e.g. "cash" vs "CASH").
/// </summary>
public static class ExpectedCashCalculator
{
    public const string StartingAmountType = "Starting Amount";
    public const string AddToDrawerType = "Add to Drawer";
    public const string RemovedFromDrawerType = "Removed from Drawer";
    public const string BankDropType = "Bank Drop";
    public const string SafeDropType = "Safe Drop";
    public const string IncomeType = "Income";
    public const string ExpenseType = "Expense";
    public const string ClosingAmountType = "Closing Amount";
    /// <summary>A customer prepayment BC-side — a credit-sales installment.</summary>
    public const string InstallmentType = "Installment";
    /// <summary>A customer prepayment BC-side — a sales-invoice payment.</summary>
    public const string InvoicePaymentType = "Invoice Payment";

    /// <summary>The payment kind of a sale.</summary>
    public const string SalePaymentKind = "Sale";

    /// <summary>The payment kind of a prepayment deposit.</summary>
    public const string DepositPaymentKind = "Deposit";

    /// <summary>Document type of a cash sale row.</summary>
    public const string SaleType = "Sale";

    /// <summary>Document type of a cash refund row.</summary>
    public const string ReturnType = "Return";

    /// <summary>How OData encodes a space inside a value.</summary>
    private const string ODataSpace = "_x0020_";

    /// <summary>The payment kinds this app knows.</summary>
    private static readonly string[] PaymentKinds = [SalePaymentKind, DepositPaymentKind, InstallmentType, InvoicePaymentType];

    /// <summary>
    /// True for the two document types a customer prepayment is rung up under BC-side.
    /// The column is a free text field, so the comparison ignores case.
    /// </summary>
    public static bool IsOrderPayment(string? documentType) =>
        string.Equals(documentType, InstallmentType, StringComparison.OrdinalIgnoreCase)
        || string.Equals(documentType, InvoicePaymentType, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The drawer journal's description of a prepayment — the document type followed by the
    /// document number.
    /// </summary>
    public static string OrderPaymentDescription(string documentType, string documentNo) =>
        documentType + " " + documentNo;

    /// <summary>
    /// The known payment kind a value names. A value that is empty or one this app does not know
    /// collapses to <c>string.Empty</c>.
    /// </summary>
    public static string PaymentKindOf(string? paymentKind)
    {
        // OData can encode a space as "_x0020_"; canonicalize so the kind survives.
        var kind = paymentKind?.Replace(ODataSpace, " ").Trim();
        // An unknown kind returns an empty string, never null, so callers can compare without a
        // null check. For example, "Invoice_x0020_Payment" becomes "Invoice Payment".
        return PaymentKinds.FirstOrDefault(k => string.Equals(k, kind, StringComparison.OrdinalIgnoreCase)) ?? string.Empty;
    }

    /// <summary>
    /// The document type for a payment kind when it is an order payment; otherwise null.
    /// </summary>
    public static string? BcOrderPaymentType(string? paymentKind)
    {
        // Sale and Deposit kinds, and unknown ones, give null. Only the two prepayment kinds come
        // back, always in their canonical spelling.
        var kind = PaymentKindOf(paymentKind);
        return IsOrderPayment(kind) ? kind : null;
    }

    /// <summary>The types <see cref="Compute"/> has an explicit term for (or deliberately ignores);
    /// rows of any other type land in <see cref="ExpectedCashBreakdown.OtherMovements"/>.</summary>
    private static readonly string[] CategorisedTypes =
        [StartingAmountType, AddToDrawerType, RemovedFromDrawerType, BankDropType, SafeDropType,
         IncomeType, ExpenseType, ClosingAmountType, InstallmentType, InvoicePaymentType, SaleType, ReturnType];

    /// <summary>
    /// The expected physical cash balance for a shift, from its drawer journal.
    /// </summary>
    /// <param name="shiftStartingAmount">Fallback opening float when no <c>Starting Amount</c> row exists.</param>
    /// <param name="drawerRows">The shift's non-deleted <see cref="BRARATIA.App.Data.Entities.LocalDrawerEntry"/> rows.</param>
    /// <param name="cashCode">
    /// The transaction-type code that designates a cash tender, matched case-insensitively against
    /// each drawer row's <c>PaymentMethod</c>. Empty disables cash filtering — every row contributes.
    /// </param>
    public static ExpectedCashBreakdown Compute(
        decimal shiftStartingAmount,
        IReadOnlyCollection<BRARATIA.App.Data.Entities.LocalDrawerEntry> drawerRows,
        string cashCode)
    {
        // Only cash rows move the drawer.
        var rows = drawerRows.Where(x => IsCashRow(x, cashCode)).ToList();

        // Several Starting Amount rows add up. The fallback is clamped at zero, so a negative
        // shift float never lowers the expected cash.
        var starting = rows.Any(x => IsType(x, StartingAmountType))
            ? SumAbs(rows, StartingAmountType)
            : Math.Max(0m, shiftStartingAmount);

        // Additions keep their sign, unlike the absolute sums below. A negative Add to Drawer row
        // therefore lowers the expected cash.
        var added = rows.Where(x => IsType(x, AddToDrawerType)).Sum(x => x.Amount);     // +
        var removed = SumAbs(rows, RemovedFromDrawerType);                              // −
        var bankDrop = SumAbs(rows, BankDropType);                                      // −
        var safeDrop = SumAbs(rows, SafeDropType);                                      // −
        // Income is absolute, so a row stored as -20 still adds 20.
        var income = SumAbs(rows, IncomeType);                                          // +
        var expense = SumAbs(rows, ExpenseType);                                        // −

        // Sales keep their sign but returns are absolute. Sales of 100 and a return row of -15
        // give a net of 85.
        var sales = rows.Where(x => IsType(x, SaleType)).Sum(x => x.Amount);
        var returns = SumAbs(rows, ReturnType);
        var sales_net = sales - returns;                                 // +/− Cash receipts/refunds
        // Prepayments keep their sign. Their types are also in CategorisedTypes, so they are never
        // counted a second time under other.
        var orderPayments = rows.Where(x => IsOrderPayment(x.DocumentType)).Sum(x => x.Amount); // +

        // Everything else — a document type nothing here has a term for.
        var other = rows.Where(x => !CategorisedTypes.Any(t => IsType(x, t))).Sum(x => x.Amount);

        // Argument order matches the record's positional parameters. The prepayment and other
        // totals go last because those two parameters carry defaults.
        return new ExpectedCashBreakdown(starting, added, removed, bankDrop, safeDrop, income, expense, sales_net, orderPayments, other);
    }

    /// <summary>A drawer row moves the drawer when its method is cash — and, absent a
    /// value to compare against (no cash code configured, or a row recorded without a method),
    /// every row counts.</summary>
    public static bool IsCashRow(BRARATIA.App.Data.Entities.LocalDrawerEntry entry, string cashCode) =>
        string.IsNullOrWhiteSpace(entry.PaymentMethod) || string.IsNullOrWhiteSpace(cashCode)
        || IsCash(entry.PaymentMethod, cashCode);

    /// <summary>
    /// Document types match case-insensitively but without trimming, so "Bank Drop " with a
    /// trailing space lands in other.
    /// </summary>
    private static bool IsType(BRARATIA.App.Data.Entities.LocalDrawerEntry entry, string documentType) =>
        string.Equals(entry.DocumentType, documentType, StringComparison.OrdinalIgnoreCase);

    /// <summary>A payment method is a cash tender when it matches the configured cash code,
    /// case-insensitively and ignoring surrounding spaces. Empty on either side is not cash.</summary>
    public static bool IsCash(string? paymentMethodCode, string cashCode) =>
        !string.IsNullOrWhiteSpace(paymentMethodCode)
        && !string.IsNullOrWhiteSpace(cashCode)
        && string.Equals(paymentMethodCode.Trim(), cashCode.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>The absolute total for one document type, so outflows count positive whatever
    /// their sign.</summary>
    private static decimal SumAbs(IEnumerable<BRARATIA.App.Data.Entities.LocalDrawerEntry> entries, string documentType)
        => entries.Where(x => IsType(x, documentType)).Sum(x => Math.Abs(x.Amount));
}
