using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Background service that pushes offline-created customers to Business Central.
///
/// Why this exists
/// ---------------
/// Without it, the only thing that pushes a new Retail Customer to BC is the opportunistic
/// call right after the customer is saved. That works while the POS stays open and
/// connectivity holds, but fails in the common offline-first scenarios:
///   • cashier saves a new customer offline → reopens BRARATIA later,
///   • BRARATIA closes right after a save → the in-flight push is cancelled,
///     leaving the row pending.
///
/// Contract
/// --------
/// Triggers (each one calls the same idempotent <see cref="DrainAsync"/>):
///   1. Initial pass on app startup when online, fire-and-forget. Drains anything left over.
///   2. Connectivity transition to Online, fire-and-forget.
///
/// Each attempted row that fails stays pending — the next trigger re-tries it.
/// Never throws; failures are logged at Warning.
///
/// Concurrency
/// -----------
/// Only one drain pass runs at a time (guarded by <c>_draining</c>). Triggers arriving while
/// a pass runs are silently dropped.
/// </summary>
public class CustomerSyncDrainService : BackgroundService
{
    private readonly IConnectivityService _connectivity;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<CustomerSyncDrainService> _logger;

    /// <summary>
    /// Changed only through Interlocked, so connectivity events on any thread and the startup pass
    /// cannot run at the same time.
    /// </summary>
    private int _draining; // 0 = idle, 1 = drain in progress

    public CustomerSyncDrainService(
        IConnectivityService connectivity,
        IServiceScopeFactory scopeFactory,
        ILogger<CustomerSyncDrainService> logger)
    {
        _connectivity = connectivity;
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    protected override Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _connectivity.Changed += OnConnectivityChanged;
        // Unsubscribes on stop, so connectivity events no longer start passes through a service
        // the host has shut down.
        stoppingToken.Register(() => _connectivity.Changed -= OnConnectivityChanged);

        // Initial pass — drain anything the prior process left behind. Fire-and-forget:
        // we never block host startup on network reachability.
        if (_connectivity.IsOnline)
            _ = DrainAsync(stoppingToken);

        // Completes at once; the service's work is driven by events, not by a loop.
        return Task.CompletedTask;
    }

    private void OnConnectivityChanged(BcConnectionStatus status)
    {
        if (status == BcConnectionStatus.Connected)
            _ = DrainAsync(CancellationToken.None);
    }

    /// <summary>
    /// Pull all pending customer rows and push them in one pass. Serialised through
    /// <c>_draining</c>; concurrent callers find the gate closed and return immediately.
    /// </summary>
    private async Task DrainAsync(CancellationToken ct)
    {
        // Only the caller that flips 0 to 1 runs; a trigger arriving mid-pass is dropped, so rows
        // created during a pass wait for the next trigger.
        if (Interlocked.Exchange(ref _draining, 1) == 1) return;
        try
        {
            // A fresh scope per pass gives each pass its own DbContext, because the hosted service
            // is long-lived and a context must not be shared across threads.
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var push = scope.ServiceProvider.GetRequiredService<ICustomerPushService>();

            var pending = await db.Customers
                .Where(c => c.PendingOperation != null)
                .ToListAsync(ct);

            // Rows are pushed one at a time because they share one context; one failing row does
            // not stop the rest, since TryPushAsync never throws.
            foreach (var c in pending)
                await push.TryPushAsync(c, ct);

            if (pending.Count > 0)
                _logger.LogInformation("Customer drain processed {Count} pending record(s) on reconnect.", pending.Count);
        }
        catch (Exception ex)
        {
            // Drain failures should never crash the host; the next connectivity transition retries.
            _logger.LogWarning(ex, "Customer drain failed; will retry on the next connectivity transition.");
        }
        finally
        {
            // Reset in finally, so a failed pass never leaves the gate closed for good.
            Interlocked.Exchange(ref _draining, 0);
        }
    }
}
