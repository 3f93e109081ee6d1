using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Serilog;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// The local pump of the control-plane reconciliation: asks BC what the device holds, plans
/// against that, drains the hand-off list (the journal post is always first), then applies the
/// sequenced batches one entity at a time. The reconciliation itself lives in BC; this class
/// never decides freshness and never asks for anything narrower than the version gap.
/// </summary>
public interface IControlPlaneSyncService
{
    /// <summary>
    /// One run's local pump, per trigger domain (see <see cref="SyncRunTrigger"/>): the hand-off
    /// push, shift push, receipt push, then EXACTLY ONE reconciliation plan + catch-up round for
    /// the trigger — scheduled from its own parked plan, manual with the scheduled list folded in,
    /// reconnect/startup immediately. Returns what happened; never throws to the schedule.
    /// </summary>
    Task<ControlPlaneSyncResult> RunAsync(SyncRunTrigger trigger,
        CancellationToken ct = default);

    /// <summary>
    /// Clears the remembered schedule run times, so every schedule counts as never run.
    /// </summary>
    void ForgetScheduleRuns();

    /// <summary>
    /// The poll interval, presumably read from the SyncPollIntervalSeconds setting.
    /// </summary>
    Task<TimeSpan> GetPollIntervalAsync(CancellationToken ct = default);

    /// <summary>
    /// Works out the first-run sync plan.
    /// </summary>
    Task<InitialSyncPlan> ResolveInitialPlanAsync(CancellationToken ct = default);

    /// <summary>
    /// Stores the runs of a plan for the company so later schedule checks can use them.
    /// </summary>
    Task RecordRunsAsync(string companyId, IReadOnlyList<PlannedEntityRun> runs,
        CancellationToken ct = default);
}

/// <summary>Clears and counts the till's locally synced rows.</summary>
public interface ILocalSyncData : IEntitySyncer
{
    /// <summary>Deletes every table's rows; returns the total row count removed.</summary>
    Task<int> ClearLocalDataAsync(BraratiaDbContext db, CancellationToken ct);

    /// <summary>Counts rows across every cleared table.</summary>
    Task<int> CountLocalDataAsync(BraratiaDbContext db, CancellationToken ct);
}
