namespace BRARATIA.App.Data.Entities;

/// <summary>
/// One line of a <see cref="RetailTransaction"/>.
/// </summary>
public class RetailTransactionLine
{
    /// <summary>
    /// The owning sale's No; ties the line to RetailTransaction.
    /// </summary>
    public string TransactionNo { get; set; } = string.Empty;

    public int Id { get; set; }

    /// <summary>
    /// Position of the line within its sale; OriginalLineNo on a return refers to this number.
    /// </summary>
    public int LineNo { get; set; }

    public string ItemNo { get; set; } = string.Empty;

    /// <summary>
    /// Present only where the scanned code also carried a variant.
    /// </summary>
    public string? VariantCode { get; set; }

    public string Description { get; set; } = string.Empty;

    public string UnitOfMeasure { get; set; } = string.Empty;

    /// <summary>
    /// Negative on a return line, where the sale reverses quantity.
    /// </summary>
    public decimal Quantity { get; set; }

    public decimal UnitPriceExclTax { get; set; }

    /// <summary>
    /// Discount percentage and amount off this line's gross, zero until a clerk
    /// applies one; see <see cref="LineDiscountReasonCode"/> and
    /// <see cref="LineDiscountOverrideStaffId"/>.
    /// </summary>
    public decimal LineDiscountPct { get; set; }

    public decimal LineDiscountAmount { get; set; }

    /// <summary>
    /// Reason and the staff who approved the discount, where one was named; empty and
    /// null on every line no discount touched.
    /// </summary>
    public string? LineDiscountReasonCode { get; set; }
    public int? LineDiscountOverrideStaffId { get; set; }

    /// <summary>
    /// <see cref="Quantity"/> * <see cref="UnitPriceExclTax"/> less this line's
    /// <see cref="LineDiscountAmount"/>.
    /// </summary>
    public decimal LineAmountExclTax { get; set; }

    /// <summary>
    /// Rate applied to LineAmountExclTax to get TaxAmount, e.g. 100.00 at 0.15 gives 15.00 where
    /// the rate is stored as a fraction.
    /// </summary>
    public decimal TaxRate { get; set; }

    public decimal TaxAmount { get; set; }

    /// <summary>
    /// <see cref="LineAmountExclTax"/> + <see cref="TaxAmount"/>.
    /// </summary>
    public decimal LineAmountInclTax { get; set; }

    /// <summary>
    /// True while this line has been voided; the row is kept rather than deleted.
    /// </summary>
    public bool Voided { get; set; }

    /// <summary>
    /// The document status set on this line. Voiding is carried by
    /// <see cref="Voided"/>, not by this field.
    /// </summary>
    public RetailLinePosStatus PosStatus { get; set; }

    /// <summary>
    /// The line's status.
    /// </summary>
    public RetailLineStatus LineStatus { get; set; }

    /// <summary>
    /// How the line is funded.
    /// </summary>
    public RetailLineTransactionType TransactionType { get; set; }

    /// <summary>
    /// Reason and optional note recorded by the void flow; empty until then.
    /// </summary>
    public string? VoidReasonCode { get; set; }
    public string? VoidReasonComment { get; set; }

    /// <summary>
    /// The line this one reverses, set only while this line is a return;
    /// null everywhere else.
    /// </summary>
    public int? OriginalLineNo { get; set; }

    /// <summary>
    /// Business Central's own cumulative returned quantity for this line.
    /// </summary>
    public decimal BcReturnedQuantity { get; set; }

    /// <summary>
    /// How this line is fulfilled: ship, pickup, or both.
    /// </summary>
    public string? FulfillmentMethod { get; set; }

    /// <summary>
    /// Location stock is taken from for this line; null for an ordinary counter sale.
    /// </summary>
    public string? LocationCode { get; set; }

    public DateTime? RequestedDeliveryDate { get; set; }

    /// <summary>
    /// Shipped and invoiced state of an order line.
    /// </summary>
    public decimal QtyToShip { get; set; }
    /// <summary>
    /// Running totals for shipped and invoiced quantity, each at most Quantity.
    /// </summary>
    public decimal QuantityShipped { get; set; }
    public decimal QtyToInvoice { get; set; }
    public decimal QuantityInvoiced { get; set; }

    public Guid SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }

    /// <summary>
    /// Set by Entity Framework on load; null! only silences the nullable warning.
    /// </summary>
    public RetailTransaction TransactionNavigation { get; set; } = null!;
}
