namespace BRARATIA.App.Services.Sync;

/// <summary>
/// One combined control-plane snapshot: distribution schedules, sync jobs and their entities.
/// </summary>
public sealed record SyncControlPlan(
    IReadOnlyList<BcDistributionScheduleDto> Schedules,
    IReadOnlyList<BcSyncJobDto> Jobs,
    IReadOnlyList<BcSyncJobEntityDto> Entities);
