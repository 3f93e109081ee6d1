using System.Globalization;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// Payment-allocation rules. <see cref="RefuseInstallment"/> &amp; <see cref="RefuseInvoicePayment"/>
/// return the operator message when a payment is not allowed: the order is cancelled, nothing is
/// left to pay, or <c>amount</c> exceeds the balance still due by more than the precision.
/// They return null when the payment is allowed.
/// </summary>
public static class OrderPaymentRules
{
    /// <summary>
    /// All messages are filled with the invariant culture, so the order and invoice numbers and
    /// amounts do not vary by locale.
    /// </summary>
    public const string OrderCancelled =
        "Order {0} is cancelled, so it can't take a payment.";
    public const string OrderPaid =
        "Order {0} is already fully paid.";
    public const string OrderOverpaid =
        "The payment of {0} is more than the {1} still due on order {2}.";

    public const string InvoicePaid =
        "Invoice {0} is already fully paid.";
    public const string InvoiceOverpaid =
        "The payment of {0} is more than the {1} still due on invoice {2}.";

    /// <summary>Is paying <paramref name="amount"/> against the order's outstanding
    /// <paramref name="balance"/> allowed? Refuses a payment on a cancelled order, on a balance
    /// already paid, and an over-pay beyond <paramref name="precision"/>. Null when the payment
    /// is allowed.</summary>
    public static string? RefuseInstallment(CustomerOrderHeader? order, decimal balance, decimal amount, decimal precision)
    {
        // With no order there is nothing to check against, so the payment is allowed.
        if (order is null) return null;

        // Cancellation is checked before the balance, so a cancelled order reports as cancelled
        // even when it is also fully paid.
        if (CustomerOrderStatuses.IsCancelled(order.FulfillmentStatus))
            return string.Format(CultureInfo.InvariantCulture, OrderCancelled, order.SalesOrderNo);

        // A negative balance (a credit) is treated as zero, so it reports as paid rather than
        // quoting a negative amount due.
        if (balance < 0m) balance = 0m;

        // A zero balance: a further payment is not allowed because it would create a credit balance.
        // Report it as what it is (already paid), not "it is more than the £0.00 still due".
        if (balance <= precision)
            return string.Format(CultureInfo.InvariantCulture, OrderPaid, order.SalesOrderNo);

        // Over-pay tolerance example: with a balance of 10.00 and precision 0.01, paying 10.01 is
        // allowed and paying 10.02 is refused.
        if (amount - balance > precision)
            return string.Format(CultureInfo.InvariantCulture, OrderOverpaid, Money(amount), Money(balance), order.SalesOrderNo);

        return null;
    }

    /// <summary>
    /// Recording a payment against an invoice — the same rule at the invoice's remaining amount.
    /// Refuses a payment on an invoice already paid and an over-pay beyond
    /// <paramref name="precision"/>. Null when within the balance.
    /// </summary>
    public static string? RefuseInvoicePayment(CustomerOrderInvoice? invoice, decimal remaining, decimal amount, decimal precision)
    {
        // With no invoice the payment is allowed, the same as a missing order.
        if (invoice is null) return null;

        if (remaining < 0m) remaining = 0m;

        // A remainder within the precision counts as paid, e.g. 0.005 left at precision 0.01.
        if (remaining <= precision)
            return string.Format(CultureInfo.InvariantCulture, InvoicePaid, invoice.InvoiceNo);

        if (amount - remaining > precision)
            return string.Format(CultureInfo.InvariantCulture, InvoiceOverpaid, Money(amount), Money(remaining), invoice.InvoiceNo);

        return null;
    }

    // Money value → the two-decimal figure for the operator message, culture-stable like the codes.
    private static string Money(decimal value) => value.ToString("N2", CultureInfo.InvariantCulture);
}
