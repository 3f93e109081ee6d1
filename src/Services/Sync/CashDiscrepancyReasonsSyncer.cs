using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Syncs cash-discrepancy approved reasons (beta.8). The catalog applies
/// within a Reconciliation Store (BC shares it across the stores of an
/// organization and filters by the effective store at write time), so the
/// business key is StoreId + Code, matching the BC primary key; rows are stored
/// normalized (StoreId trimmed upper-case). IPullSyncer + IEntitySyncer,
/// picked up automatically (DI scans the assembly; this entity has no FK
/// edges, so DependencyOrder is untouched).
/// </summary>
public sealed class CashDiscrepancyReasonsSyncer
    : PullSyncerBase<CashDiscrepancyReasonDto, CashDiscrepancyReason>
{
    public override string EntityName => "CashDiscrepancyReasons";
    public override string EntitySet => "posCashDiscrepancyReasons";

    protected override DbSet<CashDiscrepancyReason> Set(BraratiaDbContext db) => db.CashDiscrepancyReasons;
    /// <summary>
    /// The key joins store and code with "|", e.g. " s1 " and "CNT" give "S1|CNT". The StoreId
    /// normalization here must match MatchByBusinessKeyAsync, KeysMatch and ApplyKeys, or an
    /// existing row would be missed and inserted again.
    /// </summary>
    protected override string BusinessKeyOf(CashDiscrepancyReasonDto dto)
        => (dto.StoreId ?? string.Empty).Trim().ToUpperInvariant() + "|" + (dto.Code ?? string.Empty);
    protected override Task<CashDiscrepancyReason?> MatchByBusinessKeyAsync(BraratiaDbContext db, CashDiscrepancyReasonDto dto, CancellationToken ct)
    {
        string storeId = (dto.StoreId ?? string.Empty).Trim().ToUpperInvariant();
        // Code is neither trimmed nor case-folded, so codes differing only in case or padding are
        // separate rows.
        string code = dto.Code ?? string.Empty;
        return db.CashDiscrepancyReasons.FirstOrDefaultAsync(
            r => r.StoreId == storeId && r.Code == code, ct);
    }
    protected override bool KeysMatch(CashDiscrepancyReason existing, CashDiscrepancyReasonDto dto)
        => existing.StoreId == (dto.StoreId ?? string.Empty).Trim().ToUpperInvariant()
           && existing.Code == (dto.Code ?? string.Empty);
    protected override void ApplyKeys(CashDiscrepancyReason e, CashDiscrepancyReasonDto dto)
    {
        e.StoreId = (dto.StoreId ?? string.Empty).Trim().ToUpperInvariant();
        e.Code = dto.Code ?? string.Empty;
    }

    protected override void Apply(CashDiscrepancyReason e, CashDiscrepancyReasonDto dto)
    {
        // Null description and AppliesTo are stored as empty strings; Blocked is copied as it
        // arrives, so a blocked reason stays locally with its flag set.
        e.Description = dto.Description ?? string.Empty;
        e.Blocked = dto.Blocked;
        e.AppliesTo = dto.AppliesTo ?? string.Empty;
    }
}
