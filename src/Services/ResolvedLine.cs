/*
 * Holds a line's price excluding tax, VAT percent and optional price-list unit.
 */
namespace BRARATIA.App.Services;

public sealed record ResolvedLine(
    decimal UnitPriceExclTax,
    decimal VatPct,
    string? PriceListUom = null);
