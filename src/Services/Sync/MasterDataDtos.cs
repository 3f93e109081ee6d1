/*
 * Mutable records carry store payment configuration rows received by a sync pull, one record type
 * per table, each deriving from PullDtoBase. The StoreId and PaymentMethodCode pair on every
 * record ties card types and denominations to the tender setup of the same store. Because they are
 * records, two instances compare equal when all their property values, including the base
 * record's, match.
 */
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Corresponds to the SQL table: StorePaymentMethod.
/// Per-store tender configuration.
/// </summary>
public sealed record StorePaymentMethodDto : PullDtoBase
{
    /// <summary>
    /// Together with PaymentMethodCode, this identifies the tender that card type and denomination
    /// rows refer to through the same pair.
    /// </summary>
    public string? StoreId { get; set; }
    public string? PaymentMethodCode { get; set; }
    public string? Description { get; set; }
    public string? Overtender { get; set; }
    /// <summary>
    /// Held as decimal so monetary limits keep exact base-10 values rather than binary
    /// floating-point approximations.
    /// </summary>
    public decimal MaximumOvertender { get; set; }
    public string? ChangeTenderCode { get; set; }
    public bool OpenCashDrawer { get; set; }
    public bool StoreCredit { get; set; }
    public string? CountingDiffGLAccount { get; set; }
    public decimal SurchargePct { get; set; }
    public string? SurchargeGLAccount { get; set; }
    public string? SurchargeItem { get; set; }
    public string? BalAccType { get; set; }
    public string? BalAccNo { get; set; }  // <-- STRING (field is key/code, may be non-numeric)
    public bool AllowReturn { get; set; }
    public string? DefaultFunction { get; set; }
    public bool RequireCommentOnPayment { get; set; }
    public string? CommentPromptCaption { get; set; }
    public bool AllowForTenderDiscount { get; set; }
    public bool AllowForStartingAmount { get; set; }
    public bool AllowForAddToDrawer { get; set; }
    public bool AllowForRemoveFromDrawer { get; set; }
    public bool AllowForClosingAmount { get; set; }
    public bool CountingRequired { get; set; }
    public string? Currency { get; set; }
    public bool EnableSafeDrop { get; set; }
    public bool EnableBankDrop { get; set; }
}

/// <summary>
/// Corresponds to the SQL table: CardType.
/// </summary>
public sealed record CardTypeDto : PullDtoBase
{
    public string? StoreId { get; set; }
    /// <summary>
    /// Links the card type to the StorePaymentMethodDto row with matching StoreId and
    /// PaymentMethodCode.
    /// </summary>
    public string? PaymentMethodCode { get; set; }
    public string? Code { get; set; }
    public string? Description { get; set; }
    public bool IsActive { get; set; }
}

/// <summary>
/// Corresponds to the SQL table: Denomination.
/// </summary>
public sealed record DenominationDto : PullDtoBase
{
    public string? StoreId { get; set; }
    public string? PaymentMethodCode { get; set; }
    /// <summary>
    /// Decimal keeps face values such as 0.05 exact.
    /// </summary>
    public decimal PayValue { get; set; }
    public string? Description { get; set; }
    public string? PayType { get; set; }
}
