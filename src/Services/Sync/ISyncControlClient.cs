/*
 * Contract for the sync control plane. It probes one company and device, pulls a company's plan
 * from its distribution schedules, and decides synchronously, from a last-run time and the current
 * UTC time, whether a schedule is due.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

public interface ISyncControlClient
{
    Task<SyncControlProbe> ProbeAsync(
        string companyId, string deviceId, CancellationToken ct = default);

    Task<SyncControlPlan> PullPlanAsync(string companyId,
        IReadOnlyList<BcDistributionScheduleDto> schedules, CancellationToken ct = default);

    /// <summary>Whether a schedule's entities are overdue as of the given time.</summary>
    bool IsScheduleDue(BcDistributionScheduleDto schedule, DateTime? lastRunUtc, DateTime nowUtc);
}
