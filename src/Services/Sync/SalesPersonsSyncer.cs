/*
 * Upserts sales persons by Code from a full read of posSalesPersons, overwriting name, store,
 * commission and blocked flag. It then deletes local sales persons whose code the response no
 * longer contains.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

public sealed class SalesPersonsSyncer : PullSyncerBase<SalesPersonDto, SalesPerson>
{
    public override string EntityName => "SalesPersons";
    public override string EntitySet => "posSalesPersons";

    protected override bool UseDeltaSync => false;

    protected override DbSet<SalesPerson> Set(BraratiaDbContext db) => db.SalesPersons;

    /// <summary>
    /// A null code becomes an empty key, matching the empty Code that ApplyKeys stores.
    /// </summary>
    protected override string BusinessKeyOf(SalesPersonDto dto) => dto.Code ?? string.Empty;

    protected override Task<SalesPerson?> MatchByBusinessKeyAsync(BraratiaDbContext db, SalesPersonDto dto, CancellationToken ct) =>
        db.SalesPersons.FirstOrDefaultAsync(sp => sp.Code == (dto.Code ?? ""), ct);

    protected override bool KeysMatch(SalesPerson existing, SalesPersonDto dto) =>
        existing.Code == (dto.Code ?? "");

    protected override void ApplyKeys(SalesPerson e, SalesPersonDto dto) =>
        e.Code = dto.Code ?? string.Empty;

    protected override void Apply(SalesPerson e, SalesPersonDto dto)
    {
        e.Name = dto.Name ?? string.Empty;
        e.Store = dto.Store;
        e.CommissionPct = dto.CommissionPct;
        e.Blocked = dto.Blocked;
    }

    protected override async Task OnSyncCompletedAsync(BraratiaDbContext db, List<SalesPersonDto> syncedDtos, Microsoft.Extensions.Logging.ILogger logger, CancellationToken ct)
    {
        // Codes are compared trimmed and upper-cased. A whitespace-only code passes the
        // IsNullOrEmpty filter and adds "" to the set, which then spares local rows with a blank
        // code.
        var validCodes = syncedDtos
            .Where(d => !string.IsNullOrEmpty(d.Code))
            .Select(d => d.Code.Trim().ToUpperInvariant())
            .ToHashSet();

        var existing = await db.SalesPersons.ToListAsync(ct);
        var staleRows = existing
            .Where(sp => !validCodes.Contains(sp.Code.Trim().ToUpperInvariant()))
            .ToList();

        // An empty response leaves the set empty, so every local sales person is deleted;
        // SaveChanges runs only when something is removed.
        if (staleRows.Count > 0)
        {
            db.SalesPersons.RemoveRange(staleRows);
            await db.SaveChangesAsync(ct);
            logger.LogInformation("Purged {Count} stale sales person(s) from local database.", staleRows.Count);
        }
    }
}
