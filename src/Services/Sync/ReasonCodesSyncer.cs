using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls the reason codes keyed by store and code; the store is the row's effective store id
/// (blank means every store).
/// </summary>
public sealed class ReasonCodesSyncer : PullSyncerBase<ReasonCodeDto, Reason>
{
    public override string EntityName => "ReasonCodes";
    public override string EntitySet => "posReasonCodes";

    protected override DbSet<Reason> Set(BraratiaDbContext db) => db.Reasons;

    protected override string BusinessKeyOf(ReasonCodeDto dto) => dto.EffectiveStoreId + "|" + (dto.Code ?? string.Empty);

    protected override Task<Reason?> MatchByBusinessKeyAsync(BraratiaDbContext db, ReasonCodeDto dto, CancellationToken ct)
    {
        var store = dto.EffectiveStoreId;
        var code = dto.Code ?? string.Empty;
        return db.Reasons.FirstOrDefaultAsync(r => r.Store == store && r.Code == code, ct);
    }

    protected override bool KeysMatch(Reason existing, ReasonCodeDto dto)
        => existing.Store == dto.EffectiveStoreId && existing.Code == (dto.Code ?? "");

    protected override void ApplyKeys(Reason e, ReasonCodeDto dto)
    {
        e.Store = dto.EffectiveStoreId;
        e.Code = dto.Code ?? string.Empty;
    }

    protected override void Apply(Reason e, ReasonCodeDto dto)
    {
        e.Description = dto.Description ?? string.Empty;
        e.Purpose = ReasonPurposeParser.Parse(dto.ReasonPurpose);
        // The list carries no Active field: a reason BC sends is in use, and ReasonService shows
        // only active reasons.
        e.Active = true;
    }
}
