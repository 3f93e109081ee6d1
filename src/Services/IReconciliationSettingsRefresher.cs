using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Re-pulls POS Reconciliation Setup (Code = "1") from BC and replaces the local per-store
    /// overlay (spec §27.3). Called (a) by the POS > Reconciliation Setup page when an operator
    /// picks a store, and (b) the moment the operator arrives on that page — so the latest BC
    /// card backs the store lines BEFORE any write-gating logic that consumes it can run
    /// (no stale-config blocks). Best-effort: a network failure logs and returns false;
    /// callers keep the cached overlay, which the (source=DEFAULT) pull row guarantees.
    /// </summary>
    public interface IReconciliationSettingsRefresher
    {
        /// <summary>
        /// Returns false on a failed pull. The cached overlay then stays in effect, and the call
        /// does not throw.
        /// </summary>
        Task<bool> RefreshAsync(CancellationToken ct = default);
    }
}
