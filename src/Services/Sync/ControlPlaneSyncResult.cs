namespace BRARATIA.App.Services.Sync;

/// <summary>
/// What one control-plane run did: its mode, whether it succeeded, how many entities ran and
/// their runs, with the reason when nothing ran.
/// </summary>
public sealed record ControlPlaneSyncResult(
    SyncRunMode Mode,
    bool Success,
    int EntitiesRun,
    IReadOnlyList<PlannedEntityRun> Runs,
    string? Message = null);

/// <summary>
/// The download lists of the first sync for a company, or why they could not be worked out.
/// </summary>
public sealed class InitialSyncPlan
{
    public InitialSyncPlan(string companyId, IReadOnlyList<PlannedEntity> entities)
    {
        CompanyId = companyId;
        Entities = entities;
        Resolved = true;
    }

    private InitialSyncPlan(string message, bool failedBeforeStart, string? referenceId, bool actionable)
    {
        CompanyId = string.Empty;
        Entities = Array.Empty<PlannedEntity>();
        FailureMessage = message;
        FailedBeforeStart = failedBeforeStart;
        ReferenceId = referenceId;
        Actionable = actionable;
    }

    public string CompanyId { get; }
    public IReadOnlyList<PlannedEntity> Entities { get; }
    public bool Resolved { get; }
    public string? FailureMessage { get; }
    public bool FailedBeforeStart { get; }
    public string? ReferenceId { get; }

    /// <summary>The message tells the operator what to set up in BC, so its detail is shown.</summary>
    public bool Actionable { get; }

    public static InitialSyncPlan Failed(string message, bool failedBeforeStart, string? referenceId = null, bool noPlanSetup = false)
        => new(message, failedBeforeStart, referenceId, actionable: noPlanSetup);
}

/// <summary>
/// The stored values of <c>SyncState.Status</c>. Failed and Stopped match
/// <see cref="SyncStateHealth.FailedStatus"/> and <see cref="SyncStateHealth.PartialStatus"/>.
/// </summary>
public static class SyncStatus
{
    public const int Idle = 0;
    public const int Running = 1;
    public const int Failed = SyncStateHealth.FailedStatus;
    public const int Stopped = SyncStateHealth.PartialStatus;
}
