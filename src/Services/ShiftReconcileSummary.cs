/*
 * Builds a shift's reconciliation figures from its starting amount, drawer entries and
 * transactions. Build first computes expected cash from the drawer rows that DrawerHistoryMerger
 * selects for the shift. It then splits the transactions into sales and returns and totals their
 * payment lines by whether each one counts as cash for the given code.
 */
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>The shift's money figures.</summary>
public sealed record ShiftReconcileSummary(
    int SalesCount, int ReturnsCount,
    decimal GrossSales, decimal ReturnsTotal,
    decimal CashTenders, decimal CardTenders,
    decimal StartingFloat, decimal CashSales, decimal CashRefundsPaid,
    decimal Change, decimal Added, decimal Removed, decimal Income, decimal Expense, decimal ExpectedCash,
    string? ResetNotice = null,
    decimal OrderPayments = 0m);

public static class ShiftReconcileBuilder
{
    public static ShiftReconcileSummary Build(decimal shiftStartingAmount, IReadOnlyCollection<LocalDrawerEntry> drawerEntries, IReadOnlyCollection<RetailTransaction> transactions, string? cashCode)
    {
        // Starting float, added, income, expense, order payments and expected cash all come from
        // this one calculation, not from the transaction totals below.
        var exp = ExpectedCashCalculator.Compute(shiftStartingAmount, DrawerHistoryMerger.ShiftDrawerRows(drawerEntries, transactions, cashCode), cashCode);

        var sales = transactions.Where(t => t.DocumentType != DocumentType.Return).ToList();
        var returns = transactions.Where(t => t.DocumentType == DocumentType.Return).ToList();
        var salesLines = sales.SelectMany(t => t.Payments).ToList();
        // Cash is judged by the calculator's own rule, so CashTenders and CashSales both receive
        // this same sum.
        var cashReceived = salesLines.Where(p => IsCash(p, cashCode)).Sum(p => p.AmountApplied);

        // Return amounts are taken as absolute values, so negative returns still add positively.
        // Change is summed over sales and returns alike. Removed folds safe and bank drops into
        // plain removals.
        return new ShiftReconcileSummary(
            SalesCount: sales.Count,
            ReturnsCount: returns.Count,
            GrossSales: sales.Sum(t => t.AmountInclTax),
            ReturnsTotal: returns.Sum(t => Math.Abs(t.AmountInclTax)),
            CashTenders: cashReceived,
            CardTenders: salesLines.Where(p => !IsCash(p, cashCode)).Sum(p => p.AmountApplied),
            StartingFloat: exp.StartingAmount,
            CashSales: cashReceived,
            CashRefundsPaid: returns.SelectMany(t => t.Payments).Where(p => IsCash(p, cashCode)).Sum(p => Math.Abs(p.AmountApplied)),
            Change: transactions.SelectMany(t => t.Payments).Sum(p => p.ChangeGiven),
            Added: exp.Added,
            Removed: exp.Removed + exp.SafeDrop + exp.BankDrop,
            Income: exp.Income,
            Expense: exp.Expense,
            ExpectedCash: exp.ExpectedCash,
            OrderPayments: exp.OrderPayments);
    }

    private static bool IsCash(PaymentLine p, string? cashCode) => ExpectedCashCalculator.IsCash(p.PaymentMethodCode, cashCode);
}
