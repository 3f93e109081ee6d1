using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posItems into local Items - scoped to the current register's own store:
/// <c>$filter=locationFilter eq '&lt;locationCode&gt;'</c> on the delta request. <c>ZaldarexExcludeAllStores</c>
/// is not mapped here. The denormalized BaseUnitOfMeasure / VatProdPostingGroup / ItemCategoryCode columns
/// project through from posItems, with no lookup join in this direction.
/// </summary>
public sealed class ItemsSyncer : LocationScopedPullSyncerBase<ItemDto, Item>, IRequiredForSelling
{
    public override string EntityName => "Items";
    public override string EntitySet => "posItems";

    protected override bool PurgesDevSeed => true;

    protected override DbSet<Item> Set(BraratiaDbContext db) => db.Items;

    protected override string BusinessKeyOf(ItemDto dto) => dto.No ?? string.Empty;

    protected override Task<Item?> MatchByBusinessKeyAsync(BraratiaDbContext db, ItemDto dto, CancellationToken ct)
        => db.Items.FirstOrDefaultAsync(i => i.No == (dto.No ?? ""), ct);

    protected override bool KeysMatch(Item existing, ItemDto dto)
        => existing.No == (dto.No ?? "");

    protected override void ApplyKeys(Item e, ItemDto dto) => e.No = dto.No ?? string.Empty;

    protected override void Apply(Item e, ItemDto dto)
    {
        e.Description = dto.Description ?? string.Empty;
        e.Description2 = dto.Description2;
        e.BaseUnitOfMeasure = dto.BaseUnitOfMeasure ?? string.Empty;
        // The VAT product posting group lands in TaxGroupCode. VatSetups joins on that column, so
        // it must hold the group code itself.
        e.TaxGroupCode = dto.VatProdPostingGroup ?? string.Empty;
        e.ItemCategoryCode = dto.ItemCategoryCode;
        e.Blocked = dto.Blocked;
        e.SalesBlocked = dto.SalesBlocked;
        // Inventory is copied on every pull, filtered or not. Only the per-location quantity below
        // depends on the filter.
        e.Inventory = dto.Inventory;
        // Off a scoped pull QtyAtLocation is this store's own stock, so it overwrites the denormalized
        // quantity; zaldarexQtyByLocation stays the fallback when QtyAtLocation is not answered.
        if (PulledWithExtraFilter) e.ZaldarexQtyByLocation = dto.QtyAtLocation ?? dto.ZaldarexQtyByLocation;
        // Not carried by posItems; reset on every pull so a stale value does not linger. The VAT
        // percentage is resolved at the sales line.
        e.TaxRate = 0m;
        // The item card price is copied as-is. Price-list resolution lives in the Prices table.
        e.UnitPrice = dto.UnitPrice;
        e.PriceIncludesVat = dto.PriceIncludesVat;
    }

    /// <summary>
    /// Runs after the item pull itself has finished. The items stay applied even when the snapshot
    /// step fails.
    /// </summary>
    protected override async Task OnSyncCompletedAsync(SyncContext ctx, BraratiaDbContext db, ILogger logger, CancellationToken ct)
    {
        // Stock snapshot refresh for this store's location, skipped when the device has no store yet.
        // A failure only logs: the previous snapshot stays in use.
        try
        {
            // The snapshot takes the raw location code, not the OData filter string built from it.
            var locationCode = await PosLocationFilter.LocationCodeForBoundDeviceAsync(ctx, db, ct);
            // No bound device or store means no snapshot refresh. The previous snapshot is left
            // untouched.
            if (string.IsNullOrWhiteSpace(locationCode)) return;
            var api = ctx.Services.GetRequiredService<IBcApiClient>();
            // A null company id is passed on as the empty string. After the whitespace check
            // above, locationCode is non-null.
            var count = await ItemStockSnapshot.RefreshAsync(db, api, ctx.CompanyId ?? string.Empty,
                locationCode!, ct);
            logger.LogInformation("Stock snapshot for location {Location} refreshed with {Count} row(s).",
                locationCode, count);
        }
        catch (Exception ex)
        {
            // This catches every exception type, including cancellation, so a cancelled refresh is
            // logged here rather than propagated.
            logger.LogWarning(ex, "Stock snapshot refresh failed; the last snapshot stays in use.");
        }
    }
}
