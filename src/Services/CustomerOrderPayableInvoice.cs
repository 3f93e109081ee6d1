using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// A customer-order invoice the cashier can settle, with what it has left to
/// collect. The amount owing is not stored on the invoice; it is the grand total
/// less the payments already taken, so it stays correct however many part
/// payments have been made and survives a restart.
/// </summary>
public sealed record CustomerOrderPayableInvoice(CustomerOrderInvoice Invoice, decimal Remaining);
