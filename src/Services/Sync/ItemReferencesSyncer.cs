using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posItemReferences into local ItemBarcodes - barcode-type references only. BC's Item Reference
/// table also stores cross-references and vendor/customer item numbers, which aren't barcodes and
/// shouldn't resolve at the barcode scanner.
/// </summary>
public sealed class ItemReferencesSyncer : PullSyncerBase<ItemReferenceDto, ItemBarcode>
{
    public override string EntityName => "ItemReferences";
    public override string EntitySet => "posItemReferences";

    protected override bool PurgesDevSeed => true;

    protected override DbSet<ItemBarcode> Set(BraratiaDbContext db) => db.ItemBarcodes;

    /// <summary>
    /// The reference type is decoded before a case-insensitive compare. Blank reference numbers are
    /// dropped, so no empty barcode row is ever created.
    /// </summary>
    protected override bool Accept(ItemReferenceDto dto)
        => string.Equals(BcOption.Decode(dto.ReferenceType), "Bar Code", StringComparison.OrdinalIgnoreCase)
            && !string.IsNullOrWhiteSpace(dto.ReferenceNo);

    /// <summary>
    /// The key is item plus barcode, so one barcode on two items gives two rows. For example, item
    /// "1000" with reference "5901234" gives "1000|5901234".
    /// </summary>
    protected override string BusinessKeyOf(ItemReferenceDto dto) => dto.ItemNo + "|" + dto.ReferenceNo;

    protected override Task<ItemBarcode?> MatchByBusinessKeyAsync(BraratiaDbContext db, ItemReferenceDto dto, CancellationToken ct)
        => db.ItemBarcodes.FirstOrDefaultAsync(b => b.ItemNo == (dto.ItemNo ?? "") && b.Barcode == (dto.ReferenceNo ?? ""), ct);

    protected override void Apply(ItemBarcode e, ItemReferenceDto dto)
    {
        e.ItemNo = dto.ItemNo ?? string.Empty;
        e.Barcode = dto.ReferenceNo ?? string.Empty;
        // A blank variant is stored as null, not as an empty code.
        e.VariantCode = string.IsNullOrWhiteSpace(dto.VariantCode) ? null : dto.VariantCode;
        e.UnitOfMeasure = dto.UnitOfMeasure ?? string.Empty;
    }
}
