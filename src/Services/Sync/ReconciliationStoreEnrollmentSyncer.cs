using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Syncs the device-store enrollment evidence (beta.8): the Reconciliation
/// Store code (and its BC name) of every store provisioned in Business
/// Central. The POS device's own enrollment is a local row in
/// ReconciliationConfig (filled at provisioning from posRetailParameters);
/// this endpoint only carries the evidence beg uploads, which BC re-validates
/// against the store registry.
///
/// Source: Codeunit 90120 "POS Reconciliation Stores" (pull-only). The full set
/// is small and slowly-changing, so every pull fetches all of it
/// (ReconcilesFullSet -> no delta token, advisory, so a transport failure is a
/// logged no-op that never blocks selling). The syncer upserts by the business
/// key (StoreId = Reconciliation Store code), preserves local PK ids, and
/// hard-deletes enrollments BC has removed: the registry is configuration, not
/// history, and a local enrollment for a retired store is exactly the stale
/// evidence BC would reject on upload. No FK edges; ReconciliationStoreEnrollments
/// is not in DependencyOrder (nothing references it, and it has no foreign
/// keys, so it creates no cascade risk).
/// </summary>
public sealed class ReconciliationStoreEnrollmentSyncer
    : PullSyncerBase<ReconciliationStoreDto, ReconciliationStoreEnrollment>
{
    public const string Endpoint = "posReconciliationStores";
    public override string EntityName => "ReconciliationStoreEnrollments";
    public override string EntitySet => Endpoint;
    protected override bool UseDeltaSync => false;
    /// <summary>
    /// Each pull is treated as the complete set, so a local enrollment absent from the response is
    /// deleted, not kept.
    /// </summary>
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<ReconciliationStoreEnrollment> Set(BraratiaDbContext db) => db.ReconciliationStoreEnrollments;
    /// <summary>
    /// A null StoreId is normalized to an empty string the same way in all four key methods; if
    /// they disagreed, an existing row would not be matched and a duplicate would be inserted.
    /// </summary>
    protected override string BusinessKeyOf(ReconciliationStoreDto dto) => dto.StoreId ?? string.Empty;
    protected override Task<ReconciliationStoreEnrollment?> MatchByBusinessKeyAsync(BraratiaDbContext db, ReconciliationStoreDto dto, CancellationToken ct)
        => db.ReconciliationStoreEnrollments.FirstOrDefaultAsync(s => s.StoreId == (dto.StoreId ?? ""), ct);
    protected override bool KeysMatch(ReconciliationStoreEnrollment existing, ReconciliationStoreDto dto) => existing.StoreId == (dto.StoreId ?? "");
    protected override void ApplyKeys(ReconciliationStoreEnrollment e, ReconciliationStoreDto dto) => e.StoreId = dto.StoreId ?? string.Empty;

    protected override void Apply(ReconciliationStoreEnrollment e, ReconciliationStoreDto dto)
    {
        // Only the name is refreshed; StoreId is set solely through ApplyKeys, so the local
        // primary key survives an update.
        e.StoreName = dto.StoreName;
    }
}
