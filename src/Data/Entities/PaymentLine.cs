namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Tender line of a sale, numbered by LineNo within its TransactionNo.
/// </summary>
public class PaymentLine
{
    /// <summary>
    /// Local key; SystemId carries the server-facing identity.
    /// </summary>
    public int Id { get; set; }
    /// <summary>
    /// Links to the owning retail transaction; TransactionNavigation loads it when included.
    /// </summary>
    public string TransactionNo { get; set; } = string.Empty;
    /// <summary>
    /// Order of tenders within the transaction.
    /// </summary>
    public int LineNo { get; set; }

    /// <summary>Tender code sent to BC as PaymentMethodCode (what the customer chose).</summary>
    public string PaymentMethodCode { get; set; } = string.Empty;

    /// <summary>Amount in transaction currency the customer handed over. → stPOSPaymentLine.AmountTendered.</summary>
    public decimal AmountTendered { get; set; }

    /// <summary>Amount applied to settle this line in LCY. → stPOSPaymentLine.AmountApplied.</summary>
    public decimal AmountApplied { get; set; }

    /// <summary>Change returned to the customer in transaction currency. → stPOSPaymentLine.ChangeGiven.</summary>
    public decimal ChangeGiven { get; set; }

    /// <summary>Surcharge amount added by non-rejection rounding. → stPOSPaymentLine.SurchargeAmount.</summary>
    public decimal SurchargeAmount { get; set; }

    /// <summary>Surcharge percentage snapshot. → stPOSPaymentLine.SurchargePct.</summary>
    public decimal SurchargePct { get; set; }

    /// <summary>Discount applied to this tender (informational). → stPOSPaymentLine.TenderDiscount.</summary>
    public decimal TenderDiscount { get; set; }

    /// <summary>Portion of a tender discount that is store-funded. → stPOSPaymentLine.StoreFundedDiscount.</summary>
    public decimal StoreFundedDiscount { get; set; }

    /// <summary>Exchange rate from the Currency Exchange table. → stPOSPaymentLine.ExchangeRate.</summary>
    public decimal ExchangeRate { get; set; }
    /// <summary>How much of 1 unit of LCY equals in this currency. → stPOSPaymentLine.ExchangeRateAmount.</summary>
    public decimal ExchangeRateAmount { get; set; }

    /// <summary>Card type code. → stPOSPaymentLine.CardTypeCode.</summary>
    public string? CardTypeCode { get; set; }

    /// <summary>
    /// ISO currency code OR "LCY" (local currency). Maps to BC
    /// PaymentLine.PaymentCurrencyCode: attribute_410 (text[10]) — currency code ISO
    /// or "LCY" for local currency (BC code = "").
    /// </summary>
    public string PaymentCurrency { get; set; } = string.Empty;

    /// <summary>
    /// Not nullable here, unlike synced entities, so it must be assigned before upload.
    /// </summary>
    public Guid SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }

    /// <summary>
    /// Loaded only when included in the query.
    /// </summary>
    public RetailTransaction? TransactionNavigation { get; set; }
}
