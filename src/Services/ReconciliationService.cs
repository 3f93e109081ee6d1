using BRARATIA.App.Services.Sync;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>Caller-supplied reconciliation input for one payment method. Declared amounts
/// move only on this explicit close action (never on sale changes).</summary>
public class ReconciliationLineInput
{
    public string PaymentMethodCode { get; set; } = string.Empty;
    /// <summary>
    /// Expected and declared amounts are kept side by side so the variance between them can be
    /// recorded with a reason code.
    /// </summary>
    public decimal ExpectedAmount { get; set; }
    public decimal DeclaredAmount { get; set; }
    public string? VarianceReasonCode { get; set; }
    public string? Comment { get; set; }
}

/// <summary>
/// Pulls the POS retail parameters (withdrawal cap, reconciliation-store flags) right before
/// the close-shift reconciliation reference data is assembled, so the close handler reads
/// fresh admin-controlled values — not whatever was pulled at startup or yesterday (BC
/// controls the parameters; variance rules come from BC config). Runs the small,
/// independent POS reference entities rather than the full catalog plan: only these two
/// values feed the close handler, and they are safe to refresh concurrently with whatever
/// is on screen.
/// </summary>
public sealed class ReconciliationSettingsRefresher : IReconciliationSettingsRefresher
{
    /// <summary>
    /// Shared lock-hold cap so this bounded close-time refresh waits as long as needed for
    /// the small, independent POS reference entities rather than silently dropping the
    /// freshness attempt — invariant I-LOCK-2: the close must never hang on a foreground
    /// freshness fetch. The wait is bounded by the same budget the ensure-fresh chain grants
    /// itself: a run that holds a sync lock but makes no HTTP request must still yield the
    /// lock within this refresher's wait.
    /// </summary>
    public static readonly TimeSpan LockWait = TimeSpan.FromSeconds(10);

    /// <summary>Job code stamped on this refresher's own sync-run record and entity-progress
    /// rows, so the diagnostics count and timestamps show this bounded close-time freshness
    /// job on its own — never attributed to the broad ensure-fresh chain's job.</summary>
    public const string JobCode = "CLOSE-SHIFT";

    /// <summary>
    /// The orchestrator is injected directly so this refresher can run its own two-step plan under
    /// its own job code.
    /// </summary>
    private readonly SyncOrchestrator _orchestrator;
    private readonly IConnectivityService _connectivity;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<ReconciliationSettingsRefresher> _logger;

    public ReconciliationSettingsRefresher(
        SyncOrchestrator orchestrator,
        IConnectivityService connectivity,
        ILocalSettingsService settings,
        ILogger<ReconciliationSettingsRefresher> logger)
    {
        _orchestrator = orchestrator;
        _connectivity = connectivity;
        _settings = settings;
        _logger = logger;
    }

    /// <summary>The refresh chain as <see cref="PlannedEntity"/> steps: the two POS
    /// reconciliation reference entities, reading exactly the values the close-shift
    /// reconciliation consumes (withdrawal cap from posRetailParameters, store-reconciliation
    /// flags from posReconciliationStores), under the close-shift job label.</summary>
    public static IReadOnlyList<PlannedEntity> Plan() =>
    [
        new(JobCode, "posRetailParameters", 0, 1, 0, null, SyncDirection.Pull.ToString(), false),
        new(JobCode, "posReconciliationStores", 0, 2, 0, null, SyncDirection.Pull.ToString(), false),
    ];

    /// <summary>Best-effort: returns false (leaving local settings untouched) when offline,
    /// with no company selected, or when the pull fails.</summary>
    public async Task<bool> RefreshAsync(CancellationToken ct = default)
    {
        // Offline returns false before any lock is taken, so the close never waits on the sync
        // lock when no pull could succeed.
        if (!_connectivity.IsOnline)
            return false;

        string? companyId = await _settings.GetAsync("bc.selectedCompanyId");
        // An empty company id is treated the same as none, since the pull is scoped to a company.
        if (string.IsNullOrEmpty(companyId))
            return false;

        try
        {
            // Bounded wait on the shared sync lock: if a sync run still holds it after the
            // wait, this returns null and we log + skip so the caller proceeds with current
            // settings (I-LOCK-1/2/3; never a false "up to date"). The policy deliberately
            // WAITS rather than skipping on an ordinary-sync owner: this fast pair-job must
            // run and record its own close-shift job outcome instead of "skipped-busy" on
            // every click just because a sync happens to be running.
            var results = await _orchestrator.RunPlannedAsync(
                companyId, Plan(), ct, lockWait: LockWait);

            // Null means the lock was still held after LockWait, not that the pull failed; false
            // lets the caller continue on the stored settings.
            if (results is null)
            {
                _logger.LogInformation(
                    "Close-shift reconciliation refresh skipped: a sync run is in progress; the local settings are used.");
                return false;
            }

            // The two steps are independent, so the refresh succeeds only when BOTH
            // completed: a failed store pull would otherwise leave the close reconciliation
            // on a stale store flag while the summary still reports "up to date".
            bool ok = results.Count > 0 && results.All(r => r.Result.Success);
            if (!ok)
            {
                _logger.LogWarning(
                    "Close-shift reconciliation refresh did not complete; the local settings are used.");
            }
            return ok;
        }
#pragma warning disable CA1031 // best-effort freshness: keep the caller's dialog on local settings
        catch (Exception ex)
        {
            // Any exception, including cancellation of ct, ends in false rather than propagating,
            // so the close dialog always gets an answer.
            _logger.LogWarning(ex, "Close-shift reconciliation refresh failed; the local settings are used.");
            return false;
        }
#pragma warning restore CA1031
    }
}
