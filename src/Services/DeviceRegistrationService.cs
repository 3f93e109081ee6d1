using System;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Configuration;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Registry state of the current device, as far as the till last knew.
/// An unknown state is an honest answer; guessing is not.
/// </summary>
public sealed record DeviceRegistrationState(
    bool Known,         // false until the registry has been confirmed at least once
    bool Registered,    // this device has a row in BC
    bool Approved,      // the row's approvalStatus = Approved
    string ApprovalStatus,
    string? Detail);

public interface IDeviceRegistrationService
{
    /// <summary>
    /// Read the registry, self-register if this device is unknown, and refresh the cache.
    /// Never throws and never changes the till's function: an unregistered device still sells.
    /// </summary>
    Task<DeviceRegistrationState> EnsureRegisteredAsync(CancellationToken ct = default);

    /// <summary>The last known state from the cache — what the UI reads on close, never blocking.</summary>
    Task<DeviceRegistrationState> GetCachedStateAsync();
}

public class DeviceRegistrationService : IDeviceRegistrationService
{
    private const string ApprovedStatus = "Approved";

    private readonly IBcApiClient _api;
    private readonly ILocalSettingsService _settings;
    private readonly IConfigService _config;
    private readonly ILogger<DeviceRegistrationService> _logger;

    public DeviceRegistrationService(
        IBcApiClient api,
        ILocalSettingsService settings,
        IConfigService config,
        ILogger<DeviceRegistrationService> logger)
    {
        _api = api;
        _settings = settings;
        _config = config;
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task<DeviceRegistrationState> EnsureRegisteredAsync(CancellationToken ct = default)
    {
        // Dev mode skips BC entirely and writes no cache, because Known is false.
        if (_config.IsDevMode)
            return new DeviceRegistrationState(false, false, false, string.Empty,
                "Dev mode — BC registry not consulted.");

        var deviceId = await _settings.GetAsync("pos.deviceId");
        _logger.LogInformation(
            "DEVICE-BIND: EnsureRegisteredAsync read pos.deviceId=\"{DeviceId}\" isNull={IsNull} isNullOrEmpty={IsNullOrEmpty} isNullOrWhiteSpace={IsNullOrWhiteSpace} localAppRoot=\"{LocalAppRoot}\"",
            deviceId, deviceId is null,
            string.IsNullOrEmpty(deviceId), string.IsNullOrWhiteSpace(deviceId),
            _config.LocalAppRoot);
        // Every early exit returns Known = false, so the cached approval status is left untouched.
        if (string.IsNullOrEmpty(deviceId))
            return await CacheAsync(new DeviceRegistrationState(false, false, false, string.Empty,
                "No device bound on this terminal yet."));

        var companyId = await _settings.GetAsync("bc.selectedCompanyId");
        if (string.IsNullOrEmpty(companyId))
            return await CacheAsync(new DeviceRegistrationState(false, false, false, string.Empty,
                "No company selected yet."));

        try
        {
            // Read first, create only what genuinely isn't there, so repeated runs never
            // register the same device twice.
            var existing = await _api.GetDeviceRegistrationAsync(companyId, deviceId, ct);
            // A successful read with no data means the device is absent; that is the only path
            // that registers it.
            if (existing.Success && existing.Data is not null)
            {
                // Already in the registry (bound at activation, or by an earlier run):
                // check in so last-seen stays true and queue depth is visible.
                await CheckInAsync(companyId, existing.Data, ct);
                // Known = true here overwrites the cache with the status BC reported.
                return await CacheAsync(FromStatus(true, existing.Data.ApprovalStatus));
            }
            // The read failed: nothing can be said about the registry, so do not register blindly.
            if (!existing.Success)
            {
                _logger.LogWarning("Device registry read failed for {Device}: {Reason}",
                    deviceId, existing.ErrorMessage);
                return await CacheAsync(new DeviceRegistrationState(false, false, false, string.Empty, existing.ErrorMessage));
            }

            // Register under this terminal's name.
            var registered = await _api.RegisterDeviceAsync(
                companyId, deviceId, ResolveDeviceName(deviceId), TillVersion.Current, ct);
            if (!registered.Success)
            {
                _logger.LogWarning(
                    "Device self-registration failed for {Device}: {Reason}",
                    deviceId, registered.ErrorMessage);
                return await CacheAsync(new DeviceRegistrationState(false, false, false, string.Empty, registered.ErrorMessage));
            }

            _logger.LogInformation(
                "Device {Device} self-registered with BC as {Status}.",
                deviceId, registered.Data?.ApprovalStatus);
            // A missing status in the reply caches an empty string, which reads as registered but
            // not approved.
            return await CacheAsync(FromStatus(true, registered.Data?.ApprovalStatus ?? string.Empty));
        }
        catch (Exception ex)
        {
            // BC unreachable — not an error, not worth a warning:
            // the next online probe registers. Keep whatever the cache last held.
            _logger.LogInformation(ex, "Device registration skipped — BC unreachable.");
            // Known = false, so CacheAsync keeps the last confirmed status.
            return await CacheAsync(new DeviceRegistrationState(false, false, false, string.Empty, ex.Message));
        }
    }

    private async Task CheckInAsync(string companyId, BcDeviceRegistrationDto device, CancellationToken ct)
    {
        // A heartbeat needs BC's SystemId; without one the check-in is skipped quietly, and its
        // failure never changes the returned state.
        if (device.SystemId is not { } systemId || systemId == Guid.Empty) return;
        var result = await _api.SendDeviceHeartbeatAsync(
            companyId, systemId, device.QueueDepth, TillVersion.Current, ct);
        if (!result.Success)
            _logger.LogWarning("Device check-in after binding failed for {Device}: {Reason}",
                device.DeviceId, result.ErrorMessage);
    }

    /// <inheritdoc/>
    public async Task<DeviceRegistrationState> GetCachedStateAsync()
    {
        var status = await _settings.GetAsync("pos.deviceApprovalStatus");
        // An empty cache means never confirmed, reported as unknown rather than unregistered.
        if (string.IsNullOrEmpty(status))
            return new DeviceRegistrationState(false, false, false, string.Empty, null);
        return FromStatus(true, status);
    }

    private async Task<DeviceRegistrationState> CacheAsync(DeviceRegistrationState state)
    {
        // Only TRUTH is cached: "we asked and couldn't" must not overwrite the last real
        // observation, or one offline spell erases a confirmed registration.
        if (state.Known)
            await _settings.SetAsync("pos.deviceApprovalStatus", state.ApprovalStatus);
        return state;
    }

    /// <summary>
    /// Not-approved is a bookkeeping state, not a blocking one:
    /// a register that cannot sell is useless, and the work is already safe locally. The
    /// message states that plainly instead of scaring anyone off a working till.
    /// </summary>
    private static DeviceRegistrationState FromStatus(bool known, string status)
    {
        // Matching is case-insensitive; any other value, including empty, counts as not approved.
        var approved = string.Equals(status, ApprovedStatus, StringComparison.OrdinalIgnoreCase);
        return new DeviceRegistrationState(
            known,
            true,
            approved,
            status,
            approved ? null : "This till is registered but not yet approved in Business Central. "
                              + "Sales are recorded locally and will upload once an administrator approves it.");
    }

    /// <summary>Machine name is the natural till label and is what BC shows to admins.</summary>
    private static string ResolveDeviceName(string deviceId)
    {
        var machine = System.Environment.MachineName;
        // Falls back to the device id when the machine name is blank, so the registry row always
        // has a name.
        return string.IsNullOrWhiteSpace(machine) ? deviceId : machine;
    }
}
