/*
 * Immutable records carry each cart line and each tender into the sale-completion service. That
 * service recomputes all money from these fields and does not take totals from the request.
 */
namespace BRARATIA.App.Services;

/// <summary>
/// Optional members have defaults, so callers may leave them out. QtyPerUom defaults to 1, and a
/// value of zero or less is also priced as 1.
/// </summary>
public record CompleteSaleLineDto(
    string ItemNo,
    string Description,
    string UnitOfMeasure,
    decimal Quantity,
    decimal UnitPriceExclTax,
    decimal LineDiscountPct,
    decimal LineDiscountAmount,
    string? LineDiscountReasonCode,
    int? LineDiscountOverrideStaffId,
    decimal TaxRate,
    string? VariantCode = null,
    decimal QtyPerUom = 1m,
    decimal? UomPriceBasis = null,
    bool Voided = false,
    string? VoidReasonCode = null,
    string? VoidReasonComment = null,
    string? FulfillmentMethod = null,
    string? LocationCode = null,
    DateTime? RequestedDeliveryDate = null,
    decimal QtyToShip = 0,
    decimal QtyToInvoice = 0);

public record CompleteSalePaymentDto(
    string PaymentMethodCode,
    decimal AmountTendered,
    decimal AmountApplied,
    decimal ChangeGiven,
    decimal SurchargeAmount = 0m,
    decimal TenderDiscount = 0m,
    decimal PaymentDiscountPct = 0m,
    string? ForeignCurrency = null,
    decimal? ForeignExchangeRate = null,
    decimal? ForeignExchangeRateAmount = null,
    decimal StoreFundedDiscount = 0m,
    string? CardTypeCode = null);
