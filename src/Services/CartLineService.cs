/*
 * Works out what a point-of-sale cart line needs: the item's variants, units of measure, price,
 * tax, line discount, zero-price refusal, stock checks and price changes on a unit-of-measure
 * switch. It reads local tables and delegates price, discount and currency lookups to injected
 * resolvers. Each of these is keyed to the store of the current device, which ResolveStoreIdAsync
 * looks up afresh on every call. In dev mode prices and tax come straight from the Item row, and
 * line discounts resolve to none. ResolveAddLineAsync runs its checks in a fixed order and stops
 * at the first one that fails.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class CartLineService : ICartLineService
{
    private readonly BraratiaDbContext _db;
    private readonly IPosLineResolver _resolver;
    private readonly ILineDiscountResolver _discountResolver;
    private readonly IConfigService _config;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<CartLineService> _logger;
    /// <summary>
    /// Optional stock service. When it is null, the stock-level check in ResolveAddLineAsync is
    /// skipped and PreventsNegativeAsync reports false, so the inventory gate then needs at least
    /// one unit on hand.
    /// </summary>
    private readonly IStockAvailabilityService? _stock;

    public CartLineService(BraratiaDbContext db, IPosLineResolver resolver,
        ILineDiscountResolver discountResolver, IConfigService config, ILocalSettingsService settings,
        ILogger<CartLineService> logger, IStockAvailabilityService? stock = null)
    { _db = db; _resolver = resolver; _discountResolver = discountResolver;
      _config = config; _settings = settings; _logger = logger; _stock = stock; }

    // The line discount is resolved for the device's store. Dev mode resolves to
    // ResolvedLineDiscount.None.
    public async Task<ResolvedLineDiscount> ResolveLineDiscountAsync(string itemNo,
        string? variantCode, decimal quantity, decimal unitPrice, CancellationToken ct = default)
    {
        if (_config.IsDevMode) return ResolvedLineDiscount.None;
        // A null store id is passed on unchanged; it results when no device id is set or no device
        // row matches.
        var storeId = await ResolveStoreIdAsync(ct);
        return await _discountResolver.ResolveAsync(itemNo, variantCode, quantity, unitPrice, storeId, ct);
    }

    /// <summary>
    /// Lists only the item's unblocked variants, ordered by code, each with its quantity by
    /// location.
    /// </summary>
    public async Task<IReadOnlyList<VariantListing>> GetVariantsAsync(string itemNo, CancellationToken ct = default)
        => await _db.ItemVariants.Where(v => v.ItemNo == itemNo && !v.Blocked)
            .OrderBy(v => v.Code)
            .Select(v => new VariantListing(v.Code, v.Description, v.QtyByLocation))
            .ToListAsync(ct);

    public async Task<IReadOnlyList<UomListing>> GetUnitsOfMeasureAsync(string itemNo, CancellationToken ct = default)
        => await _db.ItemUnitsOfMeasure.Where(u => u.ItemNo == itemNo).OrderBy(u => u.Code)
            .Select(u => new UomListing(u.Code, u.QtyPerUnitOfMeasure))
            .ToListAsync(ct);

    public async Task<bool> GetUomEnabledAsync(CancellationToken ct = default)
    {
        var storeId = await ResolveStoreIdAsync(ct);
        // With no resolved store in dev mode, the store with the lowest Id is used; an empty
        // Stores table gives false.
        if (storeId is null && _config.IsDevMode)
        {
            var first = await _db.Stores.OrderBy(s => s.Id).FirstOrDefaultAsync(ct);
            return first?.UnitOfMeasure ?? false;
        }
        // Outside dev mode, an unresolved store means units of measure are off.
        if (storeId is null) return false;
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == storeId, ct);
        return store?.UnitOfMeasure ?? false;
    }

    /// <summary>
    /// The checks run in this order: item, variant, inventory gate, price, zero price, stock level.
    /// Failures built by Fail carry an empty description and unit of measure, whereas the
    /// zero-price refusal carries the resolved price, tax and unit.
    /// </summary>
    public async Task<AddLineResolution> ResolveAddLineAsync(string itemNo, string? variantCode,
        decimal quantity, string? customerNo, CancellationToken ct = default)
    {
        // Assigned only inside the stock-check condition below.
        string? stockStoreId;
        var item = await _db.Items.FirstOrDefaultAsync(i => i.No == itemNo, ct);
        if (item is null) return Fail(itemNo, variantCode, "Item not found");

        ItemVariant? variant = null;
        // A null or empty code means the base item; a non-empty code must exist for this item or
        // the add fails.
        if (!string.IsNullOrEmpty(variantCode))
        {
            variant = await _db.ItemVariants.FirstOrDefaultAsync(
                v => v.ItemNo == itemNo && v.Code == variantCode, ct);
            if (variant is null)
                return Fail(itemNo, variantCode, $"Variant {variantCode} not found for item {itemNo}");
        }

        // The inventory gate runs before any price resolution, so a blocked add never reaches the
        // resolver.
        if (!await CheckInventoryAsync(item, variant, ct))
            return Fail(itemNo, variantCode, "Insufficient quantity");

        // When a variant is chosen, its description is used even if it is empty.
        string? description = variant is not null ? variant.Description : item.Description;
        decimal price;
        decimal tax;
        string? uom;
        if (_config.IsDevMode)
        {
            price = item.UnitPrice;
            tax = item.TaxRate;
            uom = item.BaseUnitOfMeasure;
        }
        else
        {
            var resolved = await _resolver.ResolveAsync(itemNo, variant?.Code,
                await ResolveStoreIdAsync(ct), customerNo, quantity, ct);
            price = resolved.UnitPriceExclTax;
            tax = resolved.VatPct;
            // Falls back to the item's base unit when the resolved price has no price-list unit.
            uom = resolved.PriceListUom ?? item.BaseUnitOfMeasure;
        }

        // A zero-priced line is refused, with the zero-price flag set, unless the store
        // allows zero-price items.
        if (price == 0 && !await StoreAllowsZeroPriceAsync(ct))
            return new AddLineResolution(false, ItemPriceMessages.NoPrice(description), itemNo,
                variant?.Code, description, uom, price, tax, true);

        // A breached stock level voids the add with the stock check's message.
        if (_stock is not null && (stockStoreId = await ResolveStoreIdAsync(ct)) is not null)
        {
            // A single request line is checked, using the resolved unit and the requested
            // quantity.
            var stock = await _stock.CheckAsync(stockStoreId,
                new[] { new StockRequestLine(itemNo, variant?.Code, uom, quantity) }, null, ct);
            if (!stock.Ok) return Fail(itemNo, variantCode, stock.Message!);
        }

        // A zero price also reaches this point when the store allows zero-price items.
        return new AddLineResolution(true, null, itemNo, variant?.Code, description, uom, price, tax, false);
    }

    /// <summary>
    /// Returns the refusal message only when the item exists, its price is exactly zero and the
    /// store disallows zero prices; otherwise it returns null. An unknown variant code falls back
    /// to the item description instead of failing.
    /// </summary>
    public async Task<string?> GetZeroPriceRefusalAsync(string itemNo, string? variantCode, CancellationToken ct = default)
    {
        var item = await _db.Items.FirstOrDefaultAsync(i => i.No == itemNo, ct);
        if (item is null) return null;

        var variant = string.IsNullOrEmpty(variantCode) ? null
            : await _db.ItemVariants.FirstOrDefaultAsync(v => v.ItemNo == itemNo && v.Code == variantCode, ct);
        var description = variant is not null ? variant.Description : item.Description;

        // Prices quantity 1 with no customer, so customer- or quantity-specific prices are not
        // considered.
        var price = await ResolvePriceAsync(itemNo, variant?.Code, 1, null, ct);
        if (price.UnitPriceExclTax != 0) return null;

        return await StoreAllowsZeroPriceAsync(ct) ? null : ItemPriceMessages.NoPrice(description);
    }

    private async Task<bool> StoreAllowsZeroPriceAsync(CancellationToken ct)
    {
        var storeId = await ResolveStoreIdAsync(ct);
        // Without a store, zero prices are refused; a missing store row also yields false.
        if (string.IsNullOrEmpty(storeId)) return false;
        return await _db.Stores.AsNoTracking()
            .Where(s => s.Id == storeId)
            .Select(s => s.AllowZeroPriceItems)
            .FirstOrDefaultAsync(ct);
    }

    public async Task<ResolvedLine> ResolvePriceAsync(string itemNo, string? variantCode,
        decimal quantity, string? customerNo, CancellationToken ct = default)
    {
        // Dev mode resolves price from the local Item row.
        if (_config.IsDevMode)
        {
            var item = await _db.Items.FirstOrDefaultAsync(i => i.No == itemNo, ct);
            // An unknown item resolves to zero price and zero tax.
            return item is null
                ? new ResolvedLine(0m, 0m, null)
                : new ResolvedLine(item.UnitPrice, item.TaxRate, null);
        }
        var storeId = await ResolveStoreIdAsync(ct);
        return await _resolver.ResolveAsync(itemNo, variantCode, storeId, customerNo, quantity, ct);
    }

    public async Task<UomSwitchResolution> ResolveUomSwitchAsync(string itemNo, string? variantCode,
        string uomCode, decimal currentUnitPrice, CancellationToken ct = default)
    {
        var uomRow = await _db.ItemUnitsOfMeasure
            .FirstOrDefaultAsync(u => u.ItemNo == itemNo && u.Code == uomCode, ct);
        // An unknown unit-of-measure code leaves the price unchanged with a quantity factor of 1.
        if (uomRow is null)
        {
            // The item's UoM row is not cached — nothing to switch.
            return new UomSwitchResolution(false, false, 1m, currentUnitPrice, currentUnitPrice);
        }

        // The first price row, in price-list and line order, whose currency matches the
        // store's transaction currency.
        var variantToken = string.IsNullOrEmpty(variantCode) ? "NA" : variantCode;
        var effectiveCurrency = await _resolver.ResolveTransactionCurrencyAsync(
            await ResolveStoreIdAsync(ct), ct);
        // Rows are ordered by price-list code and line number, then filtered in memory by the
        // currency check. A base item's rows are looked up under the variant token "NA".
        var scaled = (await _db.Prices
                .Where(x => x.AssetType == "Item" && x.AssetNo == itemNo
                         && x.VariantCode == variantToken)
                .OrderBy(x => x.PriceListCode).ThenBy(x => x.LineNo)
                .ToListAsync(ct))
            .FirstOrDefault(x => PosLineResolver.IsPriceCurrencyMatching(x.CurrencyCode, effectiveCurrency));
        // Example: a matching row for a real variant priced 12.345 yields 12.35 (midpoint away
        // from zero); the raw 12.345 is returned alongside it.
        if (scaled is not null && variantToken != "NA")
        {
            // A matching row keyed to a real variant is already UoM-priced; rounded to 2 dp.
            var rounded = Math.Round(scaled.UnitPrice, 2, MidpointRounding.AwayFromZero);
            return new UomSwitchResolution(true, true, uomRow.QtyPerUnitOfMeasure, rounded, scaled.UnitPrice);
        }
        // Reached only when the token is "NA".
        if (scaled is not null)
        {
            // A matching-currency row keyed to 'NA' only relabels the unit of measure;
            // the price is not scaled.
            _logger.LogInformation("UoM switch on {Item}: price-list row exists for 'NA' — label-only change (online quirk)", itemNo);
            return new UomSwitchResolution(true, false, 1m, currentUnitPrice, currentUnitPrice);
        }

        // No matching-currency row: recalculate from the item base price, or keep the current
        // price, rounded, when the item holds none.
        var item = await _db.Items.FirstOrDefaultAsync(i => i.No == itemNo, ct);
        // Example: an item UnitPrice of 4.5 gives 4.5, unrounded; an item UnitPrice of 0 with a
        // current price of 9.995 gives 10.00.
        var recalculated = item is not null && item.UnitPrice != 0
            ? item.UnitPrice
            : Math.Round(currentUnitPrice, 2, MidpointRounding.AwayFromZero);
        // The last value here is the current price, not a price-list row price.
        return new UomSwitchResolution(true, true, uomRow.QtyPerUnitOfMeasure, recalculated, currentUnitPrice);
    }

    private async Task<bool> CheckInventoryAsync(Item item, ItemVariant? variant, CancellationToken ct)
    {
        // Uses the administration row with the lowest Code.
        var administration = await _db.PosAdministrations.OrderBy(a => a.Code).FirstOrDefaultAsync(ct);
        if (administration is null)
        {
            // Without a synced administration row every add is blocked.
            _logger.LogWarning("Add blocked: no DLCAdministration row synced — online CheckInventory exits false");
            return false;
        }
        if (!administration.StockoutWarningAtPos)
            return true; // stockout warning off → the add is allowed
        // An item whose store prevents negative inventory passes here; otherwise at least
        // one unit must be on hand.
        if (await PreventsNegativeAsync(item.No, ct)) return true;
        // Reads the variant's quantity when a variant is chosen, otherwise the item's. Example:
        // 0.5 on hand blocks the add.
        return (variant?.QtyByLocation ?? item.ZaldarexQtyByLocation) >= 1;
    }

    private async Task<bool> PreventsNegativeAsync(string itemNo, CancellationToken ct)
    {
        // Without a stock service or a resolved store, negative inventory counts as not prevented.
        if (_stock is null || await ResolveStoreIdAsync(ct) is not { } storeId) return false;
        return await _stock.PreventsNegativeAsync(storeId, itemNo, ct);
    }

    private async Task<string?> ResolveStoreIdAsync(CancellationToken ct)
    {
        // The device id comes from local settings; a missing or empty value gives no store.
        var deviceId = await _settings.GetAsync("pos.deviceId");
        if (string.IsNullOrEmpty(deviceId)) return null;
        var posDevice = await _db.PosDevices.FirstOrDefaultAsync(d => d.DeviceId == deviceId, ct);
        return posDevice?.StoreId;
    }

    /// <summary>
    /// Builds a failure result with zero price and tax and an empty description and unit of
    /// measure.
    /// </summary>
    private static AddLineResolution Fail(string itemNo, string? variantCode, string error)
        => new(false, error, itemNo, variantCode, string.Empty, string.Empty, 0m, 0m);
}
