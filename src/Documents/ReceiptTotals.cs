/*
 * Builds the money totals printed on a receipt from one RetailTransaction, rounding each figure to
 * cents with DiscountMath.RoundToCents. The discount combines line, transaction and tender
 * discounts, while DiscountBeforeTax carries only the store-funded discount.
 */
namespace BRARATIA.App.Documents;

using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;

public readonly record struct ReceiptTotals(
    decimal Subtotal,
    decimal Discount,
    decimal Tax,
    decimal Charges,
    decimal Total,
    decimal Rounding = 0m,
    decimal DiscountBeforeTax = 0m);

public static class ReceiptTotalsCalculator
{
    public static ReceiptTotals Compute(RetailTransaction transaction)
    {
        var chargesRaw = transaction.Payments.Sum(p => p.SurchargeAmount);
        var charges = DiscountMath.RoundToCents(chargesRaw);
        var discountRaw = transaction.LineDiscountTotal
            + transaction.TransactionDiscountAmount
            + transaction.TenderDiscountAmount;
        // Total adds the unrounded surcharge and is rounded once, so it can differ from the
        // rounded parts. For example, 10.004 plus a 0.004 surcharge gives a Total of 10.01 while
        // Charges shows 0.00.
        var total = transaction.AmountInclTax + chargesRaw;

        return new ReceiptTotals(
            DiscountMath.RoundToCents(transaction.AmountExclTax),
            DiscountMath.RoundToCents(discountRaw),
            DiscountMath.RoundToCents(transaction.TaxAmount),
            charges,
            DiscountMath.RoundToCents(total),
            DiscountMath.RoundToCents(transaction.RoundedOff),
            DiscountMath.RoundToCents(transaction.StoreFundedDiscountAmount));
    }
}
