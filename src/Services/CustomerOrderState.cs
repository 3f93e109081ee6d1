using System.Collections.Generic;
using System.Linq;

namespace BRARATIA.App.Services;

/// <summary>
/// The computed status of a customer-order sale: its totals, whether it is fully invoiced
/// or has a posting pending, and the supplier invoices that are still payable.
/// </summary>
public sealed record CustomerOrderState(
    string Status,
    decimal Total,
    decimal Paid,
    decimal Balance,
    bool FullyInvoiced,
    bool PostingPending,
    IReadOnlyList<CustomerOrderPayableInvoice> PayableInvoices)
{
    /// <summary>
    /// Remaining payable across every payable supplier invoice of the sale.
    /// </summary>
    public decimal OpenInvoiceBalance => PayableInvoices.Sum(i => i.Remaining);
}

/// <summary>
/// The supplier invoices and payment lines of a customer-order sale from which its
/// <see cref="CustomerOrderState"/> is computed.
/// </summary>
public sealed record CustomerOrderStateInputs(
    IReadOnlyList<BRARATIA.App.Data.Entities.CustomerOrderInvoice> Invoices,
    IReadOnlyList<BRARATIA.App.Data.Entities.CustomerOrderPaymentEntry> Payments);
