using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls <c>DataverseOdata.posDiscountLinesparts</c> (Tier 1 · Reference) — the discount
/// line definitions BC publishes. Keyed by
/// <c>(Discount2Type, DiscountName, itemno, code)</c>.
/// </summary>
public sealed class DiscountLinespartsSyncer : PullSyncerBase<DiscountLinespartDto, DiscountLinespart>
{
    public override string EntityName => "DiscountLinesparts";
    public override string EntitySet => "posDiscountLinesparts";

    // Full set in every cycle.
    protected override bool UseDeltaSync => false;

    // The full GET returns the COMPLETE set; local rows absent from it
    // are removed (remote hard-delete becomes visible).
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<DiscountLinespart> Set(BraratiaDbContext db) => db.DiscountLinesparts;

    /// <summary>
    /// Four-part key; example type "A", name "D1", item "100", code null gives "A|D1|100|", the
    /// same key as an empty code.
    /// </summary>
    protected override string BusinessKeyOf(DiscountLinespartDto dto) =>
        $"{BcOption.Decode(dto.Discount2Type)}|{dto.DiscountName}|{dto.Itemno}|{dto.Code}";

    protected override Task<DiscountLinespart?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, DiscountLinespartDto dto, CancellationToken ct)
    {
        // Decoded the same way as in ApplyKeys so the stored Discount2Type equals what the query
        // compares against.
        var type = BcOption.Decode(dto.Discount2Type);
        return db.DiscountLinesparts.FirstOrDefaultAsync(
            l => l.Discount2Type == type && l.DiscountName == (dto.DiscountName ?? "")
                 && l.Itemno == (dto.Itemno ?? "") && l.Code == (dto.Code ?? ""), ct);
    }

    protected override bool KeysMatch(DiscountLinespart existing, DiscountLinespartDto dto)
    {
        var t = BcOption.Decode(dto.Discount2Type);
        return existing.Discount2Type == t
               && existing.DiscountName == (dto.DiscountName ?? "")
               && existing.Itemno == (dto.Itemno ?? "")
               && existing.Code == (dto.Code ?? "");
    }

    protected override void ApplyKeys(DiscountLinespart e, DiscountLinespartDto dto)
    {
        e.Discount2Type = BcOption.Decode(dto.Discount2Type);
        e.DiscountName = dto.DiscountName ?? string.Empty;
        e.Itemno = dto.Itemno ?? string.Empty;
        e.Code = dto.Code ?? string.Empty;
    }

    /// <summary>
    /// Only name, description and line type change on an existing row; the four key fields are
    /// written once at creation.
    /// </summary>
    protected override void Apply(DiscountLinespart e, DiscountLinespartDto dto)
    {
        e.ItemName = dto.ItemName ?? string.Empty;
        e.Description = dto.Description ?? string.Empty;
        // The line-type discriminator as BC reports it.
        e.LineType = BcOption.Decode(dto.LineType);
    }
}
