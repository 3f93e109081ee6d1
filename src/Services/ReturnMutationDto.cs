namespace BRARATIA.App.Services;

// Drie records voor het over-the-counter retour-pad:
//
//   ReturnableLineDto = één regelkaart in het overzicht ("Te retourneren")
//   ReturnLineDto     = één retour-regel in de mutatie (welke regel + hoeveel)
//   RefundTenderDto   = één terugbetaal-betaalmiddel

/// <summary>
/// Eén regel uit de oorspronkelijke verkoop in het retour-overzicht, met de
/// oorspronkelijke, reeds geretourneerde en nog retourneerbare hoeveelheid en de
/// oorspronkelijke regelbedragen.
/// </summary>
/// <param name="OriginalCardTypeCode">Optioneel kaarttype; standaard <c>null</c>.</param>
public record ReturnableLineDto(
    int OriginalLineNo,
    string ItemNo,
    string Description,
    string UnitOfMeasure,
    decimal OriginalQuantity,
    decimal AlreadyReturnedQuantity,
    decimal ReturnableQuantity,
    decimal UnitPriceExclTax,
    decimal LineDiscountPct,
    decimal LineDiscountAmount,
    decimal TaxRate,
    decimal TenderDiscountAmount,
    decimal OriginalGrossExclTax,
    decimal OriginalLineAmountExclTax,
    decimal OriginalLineTaxAmount,
    decimal OriginalLineAmountInclTax,
    string? OriginalCardTypeCode = null);

/// <summary>
/// Een retour-regel: welke oorspronkelijke regel, hoeveel, en een optionele reden.
/// </summary>
public record ReturnLineDto(
    int OriginalLineNo,
    decimal QuantityToReturn,
    string? LineReasonCode);

/// <summary>
/// Één betaalmiddel-regel voor de terugbetaling, met optioneel kaarttype en
/// buitenlandse-valuta-gegevens.
/// </summary>
public record RefundTenderDto(
    string PaymentMethodCode,
    decimal Amount,
    string? CardTypeCode = null,
    string? PaymentCurrency = null,
    decimal ExchangeRate = 0m,
    decimal ExchangeRateAmount = 0m,
    decimal ForeignAmount = 0m);
