using Microsoft.EntityFrameworkCore;
using BRARATIA.App.Services;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// Searches items cached from Business Central for POS display and quick sale.
/// </summary>
public class ItemSearchService : IItemSearchService
{
    private readonly BraratiaDbContext _db;
    private readonly IPosLineResolver _resolver;
    private readonly IConfigService _config;
    private readonly ILocalSettingsService _settings;

    public ItemSearchService(BraratiaDbContext db, IPosLineResolver resolver, IConfigService config, ILocalSettingsService settings)
    {
        _db = db;
        _resolver = resolver;
        _config = config;
        _settings = settings;
    }

    /// <summary>
    /// Freetext search over No, Description and Description2.
    ///   - query is trimmed; empty returns empty list
    ///   - barcode matches rank ahead of description matches
    ///   - exact No matches rank first, description prefix matches second
    ///   - blocked items excluded; sales-blocked items included (flagged in result)
    ///   - returns at most `limit` results, sorted by rank then description
    /// </summary>
    public async Task<IReadOnlyList<ItemSearchResult>> SearchAsync(string query, int limit = 20, string? customerNo = null, string? storeId = null)
    {
        // Trimming makes both the barcode lookup and the text match ignore stray spaces, for
        // example from a scanner; a null query throws here instead of returning empty.
        var trimmed = query.Trim();
        if (string.IsNullOrEmpty(trimmed)) return [];

        var barcodeItemNos = await _db.ItemBarcodes
            .Where(ib => ib.Barcode == trimmed)
            .Select(ib => ib.ItemNo)
            .Distinct()
            .ToListAsync();

        var barcodeItems = barcodeItemNos.Count == 0
            ? []
            : await _db.Items
                .Where(i => !i.Blocked && barcodeItemNos.Contains(i.No))
                .OrderBy(i => i.No)
                .ToListAsync();

        // The trimmed text is put into the LIKE pattern unescaped, so a percent or underscore
        // typed by the user acts as a wildcard.
        var pattern = $"%{trimmed}%";
        // Twice the limit is fetched because rows already found by barcode are dropped later and
        // must not leave the list short.
        var descriptionItems = await LikeQuery(_db.Items, pattern, limit * 2).ToListAsync();

        // Three-tier rank: exact No = 0, description prefix = 1, substring = 2.
        // Ascending tier; tie-break by Description.
        var ordered = descriptionItems
            .OrderBy(item =>
            {
                if (item.No.Equals(trimmed, StringComparison.OrdinalIgnoreCase)) return 0;
                if (item.Description.StartsWith(trimmed, StringComparison.OrdinalIgnoreCase)) return 1;
                return 2;
            })
            .ThenBy(item => item.Description);

        // Barcode matches sit before description matches; items found by both appear once.
        var barcodeNos = barcodeItems.Select(i => i.No).ToHashSet();
        // Take applies after the merge, so barcode hits can push every text match out; ranking
        // only reorders the text rows the database already returned.
        var ranked = barcodeItems
            .Concat(ordered.Where(i => !barcodeNos.Contains(i.No)))
            .Take(limit)
            .ToList();

        // An explicit store wins; otherwise the store comes from this device's registration and
        // may be null when the device is unknown.
        var resolvedStoreId = !string.IsNullOrWhiteSpace(storeId)
            ? storeId
            : await ResolveStoreIdAsync();

        return await BuildResultsAsync(ranked, customerNo, resolvedStoreId);
    }

    /// <summary>
    /// LIKE filter over No, Description and Description2, excluding blocked items,
    /// ordered by Description and limited to <paramref name="take"/> rows.
    /// </summary>
    internal static IQueryable<Item> LikeQuery(IQueryable<Item> items, string pattern, int take) =>
        items.Where(i =>
                !i.Blocked && (
                    EF.Functions.Like(i.No, pattern) ||
                    EF.Functions.Like(i.Description, pattern) ||
                    (i.Description2 != null && EF.Functions.Like(i.Description2, pattern))))
             .OrderBy(i => i.Description + "")
             .Take(take);

    /// <summary>
    /// Returns the full ItemSearchResult for the exact barcode string. Tolerates several rows
    /// per barcode by taking the first match.
    /// </summary>
    public async Task<ItemSearchResult?> GetByBarcodeAsync(string barcode, string? customerNo = null, string? storeId = null)
    {
        // The ordering makes the pick deterministic when one barcode maps to several item, variant
        // or unit rows.
        var row = await _db.ItemBarcodes
            .Include(ib => ib.ItemNavigation)
            .Where(ib => ib.Barcode == barcode)
            .OrderBy(ib => ib.ItemNo)
            .ThenBy(ib => ib.VariantCode)
            .ThenBy(ib => ib.UnitOfMeasure)
            .FirstOrDefaultAsync();

        // A barcode whose item row is missing from the cache counts as not found, the same as an
        // unknown barcode.
        if (row?.ItemNavigation == null) return null;

        var resolvedStoreId = !string.IsNullOrWhiteSpace(storeId)
            ? storeId
            : await ResolveStoreIdAsync();
        var result = await BuildResultAsync(row.ItemNavigation, customerNo, resolvedStoreId);
        // Only a barcode tied to a variant sets VariantCode; otherwise the result keeps whatever
        // value ToResult gave it.
        return string.IsNullOrEmpty(row.VariantCode) ? result : result with { VariantCode = row.VariantCode };
    }

    public async Task<ItemSearchResult?> GetByItemNoAsync(string itemNo, string? customerNo = null, string? storeId = null)
    {
        // Unlike search, this lookup does not filter blocked items, so the caller sees the Blocked
        // flag instead.
        var item = await _db.Items.FirstOrDefaultAsync(i => i.No == itemNo);
        if (item == null) return null;
        var key = !string.IsNullOrWhiteSpace(storeId)
            ? storeId
            : await ResolveStoreIdAsync();
        return await BuildResultAsync(item, customerNo, key);
    }

    private async Task<IReadOnlyList<ItemSearchResult>> BuildResultsAsync(
        IReadOnlyList<Item> items, string? customerNo, string? storeId)
    {
        var results = new List<ItemSearchResult>(items.Count);
        foreach (var item in items)
            results.Add(await BuildResultAsync(item, customerNo, storeId));
        return results;
    }

    private async Task<ItemSearchResult> BuildResultAsync(Item item, string? customerNo, string? storeId)
    {
        var hasVariants = await _db.ItemVariants
            .AnyAsync(v => v.ItemNo == item.No && !v.Blocked);

        // QtyRoundingPrecision lives on the base-UOM ItemUnitOfMeasure row.
        var precision = await _db.ItemUnitsOfMeasure
            .Where(u => u.ItemNo == item.No && u.Code == item.BaseUnitOfMeasure)
            .Select(u => u.QtyRoundingPrecision)
            .FirstOrDefaultAsync();
        // When no base-unit row exists, precision is the default decimal and Effective chooses the
        // fallback from the unit code.
        var effectivePrecision = QuantityPrecision.Effective(precision, item.BaseUnitOfMeasure);

        // In dev mode the resolver is skipped, so the cached unit price and tax rate are shown
        // unchanged.
        if (_config.IsDevMode)
        {
            // Stand-alone mode: no BC, the cached price is the price.
            return ToResult(item, item.UnitPrice, item.TaxRate, hasVariants) with
            {
                QtyRoundingPrecision = effectivePrecision,
            };
        }

        try
        {
            // Price is resolved for a quantity of one, so quantity breaks do not apply at lookup
            // time.
            var resolved = await _resolver.ResolveAsync(item.No, "NA", storeId, customerNo, 1m);
            return ToResult(item, resolved.UnitPriceExclTax, resolved.VatPct, hasVariants) with
            {
                QtyRoundingPrecision = effectivePrecision,
            };
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            // The exception is rethrown, so one item whose price cannot be resolved makes a whole
            // search fail.
            throw;
        }
    }

    private async Task<string?> ResolveStoreIdAsync()
    {
        var deviceId = await _settings.GetAsync("pos.deviceId");
        // No device id means no store, and pricing runs without a store.
        if (string.IsNullOrEmpty(deviceId)) return null;
        var device = await _db.PosDevices.FirstOrDefaultAsync(d => d.DeviceId == deviceId);
        return device?.StoreId;
    }

    private static ItemSearchResult ToResult(Item item, decimal unitPriceExclTax, decimal taxRate, bool hasVariants) =>
        new(
            item.No,
            item.Description,
            item.BaseUnitOfMeasure,
            unitPriceExclTax,
            taxRate,
            item.Inventory,
            item.ZaldarexQtyByLocation,
            item.UnitPrice,
            item.Blocked,
            item.SalesBlocked,
            hasVariants);
}
