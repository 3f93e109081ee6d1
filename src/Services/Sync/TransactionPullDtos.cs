/*
 * Declares two sealed records with init-only properties, one for a retail transaction line and one
 * for a payment line. Being records, two instances whose property values are all equal compare as
 * equal.
 */
using System;

namespace BRARATIA.App.Services.Sync;

public sealed record RetailTransactionLinePullDto
{
    /// <summary>
    /// SystemId is Guid.Empty and SystemModifiedAt is DateTime.MinValue unless the creator sets
    /// them.
    /// </summary>
    public Guid SystemId { get; init; }
    public DateTime SystemModifiedAt { get; init; }
    public int LineNo { get; init; }
    public string ItemNo { get; init; } = string.Empty;
    public string Description { get; init; } = string.Empty;
    public string UnitOfMeasure { get; init; } = string.Empty;
    /// <summary>
    /// With no initializer, VariantCode stays null when unset, while ItemNo and the other
    /// initialized strings start as empty.
    /// </summary>
    public string VariantCode { get; init; }
    public decimal Quantity { get; init; }
    public decimal UnitPriceExclTax { get; init; }
    public decimal LineDiscountPct { get; init; }
    public decimal LineDiscountAmount { get; init; }
    public string LineDiscountReasonCode { get; init; }
    public decimal LineAmountExclTax { get; init; }
    public decimal TaxRate { get; init; }
    public decimal TaxAmount { get; init; }
    public decimal LineAmountInclTax { get; init; }
    public bool Voided { get; init; }
    public string PosStatus { get; init; } = string.Empty;
    public string LineStatus { get; init; } = string.Empty;
    public string TransactionType { get; init; } = string.Empty;
    /// <summary>
    /// VoidReasonCode and VoidReasonComment have no initializer, so they are null unless set.
    /// </summary>
    public string VoidReasonCode { get; init; }
    public string VoidReasonComment { get; init; }
    /// <summary>
    /// OriginalLineNo is nullable, so an unset value stays null rather than becoming 0 as LineNo
    /// does.
    /// </summary>
    public int? OriginalLineNo { get; init; }
    public decimal ReturnedQty { get; init; }
}

public sealed record PaymentLinePullDto
{
    public Guid SystemId { get; init; }
    public DateTime SystemModifiedAt { get; init; }
    public int LineNo { get; init; }
    public string PaymentMethodCode { get; init; } = string.Empty;
    public decimal AmountTendered { get; init; }
    public decimal AmountApplied { get; init; }
    public decimal ChangeGiven { get; init; }
    public decimal SurchargeAmount { get; init; }
    public decimal TenderDiscount { get; init; }
    public string PaymentCurrency { get; init; } = string.Empty;
    /// <summary>
    /// ExchangeRate starts at 0 unless set.
    /// </summary>
    public decimal ExchangeRate { get; init; }
    public decimal ExchangeRateAmount { get; init; }
}
