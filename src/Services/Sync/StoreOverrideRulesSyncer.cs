/*
 * Mirrors the full set of store override rules. Each downloaded row is keyed on store and security
 * operation, trimmed and upper-cased, and only its permission set is copied as data. Rows with a
 * blank security operation are refused, while a blank store still forms a key such as "|VOID".
 * Once the download is done, every local rule whose normalized key was not among the accepted rows
 * is deleted.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls <c>posStoreOverrideRules</c> into <c>StoreOverrideRules</c>.
///
/// This is a full-set pull: rules that are no longer served are purged
/// locally once the pull completes.
/// </summary>
public sealed class StoreOverrideRulesSyncer : PullSyncerBase<StoreOverrideRuleDto, StoreOverrideRule>
{
    public override string EntityName => "StoreOverrideRules";
    public override string EntitySet => "posStoreOverrideRules";
    protected override bool UseDeltaSync => false;
    protected override bool ReconcilesFullSet => true;
    protected override DbSet<StoreOverrideRule> Set(BraratiaDbContext db) => db.StoreOverrideRules;

    /// <summary>
    /// Example: StoreId " s01 " and operation "void" give the key "S01|VOID".
    /// </summary>
    protected override string BusinessKeyOf(StoreOverrideRuleDto dto)
        => Norm(dto.StoreId) + "|" + Norm(dto.SecurityOperation);

    protected override bool Accept(StoreOverrideRuleDto dto)
        => !string.IsNullOrWhiteSpace(dto.SecurityOperation);

    protected override Task<StoreOverrideRule?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, StoreOverrideRuleDto dto, CancellationToken ct)
    {
        string store = (dto.StoreId ?? string.Empty).Trim();
        string op = (dto.SecurityOperation ?? string.Empty).Trim();
        // This database lookup compares the trimmed values as stored, without upper-casing, while
        // KeysMatch ignores case.
        return db.StoreOverrideRules
            .FirstOrDefaultAsync(r => r.StoreId == store && r.SecurityOperation == op, ct);
    }

    protected override bool KeysMatch(StoreOverrideRule e, StoreOverrideRuleDto dto)
        => Norm(e.StoreId) == Norm(dto.StoreId)
           && Norm(e.SecurityOperation) == Norm(dto.SecurityOperation);

    protected override void ApplyKeys(StoreOverrideRule e, StoreOverrideRuleDto dto)
    {
        e.StoreId = (dto.StoreId ?? string.Empty).Trim();
        e.SecurityOperation = (dto.SecurityOperation ?? string.Empty).Trim();
    }

    protected override void Apply(StoreOverrideRule e, StoreOverrideRuleDto dto)
        => e.PermissionSet = (dto.PermissionSet ?? string.Empty).Trim();

    protected override async Task OnSyncCompletedAsync(
        BraratiaDbContext db, List<StoreOverrideRuleDto> syncedDtos,
        ILogger logger, CancellationToken ct)
    {
        // Only accepted rows count. An empty download leaves no valid keys, so every local rule is
        // removed.
        var validKeys = syncedDtos
            .Where(Accept)
            .Select(BusinessKeyOf)
            .ToHashSet(StringComparer.Ordinal);

        // The whole table is loaded and its keys are rebuilt with Norm in memory, so stored rules
        // are compared under the same trim and case rules as downloaded ones.
        var all = await db.StoreOverrideRules.ToListAsync(ct);
        var stale = all
            .Where(r => !validKeys.Contains(Norm(r.StoreId) + "|" + Norm(r.SecurityOperation)))
            .ToList();

        if (stale.Count > 0)
        {
            db.StoreOverrideRules.RemoveRange(stale);
            await db.SaveChangesAsync(ct);
            logger.LogInformation(
                "Purged {Count} stale store override rule row(s) from local database.", stale.Count);
        }
    }

    private static string Norm(string? value) => (value ?? string.Empty).Trim().ToUpperInvariant();
}
