using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// In-app Receipt Status watch: while online, re-polls every locally-known submitted CFDI
/// that has no received timbrado or cancellation yet, and pushes a live update to any open
/// Receipt Status window or receipt viewer (<see cref="ReceiptStatusChangedMessage"/>). The
/// polling logic itself lives in <see cref="ReceiptStatusWatch"/> (shared with the
/// click-to-refresh handler in <see cref="ReceiptViewModel"/>).
/// </summary>
public sealed class ReceiptStatusWatchService : BackgroundService
{
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IConnectivityService _connectivity;
    private readonly IUiMessageBus _bus;
    private readonly ILogger<ReceiptStatusWatchService> _logger;

    public ReceiptStatusWatchService(
        IServiceScopeFactory scopeFactory,
        IConnectivityService connectivity,
        IUiMessageBus bus,
        ILogger<ReceiptStatusWatchService> logger)
    {
        _scopeFactory = scopeFactory;
        _connectivity = connectivity;
        _bus = bus;
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Give the host a beat to finish startup (migration, first config fetch) first.
        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                // The delay comes before the first check, so nothing is polled until one full
                // interval after start; cancellation during the wait throws and ends the loop.
                await Task.Delay(ReceiptStatusWatch.Interval, stoppingToken);
                // Offline cycles skip the check but keep the loop alive, so polling resumes on the
                // next interval once connectivity returns.
                if (!_connectivity.IsOnline)
                    continue;

                // A fresh scope per cycle gives each check its own DbContext and API client, so
                // tracked entities never pile up across cycles.
                using var scope = _scopeFactory.CreateScope();
                var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
                var db = scope.ServiceProvider.GetRequiredService<Data.BraratiaDbContext>();
                var api = scope.ServiceProvider.GetRequiredService<IBcApiClient>();

                // With no company selected the check still runs, with an empty company id.
                string companyId = await settings.GetAsync("bc.selectedCompanyId") ?? string.Empty;
                await ReceiptStatusWatch.CheckAsync(db, api, _bus, companyId, stoppingToken);
            }
            catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
            {
                // Only stopping-token cancellation leaves the loop; every other exception is logged and the next
                // interval runs.
                break;
            }
            // Keep polling. One bad cycle (backend down, malformed response) must not
            // kill the watch loop for the rest of the session.
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Receipt status check failed; it will run again on the next interval.");
            }
        }
    }
}
