using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls <c>DataverseOdata.posThresholds</c> (Tier 1 · Reference) — the discount
/// tiers attached to a company's Discounts. Keyed by <c>(Id, DiscountName)</c>.
/// </summary>
public sealed class ThresholdsSyncer : PullSyncerBase<ThresholdDto, ThresholdTier>
{
    public override string EntityName => "Thresholds";
    public override string EntitySet => "posThresholds";

    // Full set in every cycle.
    protected override bool UseDeltaSync => false;

    // The full GET returns the complete set — local rows absent from it
    // are stale and get removed (remote hard-delete becomes visible).
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<ThresholdTier> Set(BraratiaDbContext db) => db.ThresholdTiers;

    /// <summary>
    /// Id alone is not unique; the same Id can appear under different discount names. Example: Id 1
    /// under "SUMMER" gives "1|SUMMER".
    /// </summary>
    protected override string BusinessKeyOf(ThresholdDto dto) => $"{dto.Id}|{dto.DiscountName}";

    protected override Task<ThresholdTier?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, ThresholdDto dto, CancellationToken ct) =>
        db.ThresholdTiers.FirstOrDefaultAsync(
            t => t.Id == dto.Id && t.DiscountName == (dto.DiscountName ?? ""), ct);

    protected override bool KeysMatch(ThresholdTier existing, ThresholdDto dto) =>
        existing.Id == dto.Id && existing.DiscountName == (dto.DiscountName ?? "");

    protected override void ApplyKeys(ThresholdTier e, ThresholdDto dto)
    {
        e.Id = dto.Id;
        e.DiscountName = dto.DiscountName ?? string.Empty;
    }

    protected override void Apply(ThresholdTier e, ThresholdDto dto)
    {
        // Only the calculation type is decoded from a BC option; Amount and DiscountValue are
        // copied as sent.
        e.CalculationType = BcOption.Decode(dto.CalculationType);
        e.Amount = dto.Amount;
        e.DiscountValue = dto.DiscountValue;
    }
}
