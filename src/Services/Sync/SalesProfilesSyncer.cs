/*
 * Gives PullSyncerBase the key, lookup and field mapping for sales profiles. ProfileId is the
 * business key, the lookup and the key check, and a missing id is read as an empty string. As a
 * result, every profile sent without an id shares the one empty key.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls the sales profiles (slip printing, drawer and e-mail receipt settings) keyed by profile id.
/// </summary>
public sealed class SalesProfilesSyncer : PullSyncerBase<SalesProfileDto, SalesProfile>
{
    public override string EntityName => "SalesProfiles";
    public override string EntitySet => "posSalesProfiles";

    protected override DbSet<SalesProfile> Set(BraratiaDbContext db) => db.SalesProfiles;

    protected override string BusinessKeyOf(SalesProfileDto dto) => dto.ProfileId ?? string.Empty;

    protected override Task<SalesProfile?> MatchByBusinessKeyAsync(BraratiaDbContext db, SalesProfileDto dto, CancellationToken ct)
        => db.SalesProfiles.FirstOrDefaultAsync(p => p.ProfileId == (dto.ProfileId ?? ""), ct);

    protected override bool KeysMatch(SalesProfile existing, SalesProfileDto dto)
        => existing.ProfileId == (dto.ProfileId ?? "");

    protected override void ApplyKeys(SalesProfile e, SalesProfileDto dto) => e.ProfileId = dto.ProfileId ?? string.Empty;

    /// <summary>
    /// Missing text fields are stored as empty strings. Store is also stored blank when missing,
    /// not null as a drawer's store is.
    /// </summary>
    protected override void Apply(SalesProfile e, SalesProfileDto dto)
    {
        e.Description = dto.Description ?? string.Empty;
        e.Store = dto.Store ?? string.Empty;
        e.PrintSlipAutomatically = dto.PrintSlipAutomatically;
        e.SlipPrintingMethod = dto.SlipPrintingMethod ?? string.Empty;
        e.Drawer = dto.Drawer ?? string.Empty;
        e.EmailReceipt = dto.EmailReceipt;
    }
}
