/*
 * Totals the money taken in a shift by payment method, from three sources: cash order payments in
 * drawer entries, non-cash order payments in payment entries, and retail sale payments. Collect
 * draws cash only from drawer rows and non-cash only from payment entries, so the two sources do
 * not overlap. TenderTotals merges that list with the sale payments and groups the result.
 * ForShift narrows payment entries to those recorded under either of the shift's two identifiers.
 */
using System.Linq.Expressions;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

public sealed record ShiftOrderPayment(string PaymentMethod, decimal Amount);

public sealed record ShiftTenderTotal(string PaymentMethod, decimal Collected, int Transactions);

public static class ShiftOrderPayments
{
    public static List<ShiftOrderPayment> Collect(
        IEnumerable<LocalDrawerEntry> drawerEntries,
        IEnumerable<CustomerOrderPaymentEntry> paymentEntries,
        string cashCode)
    {
        var drawer = drawerEntries
            .Where(e => e.Amount != 0m && ExpectedCashCalculator.IsOrderPayment(e.DocumentType)
                                      && ExpectedCashCalculator.IsCashRow(e, cashCode))
            .Select(e => new ShiftOrderPayment(
                string.IsNullOrWhiteSpace(e.PaymentMethod) ? cashCode : e.PaymentMethod,
                e.Amount));

        var paid = paymentEntries
            .Where(p => p.Amount != 0m && ExpectedCashCalculator.IsOrderPayment(p.PaymentKind)
                      && !string.IsNullOrWhiteSpace(p.PaymentMethodCode)
                      && !ExpectedCashCalculator.IsCash(p.PaymentMethodCode, cashCode))
            .Select(p => new ShiftOrderPayment(p.PaymentMethodCode, p.Amount));

        return drawer.Concat(paid).ToList();
    }

    public static List<ShiftTenderTotal> TenderTotals(
        IEnumerable<RetailTransaction> transactions,
        IEnumerable<ShiftOrderPayment> orderPayments)
    {
        // A sale payment counts its surcharge, so 20.00 applied plus 0.50 surcharge adds 20.50.
        var sales = transactions.SelectMany(t => t.Payments)
                                .Select(p => new ShiftOrderPayment(p.PaymentMethodCode, p.AmountApplied + p.SurchargeAmount));

        // Method codes are grouped ignoring case, so "CARD" and "card" merge into one total;
        // Transactions is the number of payments in the group.
        return sales.Concat(orderPayments)
                    .GroupBy(p => p.PaymentMethod, StringComparer.OrdinalIgnoreCase)
                    .Select(g => new ShiftTenderTotal(g.Key, g.Sum(p => p.Amount), g.Count()))
                    .ToList();
    }

    public static IQueryable<CustomerOrderPaymentEntry> ForShift(IQueryable<CustomerOrderPaymentEntry> entries, Shift shift)
    {
        // A missing BC code becomes empty, so the second clause then matches no entry.
        var bcShiftCode = shift.BcShiftCode ?? string.Empty;
        return entries.Where(p => p.ShiftId == shift.ShiftId || (bcShiftCode != string.Empty && p.ShiftId == bcShiftCode));
    }
}
