/*
 * Declares two mutable record shapes for pulled customer-order data: order lines and invoices,
 * each linked to its sales order through SalesOrderNo. Both inherit PullDtoBase, and dates are
 * kept as plain strings.
 */
namespace BRARATIA.App.Services.Sync;

public sealed record CustomerOrderLineDto : PullDtoBase
{
    public string SalesOrderNo { get; set; }
    public int LineNo { get; set; }
    public string? ItemNo { get; set; }
    public string? Description { get; set; }
    public string? UnitOfMeasure { get; set; }
    public string? LocationCode { get; set; }
    public decimal Quantity { get; set; }
    public decimal UnitPrice { get; set; }
    public decimal LineAmount { get; set; }
    /// <summary>
    /// Nullable, unlike UnitPrice and LineAmount, so an absent VAT-inclusive figure stays distinct
    /// from zero.
    /// </summary>
    public decimal? UnitPriceInclVat { get; set; }
    public decimal? AmountIncludingVat { get; set; }
    public bool IsSystemLine { get; set; }
    /// <summary>
    /// The four quantity fields are non-nullable decimals, so any field left unset reads as zero.
    /// </summary>
    public decimal QtyToShip { get; set; }
    public decimal QtyShipped { get; set; }
    public decimal QtyToInvoice { get; set; }
    public decimal QtyInvoiced { get; set; }
    public string? FulfillmentMethod { get; set; }
    public string? RequestedDeliveryDate { get; set; }
}

public sealed record CustomerOrderInvoiceDto : PullDtoBase
{
    public string InvoiceNo { get; set; }
    public string SalesOrderNo { get; set; }
    public string? CustomerNo { get; set; }
    public string? CustomerName { get; set; }
    public string? PostingDate { get; set; }
    public decimal InvoiceAmount { get; set; }
    public decimal AmountRemaining { get; set; }
    public bool IsOpen { get; set; }
    public decimal PendingPaymentAmount { get; set; }
    public string? StoreId { get; set; }
}
