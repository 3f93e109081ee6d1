using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Runs the sync of a selected company on the Business Central "Sync Control Plane":
/// probe the till's schedules, work out which are due, pull its sync plan,
/// and run the selected entity lists — reporting the outcome to BC's sync-session log.
/// </summary>
public sealed class ControlPlaneSyncService : IControlPlaneSyncService
{
    /// <summary>The poll interval used until a probe has cached BC's own cadence.</summary>
    internal static readonly TimeSpan BootstrapPollInterval = TimeSpan.FromSeconds(60);

    // The session record's closed set of values.
    private const string OnCompleteCadence = "OnComplete";
    private const string StatusSuccess = "Success";
    private const string StatusPartial = "Partial";
    private const string StatusFailed = "Failed";
    // Error text kept on the session record and its detail lines.
    private const int ErrorTextMaxLength = 250;

    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<ControlPlaneSyncService> _logger;

    // When each schedule last had lists run, per this till; its cadence is measured from then.
    private readonly Dictionary<string, DateTime> _lastRunBySchedule =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Wipe the record of when each schedule last ran, so its cadence is next measured from the
    /// moment it next comes round rather than from the past.
    /// </summary>
    public void ForgetScheduleRuns()
    {
        lock (_lastRunBySchedule)
        {
            _lastRunBySchedule.Clear();
        }
    }

    public ControlPlaneSyncService(
        IServiceScopeFactory scopeFactory,
        ILogger<ControlPlaneSyncService> logger)
    {
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    public async Task<ControlPlaneSyncResult> RunAsync(
        SyncRunTrigger trigger, CancellationToken ct = default)
    {
        using var scope = _scopeFactory.CreateScope();
        var sp = scope.ServiceProvider;

        var connectivity = sp.GetRequiredService<IConnectivityService>();
        if (!connectivity.IsOnline)
        {
            return new ControlPlaneSyncResult(SyncRunMode.NoRun, true, 0,
                Array.Empty<PlannedEntityRun>(), "Offline — the till sells local-first and syncs on reconnect.");
        }

        var settings = sp.GetRequiredService<ILocalSettingsService>();
        var companyId = await settings.GetAsync("bc.selectedCompanyId");
        if (string.IsNullOrEmpty(companyId))
        {
            return new ControlPlaneSyncResult(SyncRunMode.NoRun, true, 0,
                Array.Empty<PlannedEntityRun>(), "No company selected.");
        }
        // The pull layer reuses cursors and snapshot first-time detection, so every schedule
        // waits until the till's first download has finished. The poll starts that download, or
        // joins the one in progress, and carries on only once it has finished.
        if (!await settings.GetBoolAsync("bc.firstSyncComplete", false))
        {
            var first = await sp.GetRequiredService<IInitialSyncService>().RunAsync(ct);
            if (first.State != InitialSyncState.Complete)
                return new ControlPlaneSyncResult(SyncRunMode.NoRun, first.State != InitialSyncState.Failed, 0,
                    Array.Empty<PlannedEntityRun>(), first.Message ?? "The first download has not finished on this till.");
        }

        var deviceId = await settings.GetAsync("pos.deviceId") ?? string.Empty;
        _logger.LogInformation("DEVICE-BIND: control-plane read pos.deviceId=\"{DeviceId}\" isNullOrEmpty={IsNullOrEmpty} isNullOrWhiteSpace={IsNullOrWhiteSpace}", deviceId, string.IsNullOrEmpty(deviceId), string.IsNullOrWhiteSpace(deviceId));
        var client = sp.GetRequiredService<ISyncControlClient>();

        // ── What BC says about its schedules and this till ──────────────────
        var probe = await client.ProbeAsync(companyId, deviceId, ct);
        // Access denied is checked before the null check, so a 403 response is never mistaken for
        // a probe that simply returned nothing.
        if (probe is not null && probe.AccessDenied)
        {
            // Forbidden is precise (HTTP 403): the sign-in is valid, so this key is what the
            // client does not have rights for. Retrying changes nothing, so record the exact
            // setup step — and the reference to quote to support — until BC confirms the grant.
            var denied = BcAccessMessages.NotSetUpForPos(probe.ReferenceId);
            await RecordLastErrorAsync(settings, denied, probe.ReferenceId);
            return new ControlPlaneSyncResult(SyncRunMode.NoRun, false, 0,
                Array.Empty<PlannedEntityRun>(), denied);
        }
        if (probe is null)
        {
            return await SkipRunAsync(settings, trigger,
                "the sync schedules were not received.");
        }
        // Poll on BC's own cadence. The plan call can fail on its detail later; the cadence is a setting.
        await CachePollIntervalAsync(sp, probe.Schedules);
        if (probe.Device is null && !string.IsNullOrEmpty(deviceId))
        {
            _logger.LogWarning(
                "Device {Device} was not returned by Business Central's device list (check its Store ID in Channels & Devices); no check-in sent this tick.",
                deviceId);
        }
        // Check in every tick while online, change or no change. This
        // also keeps the till's last-seen fresh — which a Run Now request relies on.
        await SendHeartbeatAsync(sp, companyId, probe.Device, ct);
        // "Run now" is a one-shot request from Business Central: honour it, and force a full run
        // of every enabled schedule even if the trigger was the plain scheduled poll.
        // Run Now is turned off by Business Central itself as part of this run — the till never switches it off.
        var runNowRequested = probe.Device?.RunNowRequested == true;
        // Only the scheduling decision uses the effective trigger. Skip notes and the log line
        // still show the trigger that actually fired.
        var effectiveTrigger = runNowRequested ? SyncRunTrigger.Manual : trigger;
        if (runNowRequested)
        {
            _logger.LogInformation(
                "Run Now is set on this device in BC; forcing a full run of every enabled schedule.");
        }

        var pendingUploads = await CountDocumentsWaitingAsync(sp.GetRequiredService<BraratiaDbContext>(), ct);

        // The schedules are re-checked against the effective trigger, so a Run Now on the device
        // turns a plain poll into a full manual run.
        var dueSchedules = SelectDueSchedules(client, probe.Schedules, effectiveTrigger, pendingUploads);
        if (dueSchedules.Count == 0)
        {
            // Nothing due: clear the old skip note, but keep the last full pull's note — a
            // cheap poll must not erase news of a problem the till still needs resolving.
            await settings.SetAsync("sync.planError", string.Empty);
            return new ControlPlaneSyncResult(SyncRunMode.NoRun, true, 0,
                Array.Empty<PlannedEntityRun>(), "No schedule due.");
        }

        var plan = await client.PullPlanAsync(companyId, probe.Schedules, ct);
        if (plan is null)
        {
            return await SkipRunAsync(settings, trigger,
                "the sync job definitions were not received.");
        }
        await settings.SetAsync("sync.planError", string.Empty);

        var tillStoreId = await ResolveTillStoreAsync(sp, ct);
        // Note the pull lists BC's plan does not include, checked against BC's own plan for
        // this till — the plan is this till's own Due Lists, so everything the till sold with
        // is there or the note explains the setback.
        await RecordMissingSellingListsAsync(
            sp, settings, BuildPlan(probe.Schedules.Where(s => s.Enabled).ToList(), plan, tillStoreId));

        var planned = BuildPlan(dueSchedules, plan, tillStoreId);
        if (planned.Count == 0)
        {
            return new ControlPlaneSyncResult(SyncRunMode.NoRun, true, 0,
                Array.Empty<PlannedEntityRun>(), "Schedules due, but their jobs carry no enabled entity lines.");
        }

        var runs = await sp.GetRequiredService<SyncOrchestrator>()
            .RunPlannedAsync(companyId, planned, ct);
        // A null result means the orchestrator refused to start because another run holds it.
        // Nothing is reported or stamped in that case.
        if (runs is null)
        {
            return new ControlPlaneSyncResult(SyncRunMode.SkippedAlreadyRunning, true, 0,
                Array.Empty<PlannedEntityRun>(), "Another sync run was already in progress; this trigger was dropped.");
        }

        // The lock is taken only after RunPlannedAsync has returned, so a run that was dropped as
        // already running never resets a schedule's clock.
        lock (_lastRunBySchedule)
        {
            // Reset the clock for every schedule that had lists in this run, so its cadence is
            // measured from now (a manual / run-now run has addressed them too).
            foreach (var schedule in plan.Schedules)
            {
                // Only schedules that actually put lines into this run get their clock reset. A
                // due schedule whose jobs had no enabled entities keeps its old time.
                if (planned.Any(p => plan.Jobs.Any(j =>
                        string.Equals(j.ScheduleCode, schedule.Code, StringComparison.OrdinalIgnoreCase) &&
                        string.Equals(j.Code, p.JobCode, StringComparison.OrdinalIgnoreCase))))
                {
                    _lastRunBySchedule[schedule.Code] = DateTime.UtcNow;
                }
            }
        }

        await ReportSessionsAsync(sp, companyId, deviceId, runs, ct);
        await StampSyncProgressAsync(sp, runs);

        // OnComplete follow-ups (re-run until the queue drains) are handled by the background
        // service, which checks pending uploads after every control-plane run.
        // The run succeeded when nothing failed outright — skips and series stops are not failures.
        var success = runs.All(r => r.Result.Success || r.Result.Unsupported);
        var unsupported = runs.Count(r => r.Result.Unsupported);
        _logger.LogInformation(
            "Control-plane sync ({Trigger}): {Count} entity list(s) run from BC's plan, {Unsupported} not supported by this build, success={Success}.",
            trigger, runs.Count, unsupported, success);
        return new ControlPlaneSyncResult(SyncRunMode.ControlPlane, success, runs.Count, runs);
    }

    public async Task<InitialSyncPlan> ResolveInitialPlanAsync(CancellationToken ct = default)
    {
        using var scope = _scopeFactory.CreateScope();
        var sp = scope.ServiceProvider;

        var settings = sp.GetRequiredService<ILocalSettingsService>();
        var companyId = await settings.GetAsync("bc.selectedCompanyId");
        if (string.IsNullOrEmpty(companyId))
        {
            return InitialSyncPlan.Failed(
                "No Business Central company is selected on this till. Exit and start the till again to complete setup.",
                failedBeforeStart: false);
        }

        // Every download list the running exe knows. A list not in BC's plan is left out of
        // the first download with a note to ask for an Update BRARATIA app.
        var pullSets = sp.GetServices<IEntitySyncer>()
            .Where(s => s.Direction == SyncDirection.Pull)
            .GroupBy(s => s.EntitySet, StringComparer.OrdinalIgnoreCase)
            .Select(g => g.First())
            .ToList();
        var pullEntitySets = pullSets.Select(s => s.EntitySet)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var deviceId = await settings.GetAsync("pos.deviceId") ?? string.Empty;
        var client = sp.GetRequiredService<ISyncControlClient>();
        var probe = await client.ProbeAsync(companyId, deviceId, ct);
        if (probe is not null && probe.AccessDenied)
        {
            // A download with no access is reported precisely, with the reference to quote.
            return InitialSyncPlan.Failed(
                BcAccessMessages.NotSetUpForPos(probe.ReferenceId),
                failedBeforeStart: true, referenceId: probe.ReferenceId);
        }

        // The plan is not requested when the probe returned nothing. Both failures lead to the
        // same message for the user, and only the log says which step failed.
        var plan = probe is null ? null : await client.PullPlanAsync(companyId, probe.Schedules, ct);
        if (probe is null || plan is null)
        {
            _logger.LogWarning("Initial sync not started: {Reason}",
                probe is null ? "the sync schedules were not received." : "the sync job definitions were not received.");
            return InitialSyncPlan.Failed("Business Central did not return its sync plan.",
                failedBeforeStart: false);
        }

        var tillStoreId = await ResolveTillStoreAsync(sp, ct);

        // Note the pull lists BC's plan does not include, checked against BC's own plan for
        // this till — the plan is this till's own Due Lists, so everything the till sold with
        // is there or the note explains the setback.
        var allPlanned = BuildPlan(probe.Schedules.Where(s => s.Enabled).ToList(), plan, tillStoreId);
        await RecordMissingSellingListsAsync(sp, settings, allPlanned);

        // Download lists only; drop jobs with no enabled download entity, and jobs whose only
        // lines are lists this exe does not know. The same job_order the background run uses.
        var planned = allPlanned.Where(p => pullEntitySets.Contains(p.EntitySet))
            .GroupBy(p => p.EntitySet, StringComparer.OrdinalIgnoreCase)
            .Select(g => g.First())
            .ToList();

        if (planned.Count == 0)
        {
            _logger.LogWarning(
                "Initial sync not started: the sync plan from Business Central has no download lines.");
            return InitialSyncPlan.Failed(
                "No sync jobs are set up in Business Central for this till. In Business Central, open Sync Jobs and choose Restore default setup, then choose Retry.",
                failedBeforeStart: false, noPlanSetup: true);
        }

        _logger.LogInformation("Initial sync plan: {Count} download list(s) from BC's plan: {Sets}",
            planned.Count, string.Join(", ", planned.Select(e => e.EntitySet)));
        return new InitialSyncPlan(companyId, planned);
    }

    public async Task RecordRunsAsync(
        string companyId, IReadOnlyList<PlannedEntityRun> runs, CancellationToken ct = default)
    {
        // With no runs there is nothing to report, so no scope is created.
        if (runs.Count == 0)
        {
            return;
        }
        using var scope = _scopeFactory.CreateScope();
        var sp = scope.ServiceProvider;
        var settings = sp.GetRequiredService<ILocalSettingsService>();
        var deviceId = await settings.GetAsync("pos.deviceId") ?? string.Empty;
        await ReportSessionsAsync(sp, companyId, deviceId, runs, ct);
        await StampSyncProgressAsync(sp, runs);
    }

    /// <summary>Remember the latest sync problem on this till, for the summary screen.</summary>
    internal static async Task RecordLastErrorAsync(
        ILocalSettingsService settings, string message, string? referenceId)
    {
        await settings.SetAsync("sync.lastError.message", message);
        await settings.SetAsync("sync.lastError.reference", referenceId ?? string.Empty);
        await settings.SetAsync("sync.lastError.at", DateTime.UtcNow.ToString("O"));
    }

    private async Task<ControlPlaneSyncResult> SkipRunAsync(
        ILocalSettingsService settings, SyncRunTrigger trigger, string reason)
    {
        await settings.SetAsync("sync.planError", reason);
        _logger.LogWarning("Sync ({Trigger}) skipped: {Reason} It runs again on the next cycle.", trigger, reason);
        return new ControlPlaneSyncResult(SyncRunMode.NoRun, false, 0, Array.Empty<PlannedEntityRun>(), reason);
    }

    /// <summary>
    /// Note any registered list required for selling that BC's plan for this till does not
    /// include, and log it.
    /// </summary>
    private async Task RecordMissingSellingListsAsync(
        IServiceProvider sp, ILocalSettingsService settings, IReadOnlyList<PlannedEntity> planned)
    {
        var plannedSets = planned.Select(p => p.EntitySet).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var missing = sp.GetServices<IEntitySyncer>().OfType<IRequiredForSelling>()
            .Select(s => s.EntitySet)
            .Where(set => !plannedSets.Contains(set))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(set => set, StringComparer.OrdinalIgnoreCase)
            .ToList();
        await settings.SetAsync("sync.planMissingLists",
            missing.Count == 0 ? string.Empty : InitialSyncMessages.MissingSellingLists(missing));
        if (missing.Count > 0)
        {
            _logger.LogWarning("Sync plan is missing lists the till needs to sell: {Lists}",
                string.Join(", ", missing));
        }
    }

    /// <summary>
    /// Stamp the till's sync summary: the last time anything succeeded; the last good download
    /// and the last good upload, each derived from which synced lists actually ran with that
    /// direction; and the most recent headline problem, in plain words. The sync-completed
    /// moment is pushed to open screens.
    /// </summary>
    private static async Task StampSyncProgressAsync(
        IServiceProvider sp, IReadOnlyList<PlannedEntityRun> runs)
    {
        if (runs.Count == 0)
        {
            return;
        }
        var settings = sp.GetRequiredService<ILocalSettingsService>();
        var now = DateTime.UtcNow.ToString("O");
        // Directions are keyed by entity name, and the first syncer registered under a name
        // decides its direction. A run whose entity has no registered syncer counts toward neither
        // the download stamp nor the upload stamp.
        var directionByEntity = sp.GetServices<IEntitySyncer>()
            .GroupBy(s => s.EntityName, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First().Direction, StringComparer.OrdinalIgnoreCase);
        bool Ran(PlannedEntityRun r, SyncDirection direction) =>
            r.Result.Success && directionByEntity.TryGetValue(r.Result.EntityName, out var d) && d == direction;

        if (runs.Any(r => r.Result.Success))
        {
            await settings.SetAsync("bc.lastSyncAt", now);
        }
        if (runs.Any(r => Ran(r, SyncDirection.Pull)))
        {
            await settings.SetAsync("sync.lastDownloadSuccessAt", now);
        }
        if (runs.Any(r => Ran(r, SyncDirection.Push)))
        {
            await settings.SetAsync("sync.lastUploadSuccessAt", now);
        }
        // A stopped pull counts as a problem even when its list succeeded. The last matching run
        // in run order wins, and runs with blank error text are ignored so they do not overwrite
        // an earlier message.
        var lastProblem = runs.LastOrDefault(
            r => (!r.Result.Success && !r.Result.Unsupported || r.Result.PullStopped) &&
                 !string.IsNullOrWhiteSpace(r.Result.Error));
        if (lastProblem is not null)
        {
            await RecordLastErrorAsync(settings, lastProblem.Result.Error!, lastProblem.Result.ReferenceId);
        }

        // Tell open screens (the Startup screen among them) that a run has finished, with
        // whether the first download is complete, so they re-check straight away.
        if (sp.GetService<IUiMessageBus>() is { } bus)
        {
            var firstComplete = await settings.GetBoolAsync("bc.firstSyncComplete", false);
            bus.Publish("syncCompleted", new { FirstSyncComplete = firstComplete, CompletedAt = now });
        }
    }

    /// <summary>
    /// Which schedules are due now. A manual run or Run Now runs every enabled schedule; an
    /// offline-mode schedule also runs on start-up and reconnect, and on the scheduled poll
    /// when uploads are waiting; anything else runs when its cadence says it is due.
    /// </summary>
    private List<BcDistributionScheduleDto> SelectDueSchedules(
        ISyncControlClient client, IReadOnlyList<BcDistributionScheduleDto> schedules,
        SyncRunTrigger trigger, int pendingUploads)
    {
        var now = DateTime.UtcNow;
        var due = new List<BcDistributionScheduleDto>();
        foreach (var schedule in schedules)
        {
            if (!schedule.Enabled)
            {
                continue;
            }
            var offline = string.Equals(schedule.Cadence, OnCompleteCadence, StringComparison.OrdinalIgnoreCase);

            bool runIt;
            // A schedule-level Run Now or a manual trigger overrides cadence and any waiting
            // uploads.
            if (schedule.RunNowRequested || trigger == SyncRunTrigger.Manual)
            {
                runIt = true; // Run Now and "Sync now" run everything, regardless of cadence.
            }
            else if ((trigger is SyncRunTrigger.Startup or SyncRunTrigger.Reconnect) && offline)
            {
                runIt = true; // An offline schedule runs on start-up and reconnect.
            }
            else if (trigger == SyncRunTrigger.Scheduled && offline && pendingUploads > 0)
            {
                runIt = true; // An offline schedule with waiting uploads runs now so they drain without waiting its 15 minutes.
            }
            else
            {
                DateTime last;
                lock (_lastRunBySchedule)
                {
                    // A schedule that has never run leaves last at its default, which is passed as
                    // null so the client treats it as never run.
                    _lastRunBySchedule.TryGetValue(schedule.Code, out last);
                }
                runIt = client.IsScheduleDue(
                    schedule, last == default ? null : last, now);
            }
            if (runIt)
            {
                due.Add(schedule);
            }
        }
        return due;
    }

    /// <summary>
    /// Flatten the due schedules and BC's plan into a run of (job, entity) lines: due schedules in
    /// their store-local configured order, then each job's own entity sequence, then the entity's
    /// sequence within the job. Lines are defined by BC; the till just runs them in this order.
    /// </summary>
    private static List<PlannedEntity> BuildPlan(
        IReadOnlyList<BcDistributionScheduleDto> dueSchedules, SyncControlPlan plan, string tillStoreId)
    {
        var result = new List<PlannedEntity>();
        var jobOrder = 0;
        foreach (var schedule in dueSchedules)
        {
            // A schedule with a blank Store ID falls back to the till's own store, which may
            // itself be empty.
            var storeId = string.IsNullOrWhiteSpace(schedule.StoreId) ? tillStoreId : schedule.StoreId;
            foreach (var job in plan.Jobs.Where(j => j.Enabled &&
                         string.Equals(j.ScheduleCode, schedule.Code, StringComparison.OrdinalIgnoreCase)))
            {
                foreach (var entity in plan.Entities.Where(e => e.Enabled &&
                             string.Equals(e.JobCode, job.Code, StringComparison.OrdinalIgnoreCase)))
                {
                    result.Add(new PlannedEntity(job.Code, entity.Endpoint, jobOrder,
                        entity.Sequence, job.BatchSize, storeId, schedule.Direction, schedule.DetailLogging));
                }
                // JobOrder advances even for a job with no enabled entities, so the numbers can
                // have gaps. Only their relative order matters.
                jobOrder++;
            }
        }
        // The sort keys are JobOrder, then Sequence, across all schedules. JobOrder keeps
        // increasing from one schedule to the next, so the schedule order and the job order within
        // each schedule are both preserved.
        return result.OrderBy(p => p.JobOrder).ThenBy(p => p.Sequence).ToList();
    }

    /// <summary>
    /// Send the device check-in (last-seen, pending uploads, till version) on the poll heartbeat.
    /// Best-effort and isolated: a failure is logged at warning and never disturbs the sync.
    /// </summary>
    private async Task SendHeartbeatAsync(
        IServiceProvider sp, string companyId, BraraTiaDeviceDto? device, CancellationToken ct)
    {
        // No device, or an empty SystemId, means there is nothing to check in against, so no call
        // is made.
        if (device?.SystemId is not { } systemId || systemId == Guid.Empty)
        {
            return;
        }
        try
        {
            // This count is taken again here rather than passed in, because the heartbeat is sent
            // before the run's own count.
            var pendingUploadCount = await CountDocumentsWaitingAsync(
                sp.GetRequiredService<BraratiaDbContext>(), ct);
            var result = await sp.GetRequiredService<IBcApiClient>().SendDeviceHeartbeatAsync(
                companyId, systemId, pendingUploadCount, TillVersion.Current, ct);
            if (!result.Success)
            {
                _logger.LogWarning("Device heartbeat failed for {Device}: {Reason}", device.DeviceId, result.ErrorMessage);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Device heartbeat threw for {Device}.", device.DeviceId);
        }
    }

    /// <summary>
    /// The poll interval the next cycle should use: BC's own cadence for how often to check for
    /// work — the shortest interval across BC's enabled schedules (cached from the last probe) —
    /// falling back to the bootstrap default until the first probe has run.
    /// </summary>
    public async Task<TimeSpan> GetPollIntervalAsync(CancellationToken ct = default)
    {
        using var scope = _scopeFactory.CreateScope();
        var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
        var cached = await settings.GetAsync("sync.pollIntervalSeconds");
        // A missing, non-numeric, zero or negative cached value falls back to the 60-second
        // bootstrap interval.
        return int.TryParse(cached, out var seconds) && seconds > 0
            ? TimeSpan.FromSeconds(seconds)
            : BootstrapPollInterval;
    }

    /// <summary>Cache the shortest poll interval across BC's enabled schedules, for the next cycle's wait.</summary>
    private static async Task CachePollIntervalAsync(
        IServiceProvider sp, IReadOnlyList<BcDistributionScheduleDto> schedules)
    {
        var intervals = schedules
            .Where(s => s.Enabled && s.PollIntervalSeconds > 0)
            .Select(s => s.PollIntervalSeconds)
            .ToList();
        // When no enabled schedule has a positive interval, the cached value is left alone and the
        // previous cadence is kept.
        if (intervals.Count == 0)
        {
            return;
        }
        var settings = sp.GetRequiredService<ILocalSettingsService>();
        // Invariant culture keeps the stored number parseable by int.TryParse whatever the UI
        // culture.
        await settings.SetAsync("sync.pollIntervalSeconds",
            intervals.Min().ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Pending uploads = documents this till has sold but BC has not acknowledged. Feeds the
    /// heartbeat and the OnComplete drain check.
    /// </summary>
    internal static Task<int> CountDocumentsWaitingAsync(BraratiaDbContext db, CancellationToken ct)
        => PendingUploads.WaitingDocuments(db.RetailTransactions).CountAsync(ct);

    /// <summary>
    /// This till's Store ID, taken from the local device row, used when a download
    /// entity has no store of its own. Empty when the device row is absent.
    /// </summary>
    private static async Task<string> ResolveTillStoreAsync(IServiceProvider sp, CancellationToken ct)
    {
        var settings = sp.GetRequiredService<ILocalSettingsService>();
        var deviceId = await settings.GetAsync("pos.deviceId");
        if (string.IsNullOrEmpty(deviceId))
        {
            return string.Empty;
        }
        var db = sp.GetRequiredService<BraratiaDbContext>();
        var device = await db.PosDevices.FirstOrDefaultAsync(d => d.DeviceId == deviceId, ct);
        // An empty result lets BuildPlan fall back to an empty store for schedules that have no
        // Store ID of their own.
        return device?.StoreId ?? string.Empty;
    }

    /// <summary>
    /// Report each job's work to BC's sync-session log in its own session — Inserted =
    /// RowsCreated, Updated = RowsDeduplicated, Skipped = RowsRejected — classified and
    /// worded in plain terms. When the job's schedule has
    /// Detail Logging on, its per-list lines follow the session.
    /// </summary>
    private async Task ReportSessionsAsync(
        IServiceProvider sp, string companyId, string deviceId,
        IReadOnlyList<PlannedEntityRun> runs, CancellationToken ct)
    {
        // No device row yet = nothing to identify the till by, so an automatic report would only
        // admit a row BC auto-creates with empty metadata. Skip the report (the work
        // succeeded); sessions resume once the device is bound.
        if (string.IsNullOrEmpty(deviceId))
        {
            _logger.LogInformation(
                "No device is bound yet, so no sync session was reported for this run ({Lists} list(s)). " +
                "Sessions resume once the till is bound to a POS device.",
                runs.Count);
            return;
        }

        var api = sp.GetRequiredService<IBcApiClient>();
        foreach (var job in runs.GroupBy(r => r.Planned.JobCode, StringComparer.OrdinalIgnoreCase))
        {
            // Lists within a job are reported in Sequence order, and the first of them supplies
            // the store, direction and Detail Logging flag for the whole session.
            var lists = job.OrderBy(r => r.Planned.Sequence).ToList();
            var first = lists[0];

            // Per-list diagnostics: what each list did — or why it was undelivered.
            foreach (var list in lists)
            {
                _logger.LogInformation(
                    "  {Job}/{EntitySet} (seq {Seq}): {Ins} inserted, {Upd} updated, {Skip} skipped, {Transport} undelivered, success={Success}{Error}",
                    job.Key, list.Planned.EntitySet, list.Planned.Sequence,
                    list.Result.Inserted, list.Result.Updated, list.Result.Skipped,
                    list.Result.TransportFailed, list.Result.Success,
                    list.Result.Error is null ? string.Empty : " — " + list.Result.Error);
            }

            var inserted = lists.Sum(r => r.Result.Inserted);
            var updated = lists.Sum(r => r.Result.Updated);
            var skipped = lists.Sum(r => r.Result.Skipped);
            var transport = lists.Sum(r => r.Result.TransportFailed);
            var unsupported = lists.Where(r => r.Result.Unsupported).ToList();
            // Undelivered downloads (transport loss or lines dropped by refusals) are marked
            // Failed so they can never read as a clean Success even if a count is zero.
            var failedLists = lists.Where(r => !r.Result.Success && !r.Result.Unsupported).ToList();
            // A failed list counts as undelivered when it has neither skipped nor transport-failed
            // rows, so it failed with nothing to show for it. Any transport loss at all also makes
            // the whole job Failed, ahead of the Partial check.
            var undelivered = transport > 0 || failedLists.Any(r => r.Result.Skipped == 0 && r.Result.TransportFailed == 0);
            var stopped = lists.Where(r => r.Result.PullStopped).ToList();
            // Failed outranks Partial, and Partial outranks Success. Unsupported lists and stopped
            // pulls only ever lower a job to Partial, never to Failed.
            var status = undelivered ? StatusFailed
                : failedLists.Count + unsupported.Count + stopped.Count > 0 ? StatusPartial
                : StatusSuccess;
            var problems = failedLists.Concat(unsupported).Concat(stopped).ToList();
            // Each problem is written as "EntitySet: error" and problems are joined with "; ". A
            // list that appears in more than one problem group, such as one that both failed and
            // stopped, appears once per group.
            var errorText = problems.Count == 0
                ? null
                : TruncateErrorText(string.Join("; ", problems.Select(
                    r => r.Planned.EntitySet + ": " + r.Result.Error)));

            var report = new BcSyncSessionReport
            {
                JobCode = job.Key,
                StoreId = first.Planned.StoreId ?? string.Empty,
                DeviceId = deviceId,
                Direction = first.Planned.Direction,
                StartedDateTime = lists.Min(r => r.StartedUtc),
                EndedDateTime = lists.Max(r => r.EndedUtc),
                RowsCreated = inserted,
                RowsDeduplicated = updated,
                RowsRejected = skipped,
                RowsTotal = inserted + updated + skipped + transport,
                Status = status,
                ErrorText = TruncateErrorText(errorText, ErrorTextMaxLength)
            };
            // Each job is reported separately, so a failure or exception for one job never stops
            // the reports for the others.
            try
            {
                var result = await api.ReportSyncSessionAsync(companyId, report, ct);
                if (!result.Success)
                {
                    _logger.LogWarning("Session report failed for job {Job}: {Reason}",
                        job.Key, result.ErrorMessage);
                    // Detail lines need the session number BC returns, so no detail is written
                    // when the session report itself failed.
                    continue;
                }
                if (first.Planned.DetailLogging)
                {
                    await ReportSessionDetailAsync(api, companyId, job.Key, result.Data?.SessionNo, lists, ct);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Session report threw for job {Job}.", job.Key);
            }
        }
    }

    /// <summary>
    /// Write a job's per-list lines, in the order the lists ran, against the run number BC
    /// gave to the matching session, then log a closing line. Only called when the job's
    /// schedule has Detail Logging on.
    /// </summary>
    private async Task ReportSessionDetailAsync(
        IBcApiClient api, string companyId, string jobCode, int? sessionNo,
        IReadOnlyList<PlannedEntityRun> lists, CancellationToken ct)
    {
        // A null, zero or negative session number all count as having no run number.
        if (sessionNo is not > 0)
        {
            // The session was recorded, but without a run number there is nothing to hang the
            // detail on — say so rather than silently writing nothing.
            _logger.LogWarning(
                "Detail logging is on for job {Job} but Business Central did not return a run number for the session, so no detail was written. The session itself was recorded.",
                jobCode);
            return;
        }

        var lineNo = 0;
        var written = 0;
        foreach (var list in lists)
        {
            var detail = new BcSyncSessionDetailReport
            {
                SessionNo = sessionNo.Value,
                LineNo = ++lineNo,
                EntitySet = list.Planned.EntitySet,
                Sequence = list.Planned.Sequence,
                BatchSize = list.Planned.BatchSize,
                RowsCreated = list.Result.Inserted,
                RowsUpdated = list.Result.Updated,
                RowsSkipped = list.Result.Skipped,
                StartedDateTime = list.StartedUtc,
                EndedDateTime = list.EndedUtc,
                Success = list.Result.Success,
                ErrorText = TruncateErrorText(list.Result.Error)
            };
            try
            {
                var result = await api.ReportSyncSessionDetailAsync(companyId, detail, ct);
                if (result.Success)
                {
                    written++;
                }
                else
                {
                    _logger.LogWarning("Detail report failed for run {Run} line {Line} ({EntitySet}): {Reason}",
                        sessionNo, lineNo, list.Planned.EntitySet, result.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Detail report threw for run {Run} line {Line} ({EntitySet}).",
                    sessionNo, lineNo, list.Planned.EntitySet);
            }
        }
        _logger.LogInformation(
            "Detail logging is on for job {Job}: wrote {Written} of {Total} detail row(s) against run {Run}. Turn Detail Logging off on the schedule once you have what you need.",
            jobCode, written, lists.Count, sessionNo);
    }

    // Error entries are truncated to BC's reason-text length, marking the cut.
    private static string? TruncateErrorText(string? text, int maxLength = ErrorTextMaxLength) =>
        string.IsNullOrEmpty(text) || text.Length <= maxLength
            ? text
            : text[..(maxLength - 3)] + "...";
}
