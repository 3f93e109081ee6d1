using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posPrices into local Prices - the resolution table read at the sales line.
/// </summary>
public sealed class PricesSyncer : PullSyncerBase<PriceDto, Price>
{
    public override string EntityName => "Prices";
    public override string EntitySet => "posPrices";

    // Price-list lines are pulled as a full set on every run rather than as a delta.
    protected override bool UseDeltaSync => false;

    // Each run sees the full set, so a row removed in BC since the last read is reconciled away instead
    // of still resolving in sales from a stale local copy.
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<Price> Set(BraratiaDbContext db) => db.Prices;

    protected override string BusinessKeyOf(PriceDto dto)
        => $"{dto.PriceListCode}|{dto.LineNo}";

    /// <summary>
    /// A null list code compares as the empty string, matching KeysMatch and ApplyKeys. LineNo is
    /// compared as-is.
    /// </summary>
    protected override Task<Price?> MatchByBusinessKeyAsync(BraratiaDbContext db, PriceDto dto, CancellationToken ct)
        => db.Prices.FirstOrDefaultAsync(p =>
            p.PriceListCode == (dto.PriceListCode ?? "") && p.LineNo == dto.LineNo, ct);

    protected override bool KeysMatch(Price existing, PriceDto dto)
        => existing.PriceListCode == (dto.PriceListCode ?? "") && existing.LineNo == dto.LineNo;

    protected override void ApplyKeys(Price e, PriceDto dto)
    {
        e.PriceListCode = dto.PriceListCode ?? string.Empty;
        e.LineNo = dto.LineNo;
    }

    protected override void Apply(Price e, PriceDto dto)
    {
        // Required text columns turn null into the empty string. SourceNo, UnitOfMeasureCode,
        // VariantCode and CurrencyCode keep null when absent.
        e.PriceType = dto.PriceType ?? string.Empty;
        e.SourceType = dto.SourceType ?? string.Empty;
        e.SourceNo = dto.SourceNo;
        e.AssetType = dto.AssetType ?? string.Empty;
        e.AssetNo = dto.AssetNo ?? string.Empty;
        e.UnitOfMeasureCode = dto.UnitOfMeasureCode;
        e.VariantCode = dto.VariantCode;
        e.CurrencyCode = dto.CurrencyCode;
        e.MinimumQuantity = dto.MinimumQuantity;
        e.UnitPrice = dto.UnitPrice;
        e.PriceIncludesVat = dto.PriceIncludesVat;
        // Every delivered line is stored regardless of status or date range. Validity is judged
        // where prices are resolved, not here.
        e.Status = dto.Status;
        e.StartingDate = dto.StartingDate;
        e.EndingDate = dto.EndingDate;
    }
}
