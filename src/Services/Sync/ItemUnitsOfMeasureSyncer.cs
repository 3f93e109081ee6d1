/*
 * Maps pulled item unit-of-measure rows onto local ItemUnitsOfMeasure records keyed by item number
 * plus unit code, treating null keys as empty strings when matching and storing.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

public sealed class ItemUnitsOfMeasureSyncer : PullSyncerBase<ItemUnitOfMeasureDto, ItemUnitOfMeasure>, IRequiredForSelling
{
    public override string EntityName => "ItemUnitsOfMeasure";
    public override string EntitySet => "posItemUnitsOfMeasure";

    // QtyPerUnitOfMeasure is what the multiplication-rule barcodes convert scanned weight digits on;
    // without this syncer they degrade to display-only.
    protected override bool PurgesDevSeed => true;

    protected override DbSet<ItemUnitOfMeasure> Set(BraratiaDbContext db) => db.ItemUnitsOfMeasure;

    /// <summary>
    /// For example, item 1000 with code KG gives "1000|KG"; a null part joins as empty, so a null
    /// ItemNo gives "|KG".
    /// </summary>
    protected override string BusinessKeyOf(ItemUnitOfMeasureDto dto) => dto.ItemNo + "|" + dto.Code;

    protected override Task<ItemUnitOfMeasure?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, ItemUnitOfMeasureDto dto, CancellationToken ct)
        => db.ItemUnitsOfMeasure.FirstOrDefaultAsync(u => u.ItemNo == (dto.ItemNo ?? "") && u.Code == (dto.Code ?? ""), ct);

    /// <summary>
    /// Uses the same null-to-empty rule as the query match and ApplyKeys, so a row stored from null
    /// keys still matches that DTO later.
    /// </summary>
    protected override bool KeysMatch(ItemUnitOfMeasure existing, ItemUnitOfMeasureDto dto)
        => existing.ItemNo == (dto.ItemNo ?? "") && existing.Code == (dto.Code ?? "");

    protected override void ApplyKeys(ItemUnitOfMeasure e, ItemUnitOfMeasureDto dto)
    {
        e.ItemNo = dto.ItemNo ?? string.Empty;
        e.Code = dto.Code ?? string.Empty;
    }

    /// <summary>
    /// Only the quantity fields are copied here; the key columns are written solely by ApplyKeys.
    /// </summary>
    protected override void Apply(ItemUnitOfMeasure e, ItemUnitOfMeasureDto dto)
    {
        e.QtyPerUnitOfMeasure = dto.QtyPerUnitOfMeasure;
        e.QtyRoundingPrecision = dto.QtyRoundingPrecision;
    }
}
