namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Local staging table for customer order payment entries created offline or pending shift opening.
/// Once synced to BC (CashReceipt on zaldarexCustomerOrderCard), IsSynced is set to true.
/// </summary>
public class CustomerOrderPaymentEntry : ISyncEntity
{
    /// <summary>
    /// Generated on the client at construction so an offline payment has a stable key before the
    /// server knows it; keep it unchanged across retries.
    /// </summary>
    public string Id { get; set; } = Guid.NewGuid().ToString();
    /// <summary>
    /// Links to CustomerOrderHeader.SalesOrderNo; the payment is applied to that order's document.
    /// </summary>
    public string SalesOrderNo { get; set; } = string.Empty;
    /// <summary>
    /// Amount of this single payment in the order currency; several entries may exist for one
    /// order.
    /// </summary>
    public decimal Amount { get; set; }
    /// <summary>
    /// InvoiceNo and AppliesToDocNo name the document the cash receipt is applied against.
    /// </summary>
    public string InvoiceNo { get; set; } = string.Empty;
    /// <summary>
    /// Journal defaults match the cash receipt posting; AccountType "Customer" with AccountNo set
    /// to the customer number.
    /// </summary>
    public string JournalTemplateName { get; set; } = "PAYMENT";
    public string JournalBatchName { get; set; } = string.Empty;
    public string AccountType { get; set; } = "Customer";
    public string AccountNo { get; set; } = string.Empty;
    /// <summary>
    /// Must stay set together with AppliesToDocNo, otherwise the receipt is not applied to the
    /// invoice.
    /// </summary>
    public string AppliesToDocType { get; set; } = "Invoice"; // mandatory — allows apply
    public string AppliesToDocNo { get; set; } = string.Empty;
    /// <summary>
    /// Tender code used for this payment; should match a PaymentMethod.Code.
    /// </summary>
    public string PaymentMethodCode { get; set; } = string.Empty;
    // Trace
    public string StoreId { get; set; } = string.Empty;
    /// <summary>
    /// Nullable because a payment can be recorded without a staff member being known.
    /// </summary>
    public int? StaffId { get; set; }
    // Set when the assigned shift is not yet open — will be synced after OpenShift
    public bool WaitingForShift { get; set; }
    /// <summary>When the payment was recorded at the POS (UTC). Separate from SystemModifiedAt (sync timestamp).</summary>
    public DateTime PostingDateTime { get; set; } = DateTime.UtcNow;

    // Sync state
    public bool IsSynced { get; set; }
    /// <summary>
    /// Holds the server document number once IsSynced is true; SyncError holds the last failure
    /// text while it is false.
    /// </summary>
    public string? SyncedDocumentNo { get; set; }
    public string? SyncError { get; set; }

    /// <summary>Kind of payment: Deposit | Installment | Prepayment. Actual BC posting is always via CashReceipt with the original document as AppliesTo.</summary>
    public string PaymentKind { get; set; } = string.Empty;
    /// <summary>POS Shift No. — groups collection journal lines per shift.</summary>
    public string ShiftId { get; set; } = string.Empty;
    /// <summary>Cash drawer used during this transaction.</summary>
    public string DrawerId { get; set; } = string.Empty;

    /// <summary>
    /// Null until the server has accepted the entry.
    /// </summary>
    public Guid? SystemId { get; set; }
    /// <summary>
    /// Sync stamp; PostingDateTime keeps the moment of payment separately.
    /// </summary>
    public DateTime SystemModifiedAt { get; set; } = DateTime.UtcNow;
}
