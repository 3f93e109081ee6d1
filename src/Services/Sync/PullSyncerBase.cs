/*
 * Pulls one entity type from a remote API into a local EF Core table, page by page, and records
 * progress in a per-entity SyncState row. SyncAsync reads the stored cursor and any saved resume
 * link, then fetches the first page, retrying without the extra filter if the server rejects it.
 * It then loops through ApplyPageAsync, which upserts each row matched by SystemId or business
 * key. Page and time limits can stop the loop, and the next link, drain start and highest modified
 * time are kept in local settings so a later run resumes mid-drain. A complete drain advances the
 * cursor, can reconcile or purge rows, runs the completion hooks and clears the resume keys.
 */
using System.Diagnostics;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// TEntity needs a parameterless constructor because ApplyPageAsync creates new rows with new
/// TEntity().
/// </summary>
public abstract class PullSyncerBase<TDto, TEntity> : IInitialDownloadTracking, IEntitySyncer, ILocalSyncData
    where TDto : PullDtoBase
    where TEntity : class, ISyncEntity, new()
{
    /// <summary>
    /// EntityName is the primary key of the SyncState row and part of every local settings key, so
    /// renaming it loses the cursor, scope and resume state.
    /// </summary>
    public abstract string EntityName { get; }
    public abstract string EntitySet { get; }
    protected abstract DbSet<TEntity> Set(BraratiaDbContext db);

    /// <summary>
    /// Business keys are grouped case-insensitively within a page, so two rows whose keys differ
    /// only in case count as duplicates and only the later one is applied.
    /// </summary>
    protected abstract string BusinessKeyOf(TDto dto);
    /// <summary>
    /// Used as the fallback when no local row has the incoming SystemId, and again after a
    /// KeysMatch failure has deleted the old row.
    /// </summary>
    protected abstract Task<TEntity?> MatchByBusinessKeyAsync(BraratiaDbContext db, TDto dto, CancellationToken ct);
    protected abstract void Apply(TEntity entity, TDto dto);

    /// <summary>
    /// Deletes every row in one statement without loading or tracking them, and returns the number
    /// deleted; the SyncState row and settings keys stay.
    /// </summary>
    public Task<int> ClearLocalDataAsync(BraratiaDbContext db, CancellationToken ct)
        => Set(db).ExecuteDeleteAsync(ct);

    public Task<int> CountLocalDataAsync(BraratiaDbContext db, CancellationToken ct)
        => Set(db).CountAsync(ct);

    public SyncDirection Direction => SyncDirection.Pull;
    public Type LocalEntityType => typeof(TEntity);

    protected virtual string ApiEntitySet => EntitySet;
    /// <summary>
    /// When true, a complete run that inserted or updated at least one row deletes every row whose
    /// SystemId is null.
    /// </summary>
    protected virtual bool PurgesDevSeed => false;
    /// <summary>
    /// When false, settings stay null, so there is no scope tracking and no resume link, and the
    /// cursor passed to the API is always null, so each run reads the whole list.
    /// </summary>
    protected virtual bool UseDeltaSync => true;
    /// <summary>
    /// Takes effect only together with UseDeltaSync false, since only a full list shows which local
    /// rows are gone.
    /// </summary>
    protected virtual bool ReconcilesFullSet => false;
    /// <summary>
    /// ApplyKeys runs only on newly created entities, before Apply; KeysMatch returning false makes
    /// ApplyPageAsync delete the existing row and rebuild it.
    /// </summary>
    protected virtual void ApplyKeys(TEntity entity, TDto dto) { }
    protected virtual bool KeysMatch(TEntity existing, TDto dto) => true;

    /// <summary>
    /// Rejected rows are not applied but are counted as skipped.
    /// </summary>
    protected virtual bool Accept(TDto dto) => true;
    protected virtual Task PrepareAsync(BraratiaDbContext db, CancellationToken ct) => Task.CompletedTask;
    protected virtual Task<string?> BuildExtraFilterAsync(SyncContext ctx, BraratiaDbContext db, CancellationToken ct)
        => Task.FromResult<string?>(null);
    /// <summary>
    /// Returning false leaves the fields and SystemModifiedAt unchanged, still copies the SystemId,
    /// and counts the row as skipped.
    /// </summary>
    protected virtual bool ShouldApply(TEntity existing, TDto dto) => true;
    /// <summary>
    /// Returning false ends the run as a success with zero counts, without any API call.
    /// </summary>
    protected virtual Task<bool> HasWorkAsync(BraratiaDbContext db, CancellationToken ct) => Task.FromResult(true);

    /// <summary>
    /// Assigned at the start of each run's try block and left null before the first run, so hooks
    /// can rely on it only during a sync.
    /// </summary>
    protected SyncContext Context { get; private set; } = null!;
    /// <summary>
    /// False after the fallback to an unfiltered pull, and also when a resumed drain's stored scope
    /// was empty.
    /// </summary>
    protected bool PulledWithExtraFilter { get; private set; }

    /// <summary>
    /// Decides whether a 400 came from the extra filter by taking its first space-separated word as
    /// the field name and looking for it in the error message. Example: filter "locationCode eq
    /// 'X'" gives "locationCode", and a 400 message containing "LOCATIONCODE" matches. Any other
    /// status, or a blank filter, returns false so the exception propagates.
    /// </summary>
    internal static bool IsFilterRejection(HttpRequestException ex, string? extraFilter)
    {
        if (string.IsNullOrWhiteSpace(extraFilter) || ex.StatusCode != System.Net.HttpStatusCode.BadRequest) return false;
        var field = extraFilter.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries)[0];
        return ex.Message.Contains(field, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Both completion hooks run only after a complete drain, this one first; it receives the
    /// deduplicated DTOs applied during this run only, not those applied by earlier runs of a
    /// resumed drain.
    /// </summary>
    protected virtual Task OnSyncCompletedAsync(BraratiaDbContext db, List<TDto> syncedDtos, ILogger logger, CancellationToken ct)
        => Task.CompletedTask;

    protected virtual Task OnSyncCompletedAsync(SyncContext ctx, BraratiaDbContext db, ILogger logger, CancellationToken ct)
        => Task.CompletedTask;

    public async Task<SyncEntityResult> SyncAsync(SyncContext ctx, CancellationToken ct)
    {
        // The same context instance holds both the SyncState row and the entity rows, so each
        // SaveChangesAsync persists whatever is pending in both.
        var db = ctx.Services.GetRequiredService<BraratiaDbContext>();
        var api = ctx.Services.GetRequiredService<IBcApiClient>();
        var logger = ctx.Services.GetRequiredService<ILoggerFactory>().CreateLogger($"{EntityName}Syncer");

        // A missing company fails the run before the state row is touched.
        if (string.IsNullOrEmpty(ctx.CompanyId))
            return SyncEntityResult.Failed(EntityName, "No company selected — cannot pull");

        var state = await db.SyncStates.FindAsync(new object[] { EntityName }, ct);
        if (state == null)
        {
            state = new SyncState { EntityName = EntityName };
            db.SyncStates.Add(state);
        }
        state.Status = SyncStatus.Running;
        state.LastRunUtc = DateTime.UtcNow;
        // Running status is saved before any remote call, so a run that dies outright leaves
        // Running with a fresh LastRunUtc.
        await db.SaveChangesAsync(ct);

        try
        {
            Context = ctx;

            if (!await HasWorkAsync(db, ct))
            {
                state.Status = SyncStatus.Idle;
                state.LastSuccessUtc = DateTime.UtcNow;
                // ??= keeps the first completion time; later runs never move it.
                state.InitialCompletedUtc ??= state.LastSuccessUtc;
                state.RecordCount = await Set(db).CountAsync(ct);
                state.LastErrorReference = null;
                await db.SaveChangesAsync(ct);
                return SyncEntityResult.Ok(EntityName, 0, 0, 0);
            }

            await PrepareAsync(db, ct);

            var extraFilter = await BuildExtraFilterAsync(ctx, db, ct);

            // settings is null when delta sync is off or no settings service is registered, which
            // disables scope and resume tracking together.
            var settings = UseDeltaSync ? ctx.Services.GetService<ILocalSettingsService>() : null;
            var scopeKey = $"sync.scope.{EntityName}";
            var priorScope = settings is null ? null : await settings.GetAsync(scopeKey);
            // Null and empty filters compare equal. Example: prior "" and new null is unchanged,
            // while prior "" and new "x eq 1" is a change, so the cursor is dropped and the
            // history is read again under the new filter.
            var scopeChanged = settings is not null
                && !string.Equals(priorScope ?? string.Empty, extraFilter ?? string.Empty, StringComparison.Ordinal);
            if (scopeChanged && state.LastCursor is not null)
                logger.LogInformation("Delta pull '{Entity}': scope changed from '{Old}' to '{New}'; restarting from the beginning",
                    EntityName, priorScope, extraFilter);
            var cursor = UseDeltaSync && !scopeChanged ? state.LastCursor : null;

            var limits = ctx.Services.GetService<PullLimits>() ?? PullLimits.Default;
            // An initial download lifts the page and time limits.
            if (ctx.InitialDownload) limits = limits.Unbounded();
            var resumeLinkKey = $"sync.resume.link.{EntityName}";
            var resumeStartKey = $"sync.resume.started.{EntityName}";
            var resumeMaxKey = $"sync.resume.max.{EntityName}";
            // A stored resume link is ignored after a scope change, because it continues a query
            // built with the old filter.
            var midDrain = settings is not null && !scopeChanged ? await settings.GetAsync(resumeLinkKey) : null;
            var resuming = !string.IsNullOrEmpty(midDrain);
            // The original drain start is kept across runs, so the final cursor covers changes
            // made while a drain spans several runs; a missing or unparseable value falls back to
            // now.
            var drainStarted = resuming ? PullCursor.Parse(await settings!.GetAsync(resumeStartKey)) ?? DateTime.UtcNow : DateTime.UtcNow;
            var maxSeen = resuming ? PullCursor.Parse(await settings!.GetAsync(resumeMaxKey)) : null;
            var scopeUsed = extraFilter;

            DeltaResult<TDto> page;
            if (resuming)
            {
                logger.LogInformation("Delta pull '{Entity}': resuming an unfinished drain", EntityName);
                // A resumed link continues the query built with the prior scope, so that scope is
                // what gets recorded.
                scopeUsed = string.IsNullOrEmpty(priorScope) ? null : priorScope;
                page = await api.GetDeltaNextAsync<TDto>(midDrain!, ctx.BatchSize, ct);
            }
            else
            {
            try
            {
                page = await api.GetDeltaAsync<TDto>(ctx.CompanyId, ApiEntitySet, cursor, ctx.BatchSize, extraFilter, ct);
            }
            catch (HttpRequestException ex) when (IsFilterRejection(ex, extraFilter))
            {
                logger.LogWarning("Delta pull '{Entity}': BC rejected the filter '{Filter}'; retrying unfiltered", EntityName, extraFilter);
                // With scopeUsed null, the empty scope is stored at the end. The next run then sees a
                // scope change, but when BC rejects the filter again it lands here and carries on
                // from the cursor and resume link of the unfiltered run before it.
                scopeUsed = null;
                // The stored resume link is reused only when the prior scope was empty, meaning it
                // came from an unfiltered query; otherwise the unfiltered pull starts fresh.
                midDrain = settings is not null && string.IsNullOrEmpty(priorScope) ? await settings.GetAsync(resumeLinkKey) : null;
                if (!string.IsNullOrEmpty(midDrain))
                {
                    drainStarted = PullCursor.Parse(await settings!.GetAsync(resumeStartKey)) ?? drainStarted;
                    maxSeen = PullCursor.Parse(await settings!.GetAsync(resumeMaxKey));
                    page = await api.GetDeltaNextAsync<TDto>(midDrain, ctx.BatchSize, ct);
                }
                else
                {
                    // When the prior scope was empty, the cursor of the earlier unfiltered run is
                    // restored even if the scope check had cleared it.
                    if (settings is not null && string.IsNullOrEmpty(priorScope)) cursor = state.LastCursor;
                    page = await api.GetDeltaAsync<TDto>(ctx.CompanyId, ApiEntitySet, cursor, ctx.BatchSize, null, ct);
                }
            }
            }

            PulledWithExtraFilter = scopeUsed is not null;

            int ins = 0, upd = 0, skipped = 0, pages = 0;
            var synced = new List<TDto>();
            var sw = Stopwatch.StartNew();
            bool complete = false;

            // Each page is applied and saved before the next one is fetched.
            while (true)
            {
                var (i, u, s, applied) = await ApplyPageAsync(db, page, ct);
                ins += i; upd += u; skipped += s;
                synced.AddRange(applied);

                // maxSeen carries the highest SystemModifiedAt across pages, including pages
                // applied by earlier runs of a resumed drain.
                var pageMax = page.MaxSystemModifiedAt;
                if (pageMax.HasValue && (!maxSeen.HasValue || pageMax.Value > maxSeen.Value))
                    maxSeen = pageMax.Value;

                pages++;

                if (string.IsNullOrEmpty(page.NextLink)) { complete = true; break; }

                // Resume state is written after every applied page that has a next link, so an
                // interrupted run restarts at the following page instead of reapplying earlier
                // ones.
                if (settings is not null)
                    await SaveResumeAsync(settings, resumeLinkKey, resumeStartKey, resumeMaxKey, page.NextLink, drainStarted, maxSeen);

                // Limits are checked after the link is saved. Example: with MaxPages 5 the loop
                // applies five pages and stops, and the sixth page's link is already stored.
                if (pages >= limits.MaxPages || sw.Elapsed >= limits.MaxDuration)
                {
                    midDrain = page.NextLink;
                    break;
                }
                page = await api.GetDeltaNextAsync<TDto>(page.NextLink, ctx.BatchSize, ct);
            }

            var reconcileRemoved = 0;
            if (!complete)
            {
                // A full pull has no settings and therefore no resume link, so the next run starts
                // from the first page again.
                if (!UseDeltaSync)
                    logger.LogWarning("Full pull '{Entity}': stopped after {Pages} page(s) before the list ended; nothing was removed this run", EntityName, pages);
                else if (settings is not null)
                    logger.LogInformation("Delta pull '{Entity}': stopped after {Pages} page(s); the rest follows next run", EntityName, pages);
            }
            else
            {
                if (ReconcilesFullSet && !UseDeltaSync)
                {
                    // Only SystemIds applied in this run count as present, so local rows whose
                    // incoming DTO was rejected by Accept or lost deduplication are removed too;
                    // rows with a null SystemId are never touched.
                    var currentSystemIds = synced.Select(d => d.SystemId).ToHashSet();

                    var stale = await Set(db)
                        .Where(e => e.SystemId != null && !currentSystemIds.Contains(e.SystemId.Value))
                        .ToListAsync(ct);

                    if (stale.Count > 0)
                    {
                        Set(db).RemoveRange(stale);
                        await db.SaveChangesAsync(ct);
                        reconcileRemoved = stale.Count;
                        logger.LogInformation("Reconciled {Entity}: removed {Count} stale row(s) no longer present in BC",
                            EntityName, reconcileRemoved);
                    }
                }

                // If no page carried a modified time, the cursor keeps its old value. A full pull
                // stores the time as a UTC round-trip string, but never sends it, because its
                // cursor argument is always null.
                if (maxSeen.HasValue)
                    state.LastCursor = UseDeltaSync
                        ? PullCursor.Next(maxSeen.Value, drainStarted, limits.CursorOverlap)
                        : DateTime.SpecifyKind(maxSeen.Value, DateTimeKind.Utc).ToString("O");

                // The purge runs after reconciliation, and only when this run changed data.
                if (PurgesDevSeed && ins + upd > 0)
                    await PurgeDevSeedAsync(db, logger, ct);

                await OnSyncCompletedAsync(db, synced, logger, ct);
                await OnSyncCompletedAsync(ctx, db, logger, ct);

                // The keys are cleared only after both hooks succeed; if a hook throws, the next
                // run starts again from the last saved link.
                if (settings is not null)
                {
                    await settings.RemoveAsync(resumeLinkKey);
                    await settings.RemoveAsync(resumeStartKey);
                    await settings.RemoveAsync(resumeMaxKey);
                }
            }

            // Only a full pull cut short counts as Stopped; an incomplete delta pull is Idle
            // because its resume link carries on, and LastSuccessUtc is not updated when stopped.
            var stopped = !complete && !UseDeltaSync;
            state.Status = stopped ? SyncStatus.Stopped : SyncStatus.Idle;
            if (!stopped) state.LastSuccessUtc = DateTime.UtcNow;
            state.LastError = stopped
                ? "Stopped at the pull limit before the whole list was read, so nothing was removed. It runs again on the next cycle."
                : null;
            state.BcRefusal = null;
            state.LastErrorReference = null;
            if (complete) state.InitialCompletedUtc ??= state.LastSuccessUtc;
            state.RecordCount = await Set(db).CountAsync(ct);
            await db.SaveChangesAsync(ct);
            // The scope is stored after the state is saved and reflects the query actually run, so
            // a fallback to unfiltered stores an empty scope.
            if (settings is not null) await settings.SetAsync(scopeKey, scopeUsed ?? string.Empty);

            logger.LogInformation("Synced {Entity}: {Ins} inserted, {Upd} updated, {Skip} skipped, {Pages} page(s), complete={Complete}, cursor->{Cursor}",
                EntityName, ins, upd, skipped, pages, complete, state.LastCursor);

            return stopped
                ? SyncEntityResult.StoppedAtLimit(EntityName,
                    "Stopped at the pull limit before the whole list was read, so nothing was removed. It runs again on the next cycle.",
                    ins, upd, skipped)
                : SyncEntityResult.Ok(EntityName, ins, upd, skipped);
        }
        catch (Exception ex)
        {
            var denial = BcAccessDenied.Find(ex);
            var cause = denial?.Message ?? ex.InnerException?.Message ?? ex.Message;
            var refusal = BcRefusal.From(ex);
            // The returned detail prefers the access-denied message; otherwise, when an
            // HttpRequestException with a status carries refusal text, it becomes "HTTP 400: ..."
            // style text, and failing both it is the cause.
            var detail = denial is null && refusal is not null && ex is HttpRequestException http && http.StatusCode is { } httpStatus
                ? RefusalText((int)httpStatus, refusal)
                : cause;
            // The reference id is stored, logged and returned together, so a reported failure can
            // be matched to its log entry.
            var debug = denial?.ReferenceId ?? BcAccessDenied.NewReferenceId();
            var status = FailureStatus(ex);
            logger.LogError(ex, "Sync of {Entity} ({EntitySet}) failed. Reference {Reference}. HTTP status {Status}. BC response {BcResponse}. {Error}",
                EntityName, EntitySet, debug, status?.ToString() ?? "none", refusal ?? "none", cause);

            // The status write has its own try, so a second failure here cannot replace the result
            // built from the original error.
            try
            {
                // Clearing the tracker drops unsaved changes from the failed run before the state
                // is reloaded; pages already saved stay in the table.
                db.ChangeTracker.Clear();
                var failed = await db.SyncStates.FindAsync(new object[] { EntityName }, ct);
                if (failed == null)
                {
                    failed = new SyncState { EntityName = EntityName };
                    db.SyncStates.Add(failed);
                }
                failed.Status = SyncStatus.Failed;
                failed.LastRunUtc = DateTime.UtcNow;
                // Both texts are cut to 2000 characters before storing.
                failed.LastError = cause.Length > 2000 ? cause[..2000] : cause;
                failed.BcRefusal = refusal is { Length: > 2000 } ? refusal[..2000] : refusal;
                failed.LastErrorReference = debug;
                await db.SaveChangesAsync(ct);
            }
            catch { /* best-effort status update */ }

            return new SyncEntityResult(EntityName, false, 0, 0, 0, detail, 0, false, debug);
        }
    }

    /// <summary>
    /// Walks the inner exception chain and returns the status of the first HttpRequestException
    /// that carries one, or null if none does.
    /// </summary>
    internal static int? FailureStatus(Exception ex)
    {
        for (Exception? e = ex; e is not null; e = e.InnerException)
            if (e is HttpRequestException { StatusCode: { } status })
                return (int)status;
        return null;
    }

    internal static string RefusalText(int statusCode, string bcMessage) => $"HTTP {statusCode}: {bcMessage}";

    /// <summary>
    /// Times are written as UTC round-trip strings, which PullCursor.Parse reads back on resume;
    /// the max key is written only once a maximum is known.
    /// </summary>
    private static async Task SaveResumeAsync(ILocalSettingsService settings, string linkKey, string startedKey, string maxKey,
        string nextLink, DateTime drainStarted, DateTime? maxSeen)
    {
        await settings.SetAsync(linkKey, nextLink);
        await settings.SetAsync(startedKey, DateTime.SpecifyKind(drainStarted, DateTimeKind.Utc).ToString("O"));
        if (maxSeen.HasValue)
            await settings.SetAsync(maxKey, DateTime.SpecifyKind(maxSeen.Value, DateTimeKind.Utc).ToString("O"));
    }

    private async Task<(int ins, int upd, int skip, List<TDto> applied)> ApplyPageAsync(BraratiaDbContext db, DeltaResult<TDto> page, CancellationToken ct)
    {
        // Rows with an empty SystemId are dropped along with rows Accept rejects.
        var items = page.Items.Where(d => Accept(d) && d.SystemId != Guid.Empty).ToList();

        var groups = items.GroupBy(d => BusinessKeyOf(d), StringComparer.OrdinalIgnoreCase);
        var deduped = groups.Select(g => g.Last()).ToList();

        // Example: a page of 10 rows with 2 rejected leaves 8, and two duplicate keys fold those 8
        // into 6 groups, so the skip count starts at 2 + 2 = 4.
        int ins = 0, upd = 0, skip = page.Items.Count - items.Count + (items.Count - deduped.Count);
        foreach (var dto in deduped)
        {
            // A row found by business key instead of SystemId has its SystemId overwritten by the
            // incoming one below.
            var existing = await Set(db).FirstOrDefaultAsync(e => e.SystemId == dto.SystemId, ct);
            if (existing is null)
                existing = await MatchByBusinessKeyAsync(db, dto, ct);

            if (existing is null)
            {
                var entity = new TEntity();
                ApplyKeys(entity, dto);
                Apply(entity, dto);
                // SystemId and SystemModifiedAt are set after Apply, so they hold the incoming
                // values whatever Apply assigns.
                entity.SystemId = dto.SystemId;
                entity.SystemModifiedAt = dto.SystemModifiedAt;
                Set(db).Add(entity);
                ins++;
                continue;
            }

            if (!KeysMatch(existing, dto))
            {
                Set(db).Remove(existing);
                // The delete is saved at once, so the business-key lookup that follows no longer
                // returns the removed row.
                await db.SaveChangesAsync(ct);
                var orphan = await MatchByBusinessKeyAsync(db, dto, ct);
                if (orphan is null)
                {
                    var rebuilt = new TEntity();
                    ApplyKeys(rebuilt, dto);
                    Apply(rebuilt, dto);
                    rebuilt.SystemId = dto.SystemId;
                    rebuilt.SystemModifiedAt = dto.SystemModifiedAt;
                    Set(db).Add(rebuilt);
                    ins++;
                }
                else
                {
                    Apply(orphan, dto);
                    orphan.SystemId = dto.SystemId;
                    orphan.SystemModifiedAt = dto.SystemModifiedAt;
                    upd++;
                }
                continue;
            }

            if (!ShouldApply(existing, dto))
            {
                existing.SystemId = dto.SystemId;
                skip++;
                continue;
            }

            Apply(existing, dto);
            existing.SystemId = dto.SystemId;
            existing.SystemModifiedAt = dto.SystemModifiedAt;
            upd++;
        }

        // Inserts and updates for the page are saved together here; rows deleted after a key
        // mismatch were saved earlier.
        await db.SaveChangesAsync(ct);
        return (ins, upd, skip, deduped);
    }

    private async Task PurgeDevSeedAsync(BraratiaDbContext db, ILogger logger, CancellationToken ct)
    {
        try
        {
            // The delete runs directly against the database; any failure is only logged, so a
            // completed sync still reports success.
            var purged = await Set(db).Where(e => e.SystemId == null).ExecuteDeleteAsync(ct);
            if (purged > 0)
                logger.LogInformation("Purged {Count} dev-seed {Entity} row(s) (null SystemId)", purged, EntityName);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Dev-seed purge for {Entity} skipped (likely FK-referenced by retained data)", EntityName);
        }
    }
}
