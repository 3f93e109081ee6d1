/*
 * Holds the till's latest connection status as shared state under _gate. CheckNowAsync and the
 * sync bracket (BeginSync, then EndSyncAsync) all write it through Set, and Status, IsOnline and
 * the Changed handlers read it.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// The till's cached view of its Business Central connection. A singleton: each probe runs the
/// scoped <see cref="IBcApiClient.CheckConnectivityAsync"/> in a scope of its own, and
/// <see cref="Changed"/> is raised only when the status differs from the one before.
/// </summary>
public sealed class ConnectivityService : IConnectivityService
{
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<ConnectivityService> _logger;
    private readonly object _gate = new();
    /// <summary>
    /// Starts Offline, so IsOnline stays false until the first probe reports Connected.
    /// </summary>
    private BcConnectionStatus _status = BcConnectionStatus.Offline;

    public ConnectivityService(IServiceScopeFactory scopeFactory, ILogger<ConnectivityService> logger)
    {
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    /// <summary>
    /// Syncing counts as online, so BeginSync does not make the till look offline while a sync
    /// runs.
    /// </summary>
    public bool IsOnline => Status is BcConnectionStatus.Connected or BcConnectionStatus.Syncing;

    public BcConnectionStatus Status
    {
        get { lock (_gate) return _status; }
    }

    public DateTime? LastCheckedUtc { get; private set; }

    public event Action<BcConnectionStatus>? Changed;

    public async Task<BcConnectionStatus> CheckNowAsync(CancellationToken ct = default)
    {
        BcConnectionStatus probed;
        try
        {
            using var scope = _scopeFactory.CreateScope();
            probed = await scope.ServiceProvider.GetRequiredService<IBcApiClient>().CheckConnectivityAsync(ct);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Any failure except cancellation is treated as Offline; a cancelled probe propagates
            // and leaves Status and LastCheckedUtc as they were.
            _logger.LogWarning(ex, "Connectivity probe failed; the till counts as offline.");
            probed = BcConnectionStatus.Offline;
        }

        LastCheckedUtc = DateTime.UtcNow;
        Set(probed);
        return probed;
    }

    public void BeginSync() => Set(BcConnectionStatus.Syncing);

    /// <summary>
    /// The status after a sync always comes from a fresh probe, whatever success says.
    /// </summary>
    public async Task EndSyncAsync(bool success, CancellationToken ct = default) => await CheckNowAsync(ct);

    private void Set(BcConnectionStatus status)
    {
        lock (_gate)
        {
            if (_status == status) return;
            _status = status;
        }
        _logger.LogInformation("Business Central connection: {Status}", status);
        // Raised after the lock is released, so handlers never run while _gate is held.
        Changed?.Invoke(status);
    }
}
