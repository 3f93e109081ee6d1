/*
 * Mirrors three kinds of BC price-group reference data: which groups each store uses, which
 * discounts each group contains, and the catalogue of groups itself. Each syncer maps one DTO type
 * to one table. It null-coalesces the key fields to empty in the same way in its key string, its
 * database lookup, its in-memory match and ApplyKeys, so a newly inserted row is recognised on the
 * next pass. The first two syncers fetch the full set every cycle and prune rows that no longer
 * appear. The catalogue syncer overrides neither setting, so it runs with the base class defaults.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls <c>DataverseOdata.posPriceGroupStores</c> (Tier 1 · Reference) — which price
/// groups a store may apply. Keyed by <c>(PriceGroup, StoreId)</c>.
/// </summary>
public sealed class PriceGroupStoresSyncer : PullSyncerBase<PriceGroupStoreDto, PriceGroupStore>
{
    public override string EntityName => "PriceGroupStores";
    public override string EntitySet => "posPriceGroupStores";

    // Full set in every cycle.
    protected override bool UseDeltaSync => false;

    // Returns the COMPLETE set; absent rows are removed
    // locally so a remote store-unassignment/hard-delete becomes visible.
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<PriceGroupStore> Set(BraratiaDbContext db) => db.PriceGroupStores;

    /// <summary>
    /// String concatenation treats a null part as empty. StoreId "S01" with a null PriceGroup
    /// therefore gives "|S01", which matches the empty PriceGroup that ApplyKeys would store.
    /// </summary>
    protected override string BusinessKeyOf(PriceGroupStoreDto dto) =>
        dto.PriceGroup + "|" + dto.StoreId;

    protected override Task<PriceGroupStore?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, PriceGroupStoreDto dto, CancellationToken ct) =>
        db.PriceGroupStores.FirstOrDefaultAsync(
            p => p.PriceGroup == (dto.PriceGroup ?? "") && p.StoreId == (dto.StoreId ?? ""), ct);

    /// <summary>
    /// This is kept equivalent to the predicate in MatchByBusinessKeyAsync so that the database
    /// path and the in-memory path agree on which row a DTO belongs to.
    /// </summary>
    protected override bool KeysMatch(PriceGroupStore existing, PriceGroupStoreDto dto) =>
        existing.PriceGroup == (dto.PriceGroup ?? "") && existing.StoreId == (dto.StoreId ?? "");

    protected override void ApplyKeys(PriceGroupStore e, PriceGroupStoreDto dto)
    {
        e.PriceGroup = dto.PriceGroup ?? string.Empty;
        e.StoreId = dto.StoreId ?? string.Empty;
    }

    /// <summary>
    /// Only Name and PricingPriority are refreshed here; the key columns are set separately in
    /// ApplyKeys.
    /// </summary>
    protected override void Apply(PriceGroupStore e, PriceGroupStoreDto dto)
    {
        e.Name = dto.Name ?? string.Empty;
        e.PricingPriority = dto.PricingPriority;
    }
}

/// <summary>
/// Pulls <c>DataverseOdata.posPriceGroupDiscounts</c> (Tier 1 · Reference) — which
/// discounts a price group includes. Keyed by <c>(PriceGroup, DiscountName)</c>.
/// </summary>
public sealed class PriceGroupDiscountsSyncer : PullSyncerBase<PriceGroupDiscountDto, PriceGroupDiscount>
{
    public override string EntityName => "PriceGroupDiscounts";
    public override string EntitySet => "posPriceGroupDiscounts";

    // Full set in every cycle.
    protected override bool UseDeltaSync => false;

    // Returns the COMPLETE set; absent rows are removed
    // locally so a remote discount-unassignment/hard-delete becomes visible.
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<PriceGroupDiscount> Set(BraratiaDbContext db) => db.PriceGroupDiscounts;

    /// <summary>
    /// Example: PriceGroup "PG1" and DiscountName "SUMMER" give the key "PG1|SUMMER"; a null
    /// DiscountName gives "PG1|".
    /// </summary>
    protected override string BusinessKeyOf(PriceGroupDiscountDto dto) =>
        dto.PriceGroup + "|" + dto.DiscountName;

    protected override Task<PriceGroupDiscount?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, PriceGroupDiscountDto dto, CancellationToken ct) =>
        db.PriceGroupDiscounts.FirstOrDefaultAsync(
            p => p.PriceGroup == (dto.PriceGroup ?? "") && p.DiscountName == (dto.DiscountName ?? ""), ct);

    /// <summary>
    /// This uses the same two-part comparison as the query above, with both parts null-coalesced to
    /// empty to match what ApplyKeys writes.
    /// </summary>
    protected override bool KeysMatch(PriceGroupDiscount existing, PriceGroupDiscountDto dto) =>
        existing.PriceGroup == (dto.PriceGroup ?? "") && existing.DiscountName == (dto.DiscountName ?? "");

    protected override void ApplyKeys(PriceGroupDiscount e, PriceGroupDiscountDto dto)
    {
        e.PriceGroup = dto.PriceGroup ?? string.Empty;
        e.DiscountName = dto.DiscountName ?? string.Empty;
    }

    /// <summary>
    /// The group's Name and PricingPriority are copied onto every membership row, so each row holds
    /// its own copy of these values.
    /// </summary>
    protected override void Apply(PriceGroupDiscount e, PriceGroupDiscountDto dto)
    {
        e.Name = dto.Name ?? string.Empty;
        e.PricingPriority = dto.PricingPriority;
    }
}

/// <summary>
/// Pulls <c>DataverseOdata.posAllPriceGroups</c> (Tier 1 · Reference) — the
/// price-group catalogue. Keyed by <c>PriceGroup</c>.
/// </summary>
public sealed class AllPriceGroupsSyncer : PullSyncerBase<AllPriceGroupDto, AllPriceGroup>
{
    public override string EntityName => "AllPriceGroups";
    public override string EntitySet => "posAllPriceGroups";

    protected override DbSet<AllPriceGroup> Set(BraratiaDbContext db) => db.AllPriceGroups;

    /// <summary>
    /// The catalogue is keyed by PriceGroup alone; a null PriceGroup collapses to the empty key.
    /// </summary>
    protected override string BusinessKeyOf(AllPriceGroupDto dto) => dto.PriceGroup ?? string.Empty;

    protected override Task<AllPriceGroup?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, AllPriceGroupDto dto, CancellationToken ct) =>
        db.AllPriceGroups.FirstOrDefaultAsync(p => p.PriceGroup == (dto.PriceGroup ?? ""), ct);

    protected override bool KeysMatch(AllPriceGroup existing, AllPriceGroupDto dto) =>
        existing.PriceGroup == (dto.PriceGroup ?? "");

    protected override void ApplyKeys(AllPriceGroup e, AllPriceGroupDto dto) =>
        e.PriceGroup = dto.PriceGroup ?? string.Empty;

    /// <summary>
    /// These are the same two fields the store and discount syncers copy, read here from the
    /// catalogue DTO.
    /// </summary>
    protected override void Apply(AllPriceGroup e, AllPriceGroupDto dto)
    {
        e.Name = dto.Name ?? string.Empty;
        e.PricingPriority = dto.PricingPriority;
    }
}
