/*
 * Positional record for one item search hit with prices, quantities and blocked flags; the variant
 * and rounding fields are optional.
 */
namespace BRARATIA.App.Services;

public record ItemSearchResult(
    string No,
    string Description,
    string BaseUnitOfMeasure,
    decimal UnitPriceExclTax,
    decimal TaxRate,
    decimal Inventory,
    decimal QtyAtLocation,
    decimal ItemCardUnitPrice,
    bool Blocked,
    bool SalesBlocked,
    bool HasVariants = false,
    string? VariantCode = null,
    decimal QtyRoundingPrecision = 0m);
