/*
 * Retries, in the background, every ship-to row that still has a PendingOperation, calling
 * IShipToPushService.TryPushAsync on each in turn. A drain starts once at startup when online,
 * after each poll delay when online, and whenever connectivity changes to Connected. The poll
 * delay is read from the control-plane sync service on each loop, falling back to the last value
 * read or the bootstrap interval. An int flag swapped with Interlocked lets only one drain run at
 * a time; overlapping requests return at once instead of waiting.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Background drain for ship-to pushes that didn't happen while online.
///
/// Polls on the control-plane sync cadence so a missed disconnect/reconnect
/// transition is still recovered. Connectivity transitions run an
/// immediate drain too.
/// </summary>
public class ShipToSyncDrainService : BackgroundService
{
    private readonly IConnectivityService _connectivity;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<ShipToSyncDrainService> _logger;
    /// <summary>
    /// 0 when idle, 1 while a drain runs; changed only through Interlocked.Exchange so the event
    /// handler and the poll loop cannot both start a drain.
    /// </summary>
    private int _draining;

    public ShipToSyncDrainService(
        IConnectivityService connectivity,
        IServiceScopeFactory scopeFactory,
        ILogger<ShipToSyncDrainService> logger)
    {
        _connectivity = connectivity;
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _connectivity.Changed += OnConnectivityChanged;
        // Detaching the handler when the host stops keeps connectivity events from starting drains
        // in a stopped service.
        stoppingToken.Register(() => _connectivity.Changed -= OnConnectivityChanged);

        // Best-effort catch-up on app start.
        if (_connectivity.IsOnline)
        {
            // Not awaited, so the poll loop starts at once; a drain requested while this one runs
            // returns immediately.
            _ = DrainAsync(stoppingToken);
        }

        // The last interval read successfully, used when a later read fails; null until the first
        // read succeeds.
        TimeSpan? lastDelay = null;
        while (!stoppingToken.IsCancellationRequested)
        {
            TimeSpan delay;
            try
            {
                delay = await CurrentIntervalAsync(stoppingToken);
                await Task.Delay(delay, stoppingToken);
                lastDelay = delay;
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception ex)
            {
                // A failure reading the interval keeps polling on the last known cadence, or on the
                // bootstrap one when none has been read yet.
                _logger.LogWarning(ex, "Ship-to drain could not read the poll interval; using the previous interval.");
                try
                {
                    await Task.Delay(lastDelay ?? ControlPlaneSyncService.BootstrapPollInterval, stoppingToken);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
            }

            if (_connectivity.IsOnline)
            {
                await DrainAsync(stoppingToken);
            }
        }
    }

    /// <summary>Poll cadence from the control-plane sync schedule.</summary>
    private async Task<TimeSpan> CurrentIntervalAsync(CancellationToken ct)
    {
        // A new scope per read lets a scoped control-plane service be resolved from this
        // long-lived hosted service.
        using var scope = _scopeFactory.CreateScope();
        var controlPlane = scope.ServiceProvider.GetRequiredService<IControlPlaneSyncService>();
        return await controlPlane.GetPollIntervalAsync(ct);
    }

    private void OnConnectivityChanged(BcConnectionStatus status)
    {
        if (status == BcConnectionStatus.Connected)
        {
            // Uses CancellationToken.None, so a drain started by a connectivity event is not
            // cancelled by host shutdown.
            _ = DrainAsync(CancellationToken.None);
        }
    }

    private async Task DrainAsync(CancellationToken ct)
    {
        if (Interlocked.Exchange(ref _draining, 1) == 1)
        {
            return;
        }

        try
        {
            // The context and push service come from one scope, so both are disposed together when
            // this drain ends.
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var push = scope.ServiceProvider.GetRequiredService<IShipToPushService>();

            var pending = await db.ShipToAddresses
                .Where(s => s.PendingOperation != null)
                .ToListAsync(ct);

            foreach (var s in pending)
            {
                // Rows are pushed one at a time; TryPushAsync catches its own exceptions, so one
                // failing row does not stop the rest.
                await push.TryPushAsync(s, ct);
            }

            if (pending.Count > 0)
            {
                _logger.LogInformation(
                    "Ship-to drain processed {Count} pending record(s) on reconnect.",
                    pending.Count);
            }
        }
        catch (Exception ex)
        {
            // Failures here come from creating the scope or loading the pending rows; the poll
            // loop still starts a new drain on its next tick.
            _logger.LogWarning(ex, "Ship-to drain failed; will retry on the next connectivity transition.");
        }
        finally
        {
            // Reset in finally so a failed drain never leaves the flag set and blocks every later
            // drain.
            Interlocked.Exchange(ref _draining, 0);
        }
    }
}
