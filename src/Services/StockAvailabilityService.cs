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
