using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Coordinates entity sync runs. Runs the syncers a sync job calls for, ordered by the
/// job's order and each line's sequence. Each IEntitySyncer declares the BC EntitySetName
/// it handles, and job lines are matched to syncers by that name.
/// </summary>
public class SyncOrchestrator
{
    private readonly IEnumerable<IEntitySyncer> _syncers;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<SyncOrchestrator> _logger;

    // Only one sync run at a time.
    private readonly SemaphoreSlim _lock = new(1, 1);

    /// <summary>
    /// The message recorded when a job names an entity set no syncer in this build
    /// handles.
    /// </summary>
    public const string UnsupportedEntitySetError =
        "Not supported by this till build; the line was skipped. Update the till to sync it.";

    public SyncOrchestrator(
        IEnumerable<IEntitySyncer> syncers,
        IServiceScopeFactory scopeFactory,
        ILogger<SyncOrchestrator> logger)
    {
        _syncers = syncers;
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    /// <summary>
    /// Runs the syncers a BC sync job calls for, in the job's order and Sequence order.
    /// Each syncer gets its own scope.
    ///
    /// Returns one <see cref="PlannedEntityRun"/> per planned line, so the caller can
    /// record the job's actual per-entity results. Returns null when the run is skipped
    /// because another run already holds the lock.
    /// </summary>
    public async Task<IReadOnlyList<PlannedEntityRun>?> RunPlannedAsync(
        string companyId,
        IReadOnlyList<PlannedEntity> plan,
        CancellationToken ct = default,
        bool initialDownload = false,
        TimeSpan? lockWait = null)
    {
        // An initial download waits for the lock without a bound. Every other run waits
        // at most lockWait (no wait when not given) and is skipped if the lock is still held.
        if (initialDownload)
            await _lock.WaitAsync(ct);
        else if (!await _lock.WaitAsync(lockWait ?? TimeSpan.Zero, ct))
        {
            _logger.LogInformation("Planned sync run skipped — another run is already in progress");
            return null;
        }
        try
        {
            // One id per run, so every line's log entries in this run can be found together.
            var correlationId = Guid.NewGuid();

            // Which syncer handles a job's entity set. Comparison is case-insensitive;
            // when several syncers declare the same set, the first registered one wins.
            var candidates = _syncers
                .GroupBy(s => s.EntitySet, StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Only logged; duplicate registrations never stop the run, the first one simply wins.
            var ambiguous = candidates.Where(g => g.Count() > 1).ToList();
            foreach (var g in ambiguous)
            {
                _logger.LogWarning(
                    "Multiple syncers registered for EntitySet {EntitySet}; using {Winner}, ignoring {Losers}",
                    g.Key,
                    g.First().GetType().FullName,
                    string.Join(", ", g.Skip(1).Select(s => s.GetType().FullName)));
            }

            // Keys are the grouped entity set names, so no key repeats and ToDictionary cannot
            // throw on duplicates.
            var byEntitySet = candidates.ToDictionary(
                g => g.Key,
                g => g.First(),
                StringComparer.OrdinalIgnoreCase);

            var runs = new List<PlannedEntityRun>();

            // JobOrder sorts first and Sequence breaks ties; a plan with equal pairs keeps its
            // given order, since OrderBy is stable.
            foreach (var planned in plan.OrderBy(p => p.JobOrder).ThenBy(p => p.Sequence))
            {
                // Cancellation is checked only between lines; a syncer already running sees the
                // token through its own call.
                ct.ThrowIfCancellationRequested();
                var startedUtc = DateTime.UtcNow;

                // The lookup is case-insensitive, so a job line naming an entity set in another
                // case still finds its syncer.
                if (!byEntitySet.TryGetValue(planned.EntitySet, out var syncer))
                {
                    // BC asked for an entity set this build has no syncer for; the line
                    // is recorded as unsupported and the rest of the job runs.
                    _logger.LogWarning(
                        "BC job {Job} lists entity set {EntitySet} (sequence {Seq}) but this " +
                        "build has no syncer for it; the line was skipped and the rest of the " +
                        "job ran.",
                        planned.JobCode, planned.EntitySet, planned.Sequence);
                    runs.Add(new PlannedEntityRun(
                        planned,
                        SyncEntityResult.UnsupportedEntitySet(planned.EntitySet, UnsupportedEntitySetError),
                        startedUtc,
                        DateTime.UtcNow));
                    // An unsupported line never opens a scope and never stops the lines after it.
                    continue;
                }

                try
                {
                    // A fresh scope per line, so scoped services such as a database context are
                    // never shared between syncers and are disposed when the line ends.
                    using var scope = _scopeFactory.CreateScope();
                    var context = new SyncContext(companyId, correlationId, scope.ServiceProvider, planned.BatchSize, initialDownload);

                    // A syncer that reports failure in its result is recorded as returned; only an
                    // exception reaches the catch below.
                    var result = await syncer.SyncAsync(context, ct);
                    runs.Add(new PlannedEntityRun(planned, result, startedUtc, DateTime.UtcNow));

                    if (result.Success)
                        _logger.LogInformation(
                            "Synced {Entity} ({EntitySet}, seq {Seq}, batch {Batch}): {Ins} inserted, {Upd} updated, {Skip} skipped {Correlation}",
                            result.EntityName, planned.EntitySet, planned.Sequence, planned.BatchSize,
                            result.Inserted, result.Updated, result.Skipped, correlationId);
                    else
                        _logger.LogWarning(
                            "Sync failed for {Entity} ({EntitySet}): {Error} {Correlation}",
                            result.EntityName, planned.EntitySet, result.Error, correlationId);
                }
                catch (Exception ex)
                {
                    // The exception is caught per line so one failing syncer does not stop the
                    // rest of the job; cancellation thrown inside a syncer is caught here too.
                    _logger.LogError(ex, "Sync threw for {EntitySet} {Correlation}", planned.EntitySet, correlationId);
                    // The failed result carries the syncer's own entity name.
                    runs.Add(new PlannedEntityRun(planned, SyncEntityResult.Failed(syncer.EntityName, ex), startedUtc, DateTime.UtcNow));
                }
            }

            // One entry per plan line, unsupported and failed lines included, in the order they
            // ran.
            return runs;
        }
        finally { _lock.Release(); }
    }
}
