using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posItemVariants into local ItemVariants - scoped to the current register's own store with the
/// same locationFilter mechanism as ItemsSyncer (<c>ZaldarexExcludeAllStores</c> is not mapped here).
/// </summary>
public sealed class ItemVariantsSyncer : LocationScopedPullSyncerBase<ItemVariantDto, ItemVariant>
{
    public override string EntityName => "ItemVariants";
    public override string EntitySet => "posItemVariants";

    protected override bool PurgesDevSeed => true;

    // Variants are few and rarely edited; the unconditional full-set pull picks up blocked flips AND
    // variant removals in BC. Under a live locationFilter the full set is exactly the store's current
    // variant set.
    protected override bool UseDeltaSync => false;

    // Rows no longer in the full set are reconciled, so a removed variant drops out locally.
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<ItemVariant> Set(BraratiaDbContext db) => db.ItemVariants;

    /// <summary>
    /// A variant code is unique only within its item, hence the item-plus-code key, for example
    /// "1000|RED".
    /// </summary>
    protected override string BusinessKeyOf(ItemVariantDto dto) => dto.ItemNo + "|" + dto.Code;

    /// <summary>
    /// Null item or code is compared as the empty string, the same normalization KeysMatch and
    /// ApplyKeys use.
    /// </summary>
    protected override Task<ItemVariant?> MatchByBusinessKeyAsync(BraratiaDbContext db, ItemVariantDto dto, CancellationToken ct)
        => db.ItemVariants.FirstOrDefaultAsync(v => v.ItemNo == (dto.ItemNo ?? "") && v.Code == (dto.Code ?? ""), ct);

    protected override bool KeysMatch(ItemVariant existing, ItemVariantDto dto)
        => existing.ItemNo == (dto.ItemNo ?? "") && existing.Code == (dto.Code ?? "");

    protected override void ApplyKeys(ItemVariant e, ItemVariantDto dto)
    {
        e.ItemNo = dto.ItemNo ?? string.Empty;
        e.Code = dto.Code ?? string.Empty;
    }

    protected override void Apply(ItemVariant e, ItemVariantDto dto)
    {
        e.Description = dto.Description ?? string.Empty;
        // A blank second description is stored as null.
        e.Description2 = string.IsNullOrWhiteSpace(dto.Description2) ? null : dto.Description2;
        // Both block flags are copied as delivered. With the full-set pull, a flag cleared in BC
        // arrives on the next run.
        e.Blocked = dto.Blocked;
        e.SalesBlocked = dto.SalesBlocked;
        // Same rule as ItemsSyncer.Apply: off a scoped pull QtyAtLocation overwrites; zaldarexQtyByLocation
        // is the fallback.
        if (PulledWithExtraFilter) e.QtyByLocation = dto.QtyAtLocation ?? dto.ZaldarexQtyByLocation;
    }
}
