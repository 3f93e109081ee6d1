/*
 * Upserts fulfillment locations by the pair of store id and location code, with LocationName as
 * the only copied field. Nothing here filters rows, so a DTO with a null StoreId or LocationCode
 * is stored with an empty string for that part.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls the posStoreFulfillmentLocations response into the app-owned
/// StoreFulfillmentLocation table, keyed by (StoreId, LocationCode).
/// </summary>
public sealed class StoreFulfillmentLocationsSyncer
    : PullSyncerBase<StoreFulfillmentLocationDto, StoreFulfillmentLocation>
{
    public override string EntityName => "StoreFulfillmentLocations";
    public override string EntitySet => "posStoreFulfillmentLocations";

    protected override bool PurgesDevSeed => true;

    // No delta: the response is always the complete set, so it is reconciled
    // against the full set.
    protected override bool UseDeltaSync => false;

    protected override bool ReconcilesFullSet => true;

    protected override DbSet<StoreFulfillmentLocation> Set(BraratiaDbContext db) => db.StoreFulfillmentLocations;

    /// <summary>
    /// Concatenation turns a null part into nothing, so StoreId "S1" with a null code gives "S1|",
    /// the same key an empty code gives.
    /// </summary>
    protected override string BusinessKeyOf(StoreFulfillmentLocationDto dto) =>
        dto.StoreId + "|" + dto.LocationCode;

    /// <summary>
    /// The ?? "" fallbacks mirror ApplyKeys, so a DTO with a null part finds the row written for it
    /// earlier instead of inserting a duplicate.
    /// </summary>
    protected override Task<StoreFulfillmentLocation?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, StoreFulfillmentLocationDto dto, CancellationToken ct) =>
        db.StoreFulfillmentLocations.FirstOrDefaultAsync(
            s => s.StoreId == (dto.StoreId ?? "") && s.LocationCode == (dto.LocationCode ?? ""), ct);

    protected override bool KeysMatch(StoreFulfillmentLocation existing, StoreFulfillmentLocationDto dto) =>
        existing.StoreId == (dto.StoreId ?? "") && existing.LocationCode == (dto.LocationCode ?? "");

    protected override void ApplyKeys(StoreFulfillmentLocation e, StoreFulfillmentLocationDto dto)
    {
        e.StoreId = dto.StoreId ?? string.Empty;
        e.LocationCode = dto.LocationCode ?? string.Empty;
    }

    protected override void Apply(StoreFulfillmentLocation e, StoreFulfillmentLocationDto dto)
    {
        // A null name is stored as an empty string.
        e.LocationName = dto.LocationName ?? string.Empty;
    }
}
