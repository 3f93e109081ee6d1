using BRARATIA.App.Data;

using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Drives the initial sync: every list the control plane plans for this till is downloaded in full
/// before the till is used. The device-scoped lists run first, then this till's POS device is
/// resolved, then the remaining lists run. Success is remembered once every planned list has
/// finished its first full download.
/// </summary>
public sealed class InitialSyncService : IInitialSyncService
{
    public const string ProgressKind = "initialSyncProgress";
    private const int DevicePhase = 1;
    private const int StorePhase = 2;

    private readonly Microsoft.Extensions.DependencyInjection.IServiceScopeFactory _scopeFactory;
    private readonly IControlPlaneSyncService _controlPlane;
    private readonly SyncOrchestrator _orchestrator;
    private readonly IReadOnlyList<IEntitySyncer> _syncers;
    private readonly IReadOnlyDictionary<string, IEntitySyncer> _syncersBySet;
    private readonly IUiMessageBus _bus;
    private readonly IBcAuthService _auth;
    private readonly ILogger<InitialSyncService> _logger;
    private Task<InitialSyncOutcome>? _inFlight;
    private readonly object _runLock = new();
    private string? _currentList;

    private const string DeferForeignKeys = "PRAGMA defer_foreign_keys = ON;";

    // Settings cleared by prefix when a new sign-in starts: the resume and scope watermarks.
    private static readonly string[] ResetKeyPrefixes =
    [
        "sync.resume.link.", "sync.resume.started.", "sync.resume.max.",
        "sync.scope."
    ];

    // Settings cleared when a new sign-in starts: this till's POS device and its approval status,
    // the plan error, and the last sync and error records.
    private static readonly string[] ResetKeys =
    [
        "pos.deviceId", "pos.deviceApprovalStatus",
        "sync.planError",
        "bc.lastSyncAt", "sync.lastDownloadSuccessAt", "sync.lastUploadSuccessAt",
        "sync.lastError.message", "sync.lastError.reference", "sync.lastError.at"
    ];

    public InitialSyncService(
        Microsoft.Extensions.DependencyInjection.IServiceScopeFactory scopeFactory,
        IControlPlaneSyncService controlPlane,
        SyncOrchestrator orchestrator,
        IEnumerable<IEntitySyncer> syncers,
        IUiMessageBus bus,
        IBcAuthService auth,
        ILogger<InitialSyncService> logger)
    {
        _scopeFactory = scopeFactory;
        _controlPlane = controlPlane;
        _orchestrator = orchestrator;
        _syncers = syncers.ToList();
        // When several syncers share an entity set, the first one registered wins. Set names are
        // compared without regard to case here, in the plan filter and in the phase lookup.
        _syncersBySet = _syncers
            .GroupBy(s => s.EntitySet, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        _bus = bus;
        _auth = auth;
        _logger = logger;
    }

    public async Task<bool> IsCompleteAsync(CancellationToken ct = default)
    {
        using var scope = _scopeFactory.CreateScope();
        var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
        return await settings.GetBoolAsync("bc.firstSyncComplete", false);
    }

    /// <summary>
    /// Runs the initial sync, or joins the run already in progress. Failures come back as a failed
    /// outcome; the gate decides what to show. Only a cancellation of the caller's token is rethrown.
    ///
    /// A finished sync is remembered in settings, so a later call returns the cached success. A
    /// failure is never cached, so retrying runs the download again.
    /// </summary>
    public Task<InitialSyncOutcome> RunAsync(CancellationToken ct = default)
    {
        lock (_runLock)
        {
            // Only a run that is still going is joined. Once the task has completed, whether it
            // succeeded or failed, the next call starts a new run, and that run answers a cached
            // success on its own through IsCompleteAsync.
            if (_inFlight is { IsCompleted: false })
            {
                return _inFlight;
            }

            // The shared run uses the token of the caller that started it. Callers who join later
            // get the same task, and their own tokens have no effect on it.
            _inFlight = RunCoreAsync(ct);
            return _inFlight;
        }
    }

    /// <summary>
    /// Prepares the till for a new sign-in: clears the sync settings, this till's POS device and its
    /// approval status, and the synced data, so the next run performs a full initial download.
    /// Returns false when the reset could not be completed.
    /// </summary>
    public async Task<bool> ResetForNewSignInAsync(CancellationToken ct = default)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();

            var all = await settings.GetAllAsync();
            var cleared = 0;
            // A key is cleared when it matches exactly or starts with one of the prefixes,
            // compared by ordinal, and is removed.
            foreach (var key in all.Keys.Where(k =>
                         ResetKeys.Contains(k) || ResetKeyPrefixes.Any(p => k.StartsWith(p, StringComparison.Ordinal))))
            {
                await settings.RemoveAsync(key);
                cleared++;
            }

            // The data is cleared before the flag is reset. If the clear throws, the flag is left
            // as it was and the method returns false.
            var synced = await ClearSyncedDataAsync(db, ct);
            // The lists' sync states go too: a list whose first download is still recorded is
            // skipped by the next run as already done.
            await db.SyncStates.ExecuteDeleteAsync(ct);

            // Everything left over is "not yet downloaded": the next run performs the initial sync again.
            await settings.SetBoolAsync("bc.firstSyncComplete", false);

            _logger.LogInformation(
                "Reset sync for a new sign-in: cleared {Synced} synced row(s) and {Keys} setting(s).",
                synced, cleared);
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Could not reset local sync data for a new sign-in.");
            return false;
        }
    }

    /// <summary>
    /// Clears every syncer-reported entity table. A table whose clear fails is retried after the
    /// others; the clear gives up only when a whole pass makes no progress. Returns the total number
    /// of rows deleted.
    /// </summary>
    private async Task<int> ClearSyncedDataAsync(BraratiaDbContext db, CancellationToken ct)
    {
        // Reverse registration order is the default: later syncers reference earlier ones.
        var pending = _syncers.Reverse().OfType<ILocalSyncData>().ToList();
        var cleared = 0;
        while (pending.Count > 0)
        {
            var blocked = new List<ILocalSyncData>();
            Exception? lastFailure = null;
            foreach (var owner in pending)
            {
                try
                {
                    // Only a SqliteException is retried. Any other exception leaves this method,
                    // and ResetForNewSignInAsync then reports false.
                    cleared += await owner.ClearLocalDataAsync(db, ct);
                }
                catch (SqliteException ex)
                {
                    // Still referenced by rows another owner has not cleared yet; retried in the next pass.
                    blocked.Add(owner);
                    lastFailure = ex;
                }
            }

            // The clear stops only when a whole pass clears nothing. Each successful pass makes
            // the pending list shorter, so the loop always ends. For example, with 3 owners and 1
            // blocked in the first pass, the second pass retries just that 1.
            if (blocked.Count == pending.Count)
            {
                throw new InvalidOperationException(
                    "Could not clear downloaded data for: " + string.Join(", ", blocked.Select(b => b.EntityName)),
                    lastFailure);
            }

            pending = blocked;
            lastFailure = null;
        }

        return cleared;
    }

    /// <summary>
    /// On a till whose initial sync has already finished, backfills the first-download time and the
    /// local record count of sync-state rows that lack them.
    /// </summary>
    public async Task<int> BackfillOpenGateAsync(CancellationToken ct = default)
    {
        using var scope = _scopeFactory.CreateScope();
        var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
        if (!await settings.GetBoolAsync("bc.firstSyncComplete", false))
        {
            return 0;
        }

        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        var rows = await db.SyncStates
            .Where(s => s.InitialCompletedUtc == null && s.LastSuccessUtc != null || s.RecordCount == null)
            .ToListAsync(ct);
        if (rows.Count == 0)
        {
            return 0;
        }

        var syncerByEntity = _syncers.OfType<ILocalSyncData>()
            .GroupBy(s => s.EntityName, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

        foreach (var row in rows)
        {
            // The first download is dated to the last success, and an existing value is kept. The
            // count is filled only when a syncer reports data for that entity name.
            row.InitialCompletedUtc ??= row.LastSuccessUtc;
            if (row.RecordCount is null && syncerByEntity.TryGetValue(row.EntityName, out var syncer))
            {
                row.RecordCount = await syncer.CountLocalDataAsync(db, ct);
            }
        }

        await db.SaveChangesAsync(ct);
        _logger.LogInformation(
            "Backfilled first-download state for {Count} list(s) on a till whose gate was already open.",
            rows.Count);
        return rows.Count;
    }

    private async Task<InitialSyncOutcome> RunCoreAsync(CancellationToken ct)
    {
        // The current list is cleared so that a failure before any list starts is logged without a
        // list name from an earlier run.
        _currentList = null;
        try
        {
            if (await IsCompleteAsync(ct))
            {
                // Cached success: no lists, no work.
                return InitialSyncOutcome.Completed;
            }

            var companyId = await ReadSettingAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId))
            {
                return await FailAsync("No Business Central company is selected on this till. Exit and start the till again to complete setup.");
            }

            var accessFailure = await CheckAccessAsync(companyId, ct);
            if (accessFailure is not null)
            {
                return accessFailure;
            }

            var plan = await _controlPlane.ResolveInitialPlanAsync(ct);
            if (!plan.Resolved)
            {
                return await FailAsync(plan.FailureMessage!, plan.ReferenceId, null, plan.Actionable);
            }

            // Lists the plan names but this release has no syncer for are skipped.
            var required = plan.Entities
                .Where(e => _syncersBySet.ContainsKey(e.EntitySet))
                .ToList();

            // Device-scoped lists download first; the rest wait until this till's POS device is known.
            InitialSyncOrderResult orderResult;
            using (var orderScope = _scopeFactory.CreateScope())
            {
                orderResult = InitialSyncOrder.Split(
                    required, _syncersBySet, orderScope.ServiceProvider.GetRequiredService<BraratiaDbContext>().Model);
            }

            // Ordering problems are treated as actionable, so the operator sees the detail along
            // with its reference.
            if (orderResult.InWrongOrder)
            {
                // A list planned before a list it depends on is refused rather than synced out of order.
                return await FailAsync(
                    InitialSyncMessages.ListBeforeItsParent(orderResult.DependentList!, orderResult.RequiredList!),
                    logDetail: null,
                    actionable: true);
            }

            var devicePhase = orderResult.DeviceLists;
            var restPhase = orderResult.RemainingLists;

            // The device phase starts at offset 0. The remaining phase continues from the number
            // of device lists, so positions keep counting up across both phases.
            var deviceRun = await RunPhaseAsync(companyId, devicePhase, offset: 0, required.Count, DevicePhase, ct);
            if (deviceRun is not null)
            {
                return deviceRun;
            }

            // The device is resolved between the two phases. A pick or a failure here stops the
            // sync before any store list is downloaded.
            var decided = await EnsureDeviceBoundAsync(ct);
            if (decided is not null)
            {
                return decided;
            }

            var restRun = await RunPhaseAsync(companyId, restPhase, offset: devicePhase.Count, required.Count, StorePhase, ct);
            if (restRun is not null)
            {
                return restRun;
            }

            // This final check covers both phases. The flag at the end is set only when every
            // required list has its first-download time.
            var incomplete = await IncompleteAsync(required, ct);
            if (incomplete.Count > 0)
            {
                _logger.LogWarning(
                    "Initial sync: {Count} list(s) have not finished their first download: {Entities}",
                    incomplete.Count, string.Join(", ", incomplete));
                return await FailAsync("The download did not finish. Choose Retry to continue from where it stopped.");
            }

            using (var scope = _scopeFactory.CreateScope())
            {
                var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
                // The flag is written only after every check has passed. From then on, RunAsync
                // returns the cached success.
                await settings.SetBoolAsync("bc.firstSyncComplete", true);
                await settings.SetAsync("bc.lastSyncAt", DateTime.UtcNow.ToString("O"));
            }

            _logger.LogInformation(
                "Initial sync complete: {Count} download list(s) finished their first full download.", required.Count);
            return InitialSyncOutcome.Completed;
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            throw;   // the host is shutting down; do not report it as a sync failure
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Initial sync threw");
            // When an access denial is found in the exception, its message and reference are used
            // in place of the raw exception message.
            var denied = BcAccessDenied.Find(ex);
            return await FailAsync(
                denied?.Message ?? ex.Message,
                referenceId: denied?.ReferenceId,
                logDetail: ex);
        }
    }

    /// <summary>
    /// Checks that the signed-in user may use the POS in the selected company.
    /// </summary>
    /// <returns>The failure outcome, or null when access is granted.</returns>
    private async Task<InitialSyncOutcome?> CheckAccessAsync(string companyId, CancellationToken ct)
    {
        using var scope = _scopeFactory.CreateScope();
        var access = await scope.ServiceProvider.GetRequiredService<IBcApiClient>()
            .CheckPosAccessAsync(companyId, ct);
        if (access.Success)
        {
            return null;
        }

        if (access.AccessDenied)
        {
            return await FailAsync(BcAccessMessages.NotSetUpForPos(access.ReferenceId), access.ReferenceId);
        }

        return await FailAsync(
            access.StatusCode is null || string.IsNullOrWhiteSpace(access.ErrorMessage)
                ? "Business Central could not be reached. Check the internet connection, then choose Retry."
                : access.ErrorMessage);
    }

    /// <summary>
    /// Downloads one phase of the planned lists, one list at a time and in the given order. Lists
    /// that have already finished their first download are skipped. Progress is published before and
    /// after each list, and the runs of the phase are reported to the control plane when it ends.
    /// </summary>
    /// <param name="phase">
    /// The phase this run is - <see cref="DevicePhase"/> or <see cref="StorePhase"/> - as shown in the
    /// published progress.
    /// </param>
    /// <returns>The failure outcome, or null when every list has been downloaded in this phase.</returns>
    private async Task<InitialSyncOutcome?> RunPhaseAsync(
        string companyId, IReadOnlyList<PlannedEntity> entities, int offset, int total, int phase, CancellationToken ct)
    {
        // Completion is read once, when the phase starts. A list that finished in an earlier
        // attempt is not downloaded again, so Retry continues from where it stopped.
        var completed = await CompletedEntityNamesAsync(ct);
        var runs = new List<PlannedEntityRun>();
        try
        {
            for (var i = 0; i < entities.Count; i++)
            {
                var entity = entities[i];
                // This lookup cannot miss, because the required lists were filtered to entity sets
                // that have a syncer.
                var syncer = _syncersBySet[entity.EntitySet];
                if (completed.Contains(syncer.EntityName))
                {
                    continue;
                }

                _currentList = syncer.EntityName;
                _bus.Publish(ProgressKind, new InitialSyncProgress(
                    syncer.EntityName, entity.EntitySet, offset + i + 1, total, phase, Finished: false));

                var run = await _orchestrator.RunPlannedAsync(companyId, [entity], ct, initialDownload: true);
                // A null or empty result from the orchestrator counts as an unfinished download.
                var result = run?.FirstOrDefault();
                if (result is null)
                {
                    return await FailAsync("The download did not finish. Choose Retry to continue from where it stopped.");
                }

                runs.Add(result);
                if (!result.Result.Success)
                {
                    return await FailAsync(
                        result.Result.Error ?? "The download did not finish. Choose Retry to continue from where it stopped.",
                        result.Result.ReferenceId);
                }

                // A syncer that tracks its own first download must have stamped its row during the
                // run. The re-read confirms that it did. Other syncers are stamped here, after
                // their run succeeds.
                if (syncer is not IInitialDownloadTracking)
                {
                    await StampCompletedAsync(syncer.EntityName, ct);
                }
                else if (!(await CompletedEntityNamesAsync(ct)).Contains(syncer.EntityName))
                {
                    return await FailAsync("The download did not finish. Choose Retry to continue from where it stopped.");
                }

                _bus.Publish(ProgressKind, new InitialSyncProgress(
                    syncer.EntityName, entity.EntitySet, offset + i + 1, total, phase, Finished: true));
            }

            return null;
        }
        finally
        {
            // CancellationToken.None lets the runs be reported even when the phase ends by
            // cancellation or failure. A failed run is in the list, because it is added before its
            // result is checked.
            await _controlPlane.RecordRunsAsync(companyId, runs, CancellationToken.None);
        }
    }

    /// <summary>
    /// Resolves which POS device this till is, once the device lists have been downloaded.
    /// </summary>
    /// <returns>The outcome to stop the sync with - a device pick or a failure - or null to carry on.</returns>
    private async Task<InitialSyncOutcome?> EnsureDeviceBoundAsync(CancellationToken ct)
    {
        using var scope = _scopeFactory.CreateScope();
        // When the current user has no address, the address kept in settings from sign-in is used
        // instead.
        var userEmail = _auth.CurrentUser?.UserEmail;
        if (string.IsNullOrEmpty(userEmail))
        {
            // Fall back to the signed-in user's address kept in settings.
            userEmail = await scope.ServiceProvider.GetRequiredService<ILocalSettingsService>()
                .GetAsync("bc.signedInUserEmail");
        }

        var resolution = await scope.ServiceProvider.GetRequiredService<IDeviceResolutionService>()
            .ResolveAsync(userEmail, ct);

        if (resolution.Resolved)
        {
            return null;
        }

        // An empty device list cannot be resolved by choosing a device, so it fails with a message
        // the operator can act on.
        if (resolution.Devices.Count == 0)
        {
            return await FailAsync("Business Central did not send any POS devices for this company. Set up the POS device in Business Central, then choose Retry.");
        }

        // A device pick is not a failure, so no error is recorded and no reference is created.
        return new InitialSyncOutcome(InitialSyncState.NeedsDevicePick, null, null, resolution.Devices);
    }

    private async Task<HashSet<string>> CompletedEntityNamesAsync(CancellationToken ct)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        var completed = await db.SyncStates
            .AsNoTracking()
            .Where(s => s.InitialCompletedUtc != null)
            .Select(s => s.EntityName)
            .ToListAsync(ct);
        return completed.ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    private async Task<List<string>> IncompleteAsync(IReadOnlyList<PlannedEntity> required, CancellationToken ct)
    {
        var completed = await CompletedEntityNamesAsync(ct);
        return required
            .Select(e => _syncersBySet[e.EntitySet].EntityName)
            .Where(name => !completed.Contains(name))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// Stamps the first-download time on the sync-state row of a list whose syncer does not track its
    /// own first download, creating the row when it is missing.
    /// </summary>
    private async Task StampCompletedAsync(string entityName, CancellationToken ct)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        // Sync-state rows are keyed by entity name.
        var state = await db.SyncStates.FindAsync(new object[] { entityName }, ct);
        if (state is null)
        {
            state = new BRARATIA.App.Data.Entities.SyncState { EntityName = entityName };
            db.SyncStates.Add(state);
        }

        // An earlier stamp is kept, and the last success is set only when it is missing, so
        // existing history is not moved.
        state.InitialCompletedUtc ??= DateTime.UtcNow;
        state.LastSuccessUtc ??= state.InitialCompletedUtc;
        await db.SaveChangesAsync(ct);
    }

    private async Task<string?> ReadSettingAsync(string key)
    {
        using var scope = _scopeFactory.CreateScope();
        var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
        return await settings.GetAsync(key);
    }

    /// <summary>
    /// Logs the failure with a reference id, records it as the last sync error and returns a failed
    /// outcome. Access messages are passed through as they are.
    /// </summary>
    /// <param name="detail">What went wrong.</param>
    /// <param name="actionable">
    /// The failure names a condition the operator can change, so the detail is shown together with
    /// its reference.
    /// </param>
    private async Task<InitialSyncOutcome> FailAsync(string detail, string? referenceId = null, Exception? logDetail = null, bool actionable = false)
    {
        string message;
        string? reference;
        // Access messages keep whatever reference they came with, even none. Every other failure
        // gets a reference, and a new one is created when none was given.
        if (BcAccessMessages.IsAccessMessage(detail))
        {
            _logger.LogWarning("Initial sync stopped: {Message}", detail);
            message = detail;
            reference = referenceId;
        }
        else if (actionable)
        {
            reference = string.IsNullOrEmpty(referenceId) ? BcAccessDenied.NewReferenceId() : referenceId;
            _logger.LogWarning("Initial sync stopped. Reference {Reference}. {Message}", reference, detail);
            message = InitialSyncMessages.WithReference(detail, reference);
        }
        else
        {
            reference = string.IsNullOrEmpty(referenceId) ? BcAccessDenied.NewReferenceId() : referenceId;
            _logger.LogError(
                logDetail,
                "Initial sync could not be completed. Reference {Reference}. List {List}. Error: {Error}",
                reference, _currentList, detail);
            // For failures that are not actionable, the operator sees only a generic message with
            // the reference. The detail goes to the log.
            message = InitialSyncMessages.DownloadFailed(reference);
        }

        using var scope = _scopeFactory.CreateScope();
        var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
        // The message is recorded as the last error, so it stays in settings after the outcome has
        // been returned.
        await ControlPlaneSyncService.RecordLastErrorAsync(settings, message, reference);

        return new InitialSyncOutcome(InitialSyncState.Failed, message, reference);
    }
}
