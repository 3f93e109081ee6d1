using System.Globalization;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// One line of a V2 transfer, as the stock check needs it:
/// <c>(ItemNo, VariantCode, UnitOfMeasure, Quantity)</c> — no prices, no adjustment.
/// </summary>
public sealed record TransferStockLine(string ItemNo, string VariantCode, string UnitOfMeasure, decimal Quantity);

/// <summary>
/// A transfer's Transfer Shipment line on BC, keyed by BC's own
/// <c>(DocumentNo, LineNo)</c>.
/// </summary>
public sealed record TransferShipmentLine(int LineNo, string ItemNo, string VariantCode, string UnitOfMeasure, decimal Quantity);

/// <summary>
/// V2 transfer ↔ stock-check bridge: resolves the FROM location's store Id and asks the
/// solver whether that store holds every line.
/// </summary>
public static class TransferStockCheck
{
    /// <summary>
    /// Returns <see cref="StockCheckResult.Pass"/> when the stock check is disabled
    /// (<paramref name="stock"/> null), no FROM location is given, or the location doesn't
    /// resolve to a store.
    /// </summary>
    public static async Task<StockCheckResult> CheckAsync(BraratiaDbContext db,
        IStockAvailabilityService? stock, string? fromLocation, IEnumerable<TransferStockLine> lines,
        string? documentNo = null,
        CancellationToken ct = default)
    {
        // A missing service, blank location or unknown store all mean the transfer is not blocked
        // on stock.
        if (stock is null || string.IsNullOrWhiteSpace(fromLocation)) return StockCheckResult.Pass;
        // FirstOrDefaultAsync yields null when no store has this location code, which the next
        // check treats as a pass.
        var storeId = await db.Stores.AsNoTracking()
            .Where(s => s.LocationCode == fromLocation)
            .Select(s => s.Id)
            .FirstOrDefaultAsync(ct);
        if (string.IsNullOrEmpty(storeId)) return StockCheckResult.Pass;
        // An empty variant becomes null so the solver sees "no variant" rather than an empty code;
        // every line is pinned to the FROM location and tagged with the document number, and no
        // line Id is set, so shortages carry no Ids to match back to.
        return await stock.CheckAsync(storeId,
            lines.Select(l => new StockRequestLine(l.ItemNo,
                string.IsNullOrEmpty(l.VariantCode) ? null : l.VariantCode, l.UnitOfMeasure, l.Quantity,
                null, fromLocation,
                null, documentNo)), null, ct);
    }
}

/// <summary>
/// The till's own stock check, read from the stock Business Central shipped for the store's locations
/// (<c>ItemStocks</c>), the quantities other documents hold there (<c>ItemStockReservations</c>) and the
/// transfer shipments this till made since that snapshot (<c>PendingTransferShipments</c>). Business Central
/// ships stock rows only for the items it holds to its negative-inventory rule, so an item without a row
/// at the location is not judged. No network.
/// </summary>
public sealed class StockAvailabilityService : IStockAvailabilityService
{
    private readonly BraratiaDbContext _db;
    private readonly IConnectivityService _connectivity;

    public StockAvailabilityService(BraratiaDbContext db, IConnectivityService connectivity)
    {
        _db = db;
        _connectivity = connectivity;
    }

    public async Task<StockCheckResult> CheckAsync(string storeId, IEnumerable<StockRequestLine> lines,
        string? excludeTransactionNo = null, CancellationToken ct = default)
    {
        var storeLocation = await StoreLocationAsync(storeId, ct);
        var requested = new List<(string Location, string Item, string Variant, decimal Qty, StockRequestLine Line)>();
        foreach (var line in lines.Where(l => !string.IsNullOrWhiteSpace(l.ItemNo) && l.Quantity > 0))
        {
            var location = string.IsNullOrWhiteSpace(line.LocationCode) ? storeLocation : line.LocationCode;
            if (string.IsNullOrWhiteSpace(location)) continue;
            var perUom = line.QtyPerUom ?? await QtyPerUomAsync(line.ItemNo, line.UnitOfMeasure, ct);
            requested.Add((location, line.ItemNo, line.VariantCode ?? string.Empty, line.Quantity * perUom, line));
        }
        if (requested.Count == 0) return StockCheckResult.Pass;

        var shortages = new List<StockShortage>();
        string? offlineSuffix = null;
        foreach (var group in requested.GroupBy(r => (r.Location, r.Item, r.Variant)))
        {
            var (location, item, variant) = group.Key;
            var stock = await _db.ItemStocks.AsNoTracking()
                .FirstOrDefaultAsync(s => s.LocationCode == location && s.ItemNo == item && s.VariantCode == variant, ct);
            if (stock is null) continue;

            // A document's own reservation is stock held for it, so it does not count against its lines.
            var ownDocuments = group.Select(g => g.Line.ReservedFor).Where(d => !string.IsNullOrEmpty(d))
                .Append(excludeTransactionNo).Where(d => d is not null).ToList();
            var reserved = (await _db.ItemStockReservations.AsNoTracking()
                .Where(r => r.LocationCode == location && r.ItemNo == item && r.VariantCode == variant)
                .ToListAsync(ct))
                .Where(r => !ownDocuments.Contains(r.DocumentNo)).Sum(r => r.Quantity);
            var shippedRows = await _db.PendingTransferShipments.AsNoTracking()
                .Where(p => p.LocationCode == location && p.ItemNo == item && p.VariantCode == variant
                            && p.ShippedAtUtc >= stock.SnapshotUtc && p.DocumentNo != excludeTransactionNo)
                .ToListAsync(ct);
            decimal shipped = 0;
            foreach (var row in shippedRows)
                shipped += row.Quantity * await QtyPerUomAsync(item, row.UnitOfMeasureCode, ct);

            var available = stock.Available - reserved - shipped;
            var wanted = group.Sum(g => g.Qty);
            if (wanted <= available) continue;

            offlineSuffix ??= await OfflineSuffixAsync(ct);
            var message = string.Format(CultureInfo.CurrentCulture, StockAvailabilityReasons.Insufficient,
                item,
                variant.Length == 0 ? string.Empty : string.Format(StockAvailabilityReasons.VariantSuffix, variant),
                location,
                available.ToString(StockAvailabilityReasons.QuantityFormat, CultureInfo.CurrentCulture),
                wanted.ToString(StockAvailabilityReasons.QuantityFormat, CultureInfo.CurrentCulture)) + offlineSuffix;
            shortages.Add(new StockShortage(item, variant, location, available, wanted, message,
                group.Select(g => g.Line.LineId).OfType<string>().ToList()));
        }
        return shortages.Count == 0 ? StockCheckResult.Pass : new StockCheckResult(shortages);
    }

    public async Task<bool> PreventsNegativeAsync(string storeId, string itemNo, CancellationToken ct = default)
    {
        var location = await StoreLocationAsync(storeId, ct);
        return !string.IsNullOrWhiteSpace(location)
            && await _db.ItemStocks.AsNoTracking().AnyAsync(s => s.LocationCode == location && s.ItemNo == itemNo, ct);
    }

    private async Task<string> StoreLocationAsync(string storeId, CancellationToken ct) =>
        await _db.Stores.AsNoTracking().Where(s => s.Id == storeId).Select(s => s.LocationCode)
            .FirstOrDefaultAsync(ct) ?? string.Empty;

    /// <summary>Base units per unit of measure; 1 when the unit is blank or not on the till.</summary>
    private async Task<decimal> QtyPerUomAsync(string itemNo, string? uom, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(uom)) return 1m;
        var qty = await _db.ItemUnitsOfMeasure.AsNoTracking()
            .Where(u => u.ItemNo == itemNo && u.Code == uom)
            .Select(u => (decimal?)u.QtyPerUnitOfMeasure)
            .FirstOrDefaultAsync(ct);
        return qty is > 0 ? qty.Value : 1m;
    }

    /// <summary>Offline, the message says how old the stock figures are; online it adds nothing.</summary>
    private async Task<string> OfflineSuffixAsync(CancellationToken ct)
    {
        if (_connectivity.IsOnline) return string.Empty;
        var lastUpdate = await _db.SyncStates.AsNoTracking()
            .Where(s => s.EntityName == StockAvailabilityReasons.SnapshotEntityName)
            .Select(s => s.LastSuccessUtc)
            .FirstOrDefaultAsync(ct);
        return lastUpdate is { } t
            ? string.Format(StockAvailabilityReasons.OfflineSuffix,
                t.ToLocalTime().ToString(StockAvailabilityReasons.TimeFormat, CultureInfo.CurrentCulture))
            : string.Empty;
    }
}
