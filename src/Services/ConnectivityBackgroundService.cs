using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// The connectivity polling loop: probes Business Central at once and then on a fixed cadence,
/// so <see cref="IConnectivityService.Changed"/> fires on every online/offline flip and the drain
/// services start their uploads. Scheduled syncs run on BC's own cadence in
/// SyncControlRunnerService.
/// </summary>
public sealed class ConnectivityBackgroundService : BackgroundService
{
    private static readonly TimeSpan ProbeInterval = TimeSpan.FromSeconds(30);

    private readonly IConnectivityService _connectivity;
    private readonly ILogger<ConnectivityBackgroundService> _logger;

    public ConnectivityBackgroundService(IConnectivityService connectivity, ILogger<ConnectivityBackgroundService> logger)
    {
        _connectivity = connectivity;
        _logger = logger;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                await _connectivity.CheckNowAsync(stoppingToken);
                await Task.Delay(ProbeInterval, stoppingToken);
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Connectivity poll failed; retrying next cycle.");
                try { await Task.Delay(ProbeInterval, stoppingToken); }
                catch (OperationCanceledException) { break; }
            }
        }
    }
}
