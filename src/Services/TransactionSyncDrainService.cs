using BRARATIA.App.Services.Sync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Drains pending transactions to BC whenever connectivity returns. Subscribes to
/// <see cref="IConnectivityService.Changed"/> rather than polling, so there is no timer to
/// leak and the drain reacts immediately when the BC server comes back.
///
/// Always runs through the unified control-plane sweep (Reconnect trigger) so a returning
/// tenant uploads both sales AND master-data edits, not just sales.
/// </summary>
public class TransactionSyncDrainService : BackgroundService
{
    private readonly IConnectivityService _connectivity;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<TransactionSyncDrainService> _logger;
    /// <summary>
    /// Zero when idle, one while a sweep runs. Swapped atomically so a startup drain and a
    /// reconnect drain racing on different threads never run two sweeps at once.
    /// </summary>
    private int _draining;

    public TransactionSyncDrainService(
        IConnectivityService connectivity,
        IServiceScopeFactory scopeFactory,
        ILogger<TransactionSyncDrainService> logger)
    {
        _connectivity = connectivity;
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    protected override Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _connectivity.Changed += OnConnectivityChanged;
        // Unsubscribes on shutdown so the connectivity service stops calling into a stopped host.
        stoppingToken.Register(() => _connectivity.Changed -= OnConnectivityChanged);

        // Drain anything queued while the app was closed.
        if (_connectivity.IsOnline)
        {
            // Fire-and-forget so ExecuteAsync returns at once and host startup is not held up by
            // the upload.
            _ = DrainAsync(SyncRunTrigger.Startup, stoppingToken);
        }

        return Task.CompletedTask;
    }

    private void OnConnectivityChanged(BcConnectionStatus status)
    {
        if (status == BcConnectionStatus.Connected)
        {
            // Uses no token, so a reconnect sweep is not cut short by the host's stopping token.
            _ = DrainAsync(SyncRunTrigger.Reconnect, CancellationToken.None);
        }
    }

    private async Task DrainAsync(SyncRunTrigger trigger, CancellationToken ct)
    {
        // Returns early rather than queueing, so a transition during a sweep is dropped. The next
        // transition picks up the work.
        if (Interlocked.Exchange(ref _draining, 1) == 1)
        {
            return; // a sweep is already running
        }

        _logger.LogInformation("Upload sweep triggered by {Trigger} (online={Online}).", trigger, _connectivity.IsOnline);

        try
        {
            // A new scope per sweep gives the sync service a fresh scoped DbContext instead of one
            // held for the app's lifetime.
            using var scope = _scopeFactory.CreateScope();
            var sync = scope.ServiceProvider.GetRequiredService<IControlPlaneSyncService>();
            var result = await sync.RunAsync(trigger, ct);

            _logger.LogInformation(
                "Upload sweep finished in {Mode} mode: {Count} list(s) run, success={Success}.",
                result.Mode,
                result.EntitiesRun,
                result.Success);
        }
        catch (Exception ex)
        {
            // Logged and swallowed because nothing awaits this task, so an exception here would
            // otherwise go unobserved.
            _logger.LogWarning(ex, "Upload sweep failed; will retry on the next connectivity transition.");
        }
        finally
        {
            // Released in finally so a failed or cancelled sweep cannot leave the guard set and
            // block every later drain.
            Interlocked.Exchange(ref _draining, 0);
        }
    }
}
