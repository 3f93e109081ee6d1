namespace BRARATIA.App.Data.Entities;

/// <summary>
/// One sale on this device: the row a saved bill is written to and every other
/// saved facet of the sale hangs off, plus the fields a customer order sale
/// additionally carries.
/// </summary>
public class RetailTransaction
{
    /// <summary>
    /// Kind of document this sale row is, which decides how the other fields are read.
    /// </summary>
    public DocumentType DocumentType { get; set; }

    /// <summary>
    /// Staff who rang up the sale, by device database id.
    /// </summary>
    public int StaffId { get; set; }

    public DateTime PostingDateTime { get; set; }

    public string? CustomerNo { get; set; }
    public string? CustomerName { get; set; }

    public string? SalesPersonCode { get; set; }

    /// <summary>
    /// Net total before tax, after line and sale discounts.
    /// </summary>
    public decimal AmountExclTax { get; set; }

    /// <summary>
    /// Sum of the per line discount amounts.
    /// </summary>
    public decimal LineDiscountTotal { get; set; }

    /// <summary>
    /// Discount off the whole sale, with its reason code and the staff who approved
    /// it; zero and empty where the sale carries none.
    /// </summary>
    public decimal TransactionDiscountAmount { get; set; }
    public string? TransactionDiscountReasonCode { get; set; }
    public int? TransactionDiscountOverrideStaffId { get; set; }

    public decimal TaxAmount { get; set; }

    /// <summary>
    /// <see cref="AmountExclTax"/> + <see cref="TaxAmount"/>; the figure a
    /// tender tries to cover.
    /// </summary>
    public decimal AmountInclTax { get; set; }

    /// <summary>
    /// The tender discount taken off the sale.
    /// </summary>
    public decimal TenderDiscountAmount { get; set; }

    /// <summary>
    /// The part of <see cref="TenderDiscountAmount"/> the outlet absorbs rather than
    /// the bank.
    /// </summary>
    public decimal StoreFundedDiscountAmount { get; set; }

    /// <summary>
    /// The payment level discount percentage.
    /// </summary>
    public decimal PaymentDiscountPct { get; set; }

    /// <summary>
    /// Difference introduced by rounding the total; can be positive or negative.
    /// </summary>
    public decimal RoundedOff { get; set; }

    /// <summary>
    /// The sale's status.
    /// </summary>
    public PosStatus PosStatus { get; set; }

    /// <summary>
    /// The receipt this sale reversed, set only while this row is a return;
    /// null on every other row.
    /// </summary>
    public string? OriginalReceiptNo { get; set; }

    /// <summary>
    /// The receipt number this sale was re-issued from; null where it was not.
    /// </summary>
    public string? RemintedFromReceiptNo { get; set; }

    /// <summary>
    /// True while this row is a customer order.
    /// </summary>
    public bool IsCustomerOrder { get; set; }

    /// <summary>
    /// True while this row is a layaway rather than a sale.
    /// </summary>
    public bool IsLayaway { get; set; }

    /// <summary>
    /// Deposit taken up front as a percentage of the order total.
    /// </summary>
    public decimal DepositPercentage { get; set; }

    /// <summary>
    /// Deposit amount taken up front.
    /// </summary>
    public decimal DepositAmount { get; set; }

    /// <summary>
    /// Amount still outstanding against the order.
    /// </summary>
    public decimal BalanceDue { get; set; }

    /// <summary>
    /// When the customer wants delivery or pickup.
    /// </summary>
    public DateTime? RequestedDeliveryDate { get; set; }

    /// <summary>
    /// Ship-to address the order delivers to.
    /// </summary>
    public string? ShipToCode { get; set; }

    /// <summary>
    /// What happens at fulfillment: ship, pickup, invoice and the like.
    /// </summary>
    public string? FulfillmentAction { get; set; }

    /// <summary>
    /// The reference a customer quotes for this order.
    /// </summary>
    public string? OrderReferenceNo { get; set; }

    /// <summary>
    /// Store, shift, device and drawer the sale was made on, copied as plain text rather than
    /// navigations.
    /// </summary>
    public string StoreId { get; set; } = string.Empty;

    public string ShiftId { get; set; } = string.Empty;

    public string DeviceId { get; set; } = string.Empty;

    public string Drawer { get; set; } = string.Empty;

    // --- Server sync fields ---

    public string No { get; set; } = string.Empty;

    /// <summary>
    /// Idempotency key for the sale's upload.
    /// </summary>
    public string IdempotencyKey { get; set; } = string.Empty;

    /// <summary>
    /// When the sale was synced and the receipt number the server assigned.
    /// </summary>
    public DateTime? BcSyncedAt { get; set; }
    /// <summary>
    /// Null until the server has accepted the sale.
    /// </summary>
    public string? BcReceiptNo { get; set; }

    /// <summary>
    /// Set when Business Central rejected this sale's upload, with the error text;
    /// null for every sale not waiting on a retry.
    /// </summary>
    public DateTime? BcUploadFailedAt { get; set; }
    /// <summary>
    /// Cleared alongside BcUploadFailedAt once a retry succeeds.
    /// </summary>
    public string? BcUploadError { get; set; }

    /// <summary>
    /// Local receipt number printed for the customer; distinct from BcReceiptNo.
    /// </summary>
    public string ReceiptNo { get; set; } = string.Empty;

    /// <summary>
    /// Business Central's own posted status for this sale.
    /// </summary>
    public bool BcPostedStatus { get; set; }

    /// <summary>
    /// Non-nullable here, unlike the synced settings rows, so every sale carries its own identifier
    /// from creation.
    /// </summary>
    public Guid SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }

    /// <summary>
    /// The receipt e-mail address given at payment time; empty where none was given.
    /// </summary>
    public string? ReceiptEmailAddress { get; set; }

    /// <summary>
    /// Initialised to empty lists so a new sale can have lines and payments added without a null
    /// check.
    /// </summary>
    public ICollection<RetailTransactionLine> Lines { get; set; } = new List<RetailTransactionLine>();

    public ICollection<PaymentLine> Payments { get; set; } = new List<PaymentLine>();
}
