/*
 * Holds one retail transaction pulled for sync: identity and modification time, receipt and
 * document numbers, store, shift, staff and device context, posting date and time as text, tax and
 * discount totals, and status fields, plus nested item lines and payments.
 */
using BRARATIA.App.Data;
using System.Text.Json;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Record equality compares Lines and Payments by list reference, so two copies with equal contents
/// in separate lists are unequal.
/// </summary>
public sealed record RetailTransactionPullDto
{
    public Guid SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
    /// <summary>
    /// Non-nullable strings start as empty, so they are never null unless explicitly assigned null.
    /// </summary>
    public string No { get; set; } = string.Empty;
    public string ReceiptNo { get; set; } = string.Empty;
    public string? BcReceiptNo { get; set; }
    public string? TransactionNo { get; set; }
    public string DocumentType { get; set; } = string.Empty;
    public string StoreId { get; set; } = string.Empty;
    public string ShiftId { get; set; } = string.Empty;
    public int StaffId { get; set; }
    public string DeviceId { get; set; } = string.Empty;
    public string Drawer { get; set; } = string.Empty;
    public string? PostingDate { get; set; } = string.Empty;
    public string? PostingTime { get; set; } = string.Empty;
    public string? CustomerNo { get; set; }
    public string? CustomerName { get; set; }
    public string? SalesPersonCode { get; set; }
    public decimal AmountExclTax { get; set; }
    public decimal LineDiscountTotal { get; set; }
    public decimal TransactionDiscountAmount { get; set; }
    public string? TransactionDiscountReasonCode { get; set; }
    public decimal TaxAmount { get; set; }
    public decimal AmountInclTax { get; set; }
    public decimal TenderDiscountAmount { get; set; }
    public decimal PaymentDiscountPct { get; set; }
    public decimal RoundedOff { get; set; }
    public string PosStatus { get; set; } = string.Empty;
    public bool? PostedStatus { get; set; }
    public string? ProcessingStatus { get; set; }
    public string? OriginalReceiptNo { get; set; }
    /// <summary>
    /// Both collections start empty, so a transaction without lines or payments iterates safely.
    /// </summary>
    public List<RetailTransactionLinePullDto> Lines { get; set; } = [];
    public List<PaymentLinePullDto> Payments { get; set; } = [];
}
