using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Read-only pull of BC's sync-control plane (schedules + job/entity
/// topology).
///
/// Rules for this slice:
///   • READS ONLY. Nothing here calls BC's start-batch-sync, reset,
///     force, or upsert actions, and nothing writes a BC row.
///   • A failed refresh preserves the LAST-KNOWN-GOOD schedules and
///     device cache: a null return from ProbeAsync means "keep what you
///     have", an empty/populated probe means "BC answered", permission
///     denial is a distinct value (Denied) not a silent empty list.
/// </summary>
public interface ISyncControlClient
{
    Task<SyncControlProbe?> ProbeAsync(string companyId, string deviceId, CancellationToken ct = default);

    /// <summary>
    /// Read-only pull of BC's job/entity topology for a schedule's
    /// company (GET sync-jobs + GET sync-job-entities). Pure pairing of
    /// what BC is configured to run — no BC write, no entity data pull.
    /// A failed read yields an empty list for that part.
    /// </summary>
    Task<SyncControlPlan> PullPlanAsync(string companyId, IReadOnlyList<BcDistributionScheduleDto> schedules, CancellationToken ct = default);

    /// <summary>
    /// Whether a schedule is DUE at <paramref name="nowUtc"/> given the
    /// last-run stamp (null = never run). Pure function of the cadence
    /// fields.
    /// </summary>
    bool IsScheduleDue(BcDistributionScheduleDto schedule, DateTime? lastRunUtc, DateTime nowUtc);
}

/// <summary>
/// One probe of the control plane. <see cref="AccessDenied"/> set means BC
/// refused the pull — the caller must NOT read it as "zero schedules,
/// disable everything".
/// </summary>
public sealed record SyncControlProbe(
    IReadOnlyList<BcDistributionScheduleDto> Schedules,
    BraraTiaDeviceDto? Device,
    bool AccessDenied = false,
    string? ReferenceId = null)
{
    /// <summary>
    /// Denied carries no schedules and no device, so callers must check AccessDenied before reading
    /// the lists.
    /// </summary>
    public static SyncControlProbe Denied(string? referenceId) =>
        new(Array.Empty<BcDistributionScheduleDto>(), null, AccessDenied: true, ReferenceId: referenceId);
}

public sealed class SyncControlClient : ISyncControlClient
{
    private readonly IBcApiClient _api;
    private readonly ILogger<SyncControlClient> _logger;

    public SyncControlClient(IBcApiClient api, ILogger<SyncControlClient> logger)
    {
        _api = api;
        _logger = logger;
    }

    public async Task<SyncControlProbe?> ProbeAsync(string companyId, string deviceId, CancellationToken ct = default)
    {
        var schedules = await _api.GetDistributionSchedulesAsync(companyId, ct);

        // Denial is checked before the success flag so a refused pull returns Denied instead of
        // the null that means keep last-known-good.
        if (schedules.AccessDenied)
        {
            _logger.LogWarning("Schedule pull denied by Business Central [{Reference}]", schedules.ReferenceId);
            return SyncControlProbe.Denied(schedules.ReferenceId);
        }

        if (!schedules.Success || schedules.Data is null)
        {
            _logger.LogWarning("Schedule pull failed: {Reason}", schedules.ErrorMessage ?? "unknown");
            return null; // keep last-known-good — never disable everything on an undiagnosed failure
        }

        // The device is optional: an empty device id or a failed device read still yields a probe
        // with the schedules BC returned, and a null device.
        BraraTiaDeviceDto? device = null;
        if (!string.IsNullOrEmpty(deviceId))
        {
            var deviceResult = await _api.GetPosDeviceAsync(companyId, deviceId, ct);
            if (deviceResult.Success)
            {
                device = deviceResult.Data;
            }
            else
            {
                _logger.LogWarning("Device row read failed for {Device}: {Reason}", deviceId, deviceResult.ErrorMessage ?? "unknown");
            }
        }

        return new SyncControlProbe(schedules.Data, device);
    }

    public async Task<SyncControlPlan> PullPlanAsync(
        string companyId,
        IReadOnlyList<BcDistributionScheduleDto> schedules,
        CancellationToken ct = default)
    {
        // Each read's result is used independently; a failed jobs or entities read becomes an
        // empty list instead of failing the whole plan.
        var jobsResult = await _api.GetSyncJobsAsync(companyId, ct);
        var entitiesResult = await _api.GetSyncJobEntitiesAsync(companyId, ct);

        return new SyncControlPlan(
            schedules,
            jobsResult.Data ?? Array.Empty<BcSyncJobDto>(),
            entitiesResult.Data ?? Array.Empty<BcSyncJobEntityDto>());
    }

    public bool IsScheduleDue(BcDistributionScheduleDto schedule, DateTime? lastRunUtc, DateTime nowUtc)
    {
        // A disabled schedule is never due, even when a force-run is requested.
        if (!schedule.Enabled)
        {
            return false;
        }

        // An explicit BC force-run request fires once regardless of cadence.
        if (schedule.RunNowRequested)
        {
            return true;
        }

        // A null last-run stamp maps to TimeSpan.MaxValue so a never-run schedule is due under
        // every timed cadence without subtracting from null.
        var elapsed = lastRunUtc is null ? TimeSpan.MaxValue : nowUtc - lastRunUtc.Value;

        // Cadence matching is exact and case-sensitive, so any unrecognised value, including a
        // different casing, is never due.
        return schedule.Cadence switch
        {
            "Manual" => false,                          // only RunNowRequested above
            "OnComplete" => false,
            "Interval" => schedule.IntervalMinutes <= 0 || elapsed >= TimeSpan.FromMinutes(schedule.IntervalMinutes),
            "Hourly" => elapsed >= TimeSpan.FromHours(1),
            "Daily" => elapsed >= TimeSpan.FromDays(1),
            _ => false
        };
    }
}
