namespace BRARATIA.App.Data.Entities;

// ---------------------------------------------------------------------------
// Entities — BC OData sync pattern
// Each entity maps to a BC Sales Order (CustomerOrder card).
// ZALDAREX* fields mirror the custom BC fields added via AL extension.
// ---------------------------------------------------------------------------

/// <summary>
/// Header record cached from BC Sales Order (CustomerOrder API).
/// SalesOrderNo is the primary key — this is the BC document number, not a GUID.
/// </summary>
public class CustomerOrderHeader : ISyncEntity
{
    // BC API field: number — the Sales Order document number
    public string SalesOrderNo { get; set; } = string.Empty;
    // BC API field: storeId
    public string StoreId { get; set; } = string.Empty;
    // BC API field: staffId — numeric ID of the staff member
    public int? StaffId { get; set; }
    // BC API field: staffName — display name of the staff member on the order
    public string StaffName { get; set; } = string.Empty;
    // BC API field: customerNo — references libC_Customer.No
    public string CustomerNo { get; set; } = string.Empty;
    /// <summary>
    /// Copied onto the order so the header can be shown and printed without a Customer row being
    /// cached locally.
    /// </summary>
    public string CustomerName { get; set; } = string.Empty;
    public string CustomerPhone { get; set; } = string.Empty;
    public string CustomerAddress { get; set; } = string.Empty;
    /// <summary>
    /// Kept as text in yyyy-MM-dd form; parse with that exact format rather than the machine
    /// culture.
    /// </summary>
    public string OrderDate { get; set; } = string.Empty; // yyyy-MM-dd
    // BC API field: customOrderStatus — OPEN | PARTIAL | COMPLETE | CANCELLED
    public string FulfillmentStatus { get; set; } = "OPEN";
    // BC API field: canEdit — true while order is still in OPEN status
    public bool CanEdit { get; set; } = true;
    /// <summary>
    /// IsLayaway and IsCustomerOrder are separate flags; code reading the order kind must check
    /// both rather than assume one is the negation of the other.
    /// </summary>
    public bool IsLayaway { get; set; }
    public bool IsCustomerOrder { get; set; }
    /// <summary>
    /// Percentage of the order total taken as deposit; for example 20 on an AmountIncludingVAT of
    /// 250.00 is a 50.00 deposit.
    /// </summary>
    public decimal DepositPercentage { get; set; }
    /// <summary>Minimum % the customer must pay towards a layaway. 0 = no floor.</summary>
    public decimal LayawayMinDepositPct { get; set; }
    /// <summary>
    /// BalanceDue is expected to be AmountIncludingVAT less what has been prepaid; for example
    /// 250.00 minus 50.00 invoiced leaves 200.00.
    /// </summary>
    public decimal AmountIncludingVAT { get; set; }
    public decimal PrepaymentAmountInvoiced { get; set; }
    public decimal BalanceDue { get; set; }
    /// <summary>BC API field: paymentMethodCode</summary>
    public string PaymentMethodCode { get; set; } = string.Empty;
    /// <summary>Caisse et report receipt number written as External Document No. on the BC document.</summary>
    public string? PosReceiptNo { get; set; }

    /// <summary>
    /// Short reason code stored when the order is cancelled locally.
    /// Possible values: "removed-from-bc", "address-changed", or any future code.
    /// Null for all non-cancelled orders.
    /// </summary>
    public string? StatusReason { get; set; }

    /// <summary>True while a pickup/shipment change is pending BC sync.</summary>
    public bool ChangePending { get; set; }
    /// <summary>Error from the last failed BC change sync attempt.</summary>
    public string? ChangeError { get; set; }

    /// <summary>Navigation property — order detail lines.</summary>
    public ICollection<CustomerOrderLine> Lines { get; set; } = new List<CustomerOrderLine>();

    /// <summary>
    /// Null until the header has come back from the server.
    /// </summary>
    public Guid? SystemId { get; set; }
    /// <summary>
    /// Defaults to the local creation time, so a row never yet synced still carries a non-default
    /// stamp.
    /// </summary>
    public DateTime SystemModifiedAt { get; set; } = DateTime.UtcNow;
}

/// <summary>
/// Order detail line from BC Sales Order detail (SalesOrderDetails API).
/// Primary key is the BC temporary <see cref="SystemId"/> GUID on the sales line.
/// </summary>
public class CustomerOrderLine : ISyncEntity
{
    // BC API field: orderLineId = sales line SystemId (BC temporary GUID) — PRIMARY KEY
    public int LineNo { get; set; } // deprecated — stores local running index, not BC value
    // BC API field: number
    public string SalesOrderNo { get; set; } = string.Empty;
    // BC API field: itemNumber
    public string ItemNo { get; set; } = string.Empty;
    /// <summary>
    /// Copied from the item at order time so lines still display if the item is later removed from
    /// the local cache.
    /// </summary>
    public string Description { get; set; } = string.Empty;
    // BC API field: unitOfMeasure
    public string UnitOfMeasure { get; set; } = string.Empty;
    // BC API field: quantity
    public decimal Quantity { get; set; }
    // BC API field: qtyToShip
    public decimal QtyToShip { get; set; }
    /// <summary>BC API field: qtyShipped — total BC posted shipped quantity.</summary>
    public decimal QtyShipped { get; set; }
    // BC API field: qtyToInvoice
    public decimal QtyToInvoice { get; set; }
    /// <summary>BC API field: qtyInvoiced — total BC posted invoiced quantity.</summary>
    public decimal QtyInvoiced { get; set; }
    /// <summary>Local POS shipped quantity not yet posted to BC.</summary>
    public decimal QtyShipPending { get; set; }
    /// <summary>Local POS invoiced quantity not yet posted to BC.</summary>
    public decimal QtyInvoicePending { get; set; }
    // BC API field: unitPrice
    public decimal UnitPrice { get; set; }
    // BC API field: lineAmount
    public decimal LineAmount { get; set; }
    /// <summary>
    /// UnitPrice inclusive of VAT at the header level — refreshed once when the order first
    /// syncs in a POS session. Falls back to UnitPrice if not yet computed.
    /// </summary>
    public decimal? UnitPriceInclVat { get; set; }
    /// <summary>LineAmount inclusive of VAT — set alongside UnitPriceInclVat.</summary>
    public decimal? LineAmountInclVat { get; set; }
    /// <summary>True when this row is an outcome-aware header placeholder.</summary>
    public bool IsSystemLine { get; set; }
    // BC API field: locationCode
    public string LocationCode { get; set; } = string.Empty;
    // BC API field: fulfillmentMethod — PICKUP | SHIPMENT
    public string FulfillmentMethod { get; set; } = string.Empty;
    // BC API field: requestedDeliveryDate — yyyy-MM-dd
    public string? RequestedDeliveryDate { get; set; }
    /// <summary>
    /// Prepaid (deposit) amount that is allocated to this specific line (BC field: zaldarexPrepaidAmount).
    /// Zero for lines without a deposit.
    /// </summary>
    public decimal PrepaidAmount { get; set; }
    /// <summary>BC API field: staffId</summary>
    public int? StaffId { get; set; }

    // Navigation
    public CustomerOrderHeader? Header { get; set; }

    /// <summary>
    /// Per the class comment this server GUID identifies the line; LineNo is only a local running
    /// index and is not sent back.
    /// </summary>
    public Guid? SystemId { get; set; }
    /// <summary>
    /// Defaults to local creation time in UTC, like the header.
    /// </summary>
    public DateTime SystemModifiedAt { get; set; } = DateTime.UtcNow;
}
