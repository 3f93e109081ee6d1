using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Queue+drain: when the back-office comes back online, retry every queued-but-unsynced drawer
/// movement and every failed order — a timer covers the case where BC is up but we weren't
/// notified, and the Online transition pokes it immediately. This is how a Cash Drop queued
/// under the old per-operation model finally reaches BC once multi-stage cash drops are live,
/// and how an order that previously hit the row-lock wall retries once that leaf is fixed.
///
/// The push services are idempotent (anything already stamped is a no-op), so overlapping runs
/// and redundant ticks are harmless. <see cref="_draining"/> just avoids piling concurrent
/// drains onto a slow back-office.
/// </summary>
public class DrawerSyncDrainService : BackgroundService
{
    private readonly IConnectivityService _connectivity;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<DrawerSyncDrainService> _logger;
    private int _draining;

    // The cadence is not a constant: it comes from BC (DrawerSyncPollIntervalSeconds). The
    // service re-reads it before each wait, so a BC-side change is picked up within one drain
    // cycle without a restart.

    public DrawerSyncDrainService(IConnectivityService connectivity,
        IServiceScopeFactory scopeFactory, ILogger<DrawerSyncDrainService> logger)
    {
        _connectivity = connectivity;
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _connectivity.Changed += OnConnectivityChanged;
        // Unsubscribes on shutdown so the singleton connectivity service stops calling into a
        // stopped service.
        stoppingToken.Register(() => _connectivity.Changed -= OnConnectivityChanged);

        // Fire-and-forget so the first drain does not delay reading the interval and starting the
        // timer; the _draining flag keeps it from overlapping the first tick.
        if (_connectivity.IsOnline)
            _ = DrainAsync(stoppingToken);

        var interval = await CurrentIntervalAsync(ControlPlaneSyncService.BootstrapPollInterval, stoppingToken);
        _logger.LogInformation("Drawer drain timer started; retrying queued entries every {Seconds}s per BC.",
            interval.TotalSeconds);

        while (!stoppingToken.IsCancellationRequested)
        {
            // Cancellation during the wait is the normal shutdown path, so it ends the loop
            // instead of surfacing as a failure.
            try { await Task.Delay(interval, stoppingToken); }
            catch (OperationCanceledException) { break; }

            if (_connectivity.IsOnline)
                await DrainAsync(stoppingToken);

            // Re-read after every pass so a BC-driven change applies on the next cycle.
            var next = await CurrentIntervalAsync(interval, stoppingToken);
            if (next != interval)
            {
                _logger.LogInformation("Drawer drain interval changed by BC: {Old}s -> {New}s.",
                    interval.TotalSeconds, next.TotalSeconds);
                interval = next;
            }
        }
    }

    private async Task<TimeSpan> CurrentIntervalAsync(TimeSpan fallback, CancellationToken ct)
    {
        try
        {
            // Transient scope to read the singleton control plane's BC-delivered value.
            using var scope = _scopeFactory.CreateScope();
            // A fresh scope per read keeps scoped dependencies from living as long as this singleton.
            return await scope.ServiceProvider.GetRequiredService<IControlPlaneSyncService>().GetPollIntervalAsync(ct);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // A failed read keeps the timer running on the interval it had.
            _logger.LogWarning(ex, "Drawer drain could not read the poll interval; keeping {Seconds}s.", fallback.TotalSeconds);
            return fallback;
        }
    }

    private void OnConnectivityChanged(BcConnectionStatus status)
    {
        if (status == BcConnectionStatus.Connected)
            _ = DrainAsync(CancellationToken.None);
    }

    /// <summary>Drawer movements first, then Cash Drops — in creation order — then order payments.</summary>
    internal static IQueryable<LocalDrawerEntry> PendingDrawerEntries(BraratiaDbContext db) =>
        db.LocalDrawerEntries
            .Where(e => !e.SyncedToBC && (e.DocumentType == "Starting Amount" ||
                                          e.DocumentType == "Add to Drawer" ||
                                          e.DocumentType == "Removed from Drawer" ||
                                          e.DocumentType == "Closing Amount"))
            .OrderBy(e => e.CreatedAt);

    // _Stage= is dead since multi-stage cash drops: REDUCE -> "Safe Drop", CLOSE ->
    // "Bank Drop", never _Stage=REDUCE. Matching it left completed drops permanently un-synced.
    internal static IQueryable<LocalDrawerEntry> PendingDrops(BraratiaDbContext db) =>
        db.LocalDrawerEntries
            .Where(e => !e.SyncedToBC && e.UploadFailedAt == null
                && (e.DocumentType == "Safe Drop" ||
                    e.DocumentType == "Bank Drop"))
            .OrderBy(e => e.CreatedAt);

    private async Task DrainAsync(CancellationToken ct)
    {
        // Exchange sets the flag and returns the old value in one step, so a second caller (timer,
        // connectivity event or startup kick) that finds 1 returns at once instead of running a
        // parallel drain.
        if (Interlocked.Exchange(ref _draining, 1) == 1)
            return;
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var cashDropPush = scope.ServiceProvider.GetRequiredService<ICashDropPushService>();
            var drawerEntryPush = scope.ServiceProvider.GetRequiredService<IDrawerEntryPushService>();

            // Materialized before pushing, so the pushes can update these same rows without
            // iterating a live query.
            var pendingEntries = await PendingDrawerEntries(db).ToListAsync(ct);
            foreach (var entry in pendingEntries)
                await drawerEntryPush.TryPushAsync(entry, ct);
            if (pendingEntries.Count > 0)
                _logger.LogInformation("Drawer entry drain processed {Count} unsynced entry(ies).", pendingEntries.Count);

            // Drops are queried only after the drawer entries are pushed, giving the
            // movements-then-drops order the summary describes.
            var pendingDrops = await PendingDrops(db).ToListAsync(ct);
            foreach (var drop in pendingDrops)
                await cashDropPush.TryPushAsync(drop, ct);
            if (pendingDrops.Count > 0)
                _logger.LogInformation("Cash Drop drain processed {Count} unsynced entry(ies).", pendingDrops.Count);

            // A payment junction-push that hit the 20-minute cross-table lock wait stops trying
            // and waits for this drain.
            var paymentsSent = await scope.ServiceProvider.GetRequiredService<ICustomerOrderService>().SendWaitingPaymentsAsync(ct);
            if (paymentsSent > 0)
                _logger.LogInformation("Order payment drain sent {Count} payment(s) that were waiting for their shift.", paymentsSent);
        }
        catch (Exception ex)
        {
            // Any failure ends the whole pass, including the drops and payments not yet reached;
            // they are picked up on the next tick.
            _logger.LogWarning(ex, "Drawer drain failed; will retry on the next tick or connectivity transition.");
        }
        finally
        {
            // Cleared in finally so a thrown drain still lets the next tick or Online transition
            // run; leaving it at 1 would stop every later drain.
            Interlocked.Exchange(ref _draining, 0);
        }
    }
}
