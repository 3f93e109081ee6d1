/*
 * Background service that pushes locally held shift state to BC whenever the connection comes up.
 * It drains once at start if already online, and again on each transition to Connected. A flag
 * lets only one drain run at a time. Each drain creates its own DI scope for the database context
 * and push service.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

public class ShiftSyncDrainService : BackgroundService
{
    private readonly IConnectivityService _connectivity;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly Microsoft.Extensions.Logging.ILogger<ShiftSyncDrainService> _logger;
    /// <summary>
    /// 1 while a drain is running and 0 otherwise, read and changed only through Interlocked.
    /// </summary>
    private int _draining;

    public ShiftSyncDrainService(
        IConnectivityService connectivity,
        IServiceScopeFactory scopeFactory,
        Microsoft.Extensions.Logging.ILogger<ShiftSyncDrainService> logger)
    {
        _connectivity = connectivity;
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    protected override Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _connectivity.Changed += OnConnectivityChanged;
        // Unsubscribes when the host stops, so later connectivity events start no new drains.
        stoppingToken.Register(() => _connectivity.Changed -= OnConnectivityChanged);

        if (_connectivity.IsOnline)
            _ = DrainAsync(stoppingToken);

        return Task.CompletedTask;
    }

    private void OnConnectivityChanged(BcConnectionStatus status)
    {
        if (status != BcConnectionStatus.Connected)
            return;
        // Event-triggered drains are not tied to the host's stopping token.
        _ = DrainAsync(CancellationToken.None);
    }

    private async Task DrainAsync(CancellationToken ct)
    {
        // Atomically sets the flag; if a drain is already running, this call returns without doing
        // anything.
        if (Interlocked.Exchange(ref _draining, 1) == 1)
            return;
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var shiftPush = scope.ServiceProvider.GetRequiredService<IShiftPushService>();

            var (minted, replayed) = await DrainShiftsAsync(db, shiftPush, ct);
            if (minted > 0)
                _logger.LogInformation("Shift drain processed {Count} unsynced open shift(s) on reconnect.", minted);
            if (replayed > 0)
                _logger.LogInformation("Shift drain replayed {Count} non-open shift state(s) on reconnect.", replayed);
        }
        catch (Exception ex)
        {
            // Failures are logged and swallowed; nothing retries until the next Connected event.
            _logger.LogWarning(ex, "Shift drain failed; will retry on the next connectivity transition.");
        }
        finally
        {
            Interlocked.Exchange(ref _draining, 0);
        }
    }

    /// <summary>
    /// Candidates are shifts that have no BcShiftCode yet, or that are no longer open. They are
    /// handled oldest first, with ShiftId as the tie-break, so each staff member's shifts are
    /// pushed in order.
    /// </summary>
    public static async Task<(int Minted, int Replayed)> DrainShiftsAsync(
        BraratiaDbContext db, IShiftPushService shiftPush, CancellationToken ct = default)
    {
        var candidates = await db.Shifts
            .Where(s => s.BcShiftCode == null || s.Status != ShiftStatus.Open)
            .ToListAsync(ct);

        var heldStaff = new HashSet<int>();
        var minted = 0;
        var replayed = 0;

        foreach (var shift in candidates.OrderBy(s => s.StartDateTime).ThenBy(s => s.ShiftId, StringComparer.Ordinal))
        {
            // Once one of a staff member's shifts fails, their later shifts are skipped for this
            // pass, so none is pushed ahead of an earlier one.
            if (heldStaff.Contains(shift.StaffId))
                continue;

            if (string.IsNullOrEmpty(shift.BcShiftCode))
            {
                await shiftPush.TryPushOpenAsync(shift, ct);
                // TryPushOpenAsync signals success by setting BcShiftCode on the shift; a code
                // that is still empty counts as a failure.
                if (string.IsNullOrEmpty(shift.BcShiftCode))
                {
                    heldStaff.Add(shift.StaffId);
                    continue;
                }
                minted++;
            }

            if (shift.Status != ShiftStatus.Open)
            {
                var outcome = await shiftPush.TryPushTransitionAsync(
                    shift, ShiftTransitionTokens.FromStatus(shift.Status), ct);
                // Counts every replay attempt, whether or not it was pushed.
                replayed++;
                if (!outcome.Pushed)
                    heldStaff.Add(shift.StaffId);
            }
        }

        return (minted, replayed);
    }
}
