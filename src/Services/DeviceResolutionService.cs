/*
 * Works out which POS device this terminal acts as. It compares the id stored under "pos.deviceId"
 * in local settings with the device ids that the identity resolver maps to the signed-in user.
 * ResolveAsync loads every device and rebinds to the user's single mapped device, unless the
 * currently bound device still has an open shift. Failing that, it keeps the bound device, or
 * reports that a pick is needed. BindDeviceAsync writes the setting only when the id exists in the
 * device table. When the id changes, it also clears the stored approval status and re-runs
 * registration if that service was supplied.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Resolved carries the chosen ids. When it is false, the ids are null and NeedsPick is true. Every
/// return from ResolveAsync includes the full device list in Devices.
/// </summary>
public sealed record DeviceResolution(
    bool Resolved,
    string? DeviceId,
    string? StoreId,
    bool NeedsPick,
    IReadOnlyList<DeviceOption> Devices);

public class DeviceResolutionService : IDeviceResolutionService
{
    private readonly BraratiaDbContext _db;
    private readonly ILocalSettingsService _settings;
    private readonly IUserIdentityResolver _identity;
    /// <summary>
    /// Logger and registration are optional, and each use of them is null-checked.
    /// </summary>
    private readonly ILogger<DeviceResolutionService>? _logger;
    private readonly IDeviceRegistrationService? _registration;

    public DeviceResolutionService(BraratiaDbContext db, ILocalSettingsService settings,
        IUserIdentityResolver identity, ILogger<DeviceResolutionService>? logger = null,
        IDeviceRegistrationService? registration = null)
    {
        _db = db;
        _settings = settings;
        _identity = identity;
        _logger = logger;
        _registration = registration;
    }

    public async Task<DeviceResolution> ResolveAsync(string? signedInEmail,
        CancellationToken ct = default)
    {
        var devices = await GetDevicesAsync(ct);
        string? boundId = await _settings.GetAsync("pos.deviceId");
        // The stored id is matched case-insensitively against the loaded list. A stored id missing
        // from the table leaves bound null, as if nothing had been bound.
        DeviceOption? bound = string.IsNullOrEmpty(boundId)
            ? null
            : devices.FirstOrDefault(d => string.Equals(d.DeviceId, boundId, StringComparison.OrdinalIgnoreCase));

        List<string> deviceIds = await MatchUserDeviceIdsAsync(signedInEmail, ct);
        // Only a single mapped id counts. Zero or several ids give no user device, so the stored
        // binding decides.
        var userDevice = deviceIds.Count == 1
            ? devices.FirstOrDefault(d => string.Equals(d.DeviceId, deviceIds[0], StringComparison.OrdinalIgnoreCase))
            : null;
        // Rebinding is attempted only when nothing is bound or the user's device differs from the
        // bound one.
        if (userDevice is not null && (bound is null ||
            !string.Equals(bound.DeviceId, userDevice.DeviceId, StringComparison.OrdinalIgnoreCase)))
        {
            string? openShiftCode = bound is null
                ? null
                : await OpenShiftOnThisTerminalAsync(bound.DeviceId, ct);
            // With no binding there is no shift to check. If BindDeviceAsync refuses the id,
            // control falls through to the bound device or to a pick.
            if (openShiftCode is null)
            {
                if (await BindDeviceAsync(userDevice.DeviceId, ct))
                    return new DeviceResolution(true, userDevice.DeviceId, userDevice.StoreId, false, devices);
            }
            else
            {
                _logger?.LogWarning(
                    "DEVICE-BIND: signed-in user maps to device {UserDevice} but shift {Shift} opened on this terminal is still open on {BoundDevice}; keeping {BoundDevice} until that shift is closed.",
                    userDevice.DeviceId, openShiftCode, bound!.DeviceId, bound.DeviceId);
            }
        }

        if (bound is not null)
            return new DeviceResolution(true, bound.DeviceId, bound.StoreId, false, devices);

        return new DeviceResolution(false, null, null, true, devices);
    }

    /// <summary>
    /// Finds the first non-closed shift on the device that has a non-empty IdempotencyKey or is
    /// flagged RestoredAfterReset. It returns that shift's BcShiftCode, or its ShiftId when the
    /// code is null; null means no such shift exists.
    /// </summary>
    private Task<string?> OpenShiftOnThisTerminalAsync(string deviceId, CancellationToken ct)
        => _db.Shifts
            .Where(s => s.DeviceId == deviceId
                && s.Status != ShiftStatus.Closed
                && (s.IdempotencyKey != string.Empty || s.RestoredAfterReset))
            .Select(s => s.BcShiftCode ?? s.ShiftId)
            .FirstOrDefaultAsync(ct);

    private async Task<List<string>> MatchUserDeviceIdsAsync(string? signedInEmail,
        CancellationToken ct)
        => [.. await _identity.GetDeviceIdsForSignedInUserAsync(signedInEmail, ct)];

    public async Task<bool> BindDeviceAsync(string deviceId, CancellationToken ct = default)
    {
        _logger?.LogInformation("DEVICE-BIND: bind requested deviceId={DeviceId}", Describe(deviceId));

        // The count and LIKE queries only feed the log lines; exists alone decides whether the
        // bind goes ahead.
        bool exists = await _db.PosDevices.AnyAsync(d => d.DeviceId == deviceId, ct);
        int matchedRowCount = await _db.PosDevices.CountAsync(d => d.DeviceId == deviceId, ct);
        bool caseInsensitiveMatch = await _db.PosDevices
            .AnyAsync(d => EF.Functions.Like(d.DeviceId, deviceId), ct);
        _logger?.LogInformation(
            "DEVICE-BIND: guard result exists={Exists}, matchedRowCount={MatchedRowCount}, caseInsensitiveMatch={CaseInsensitiveMatch}",
            exists, matchedRowCount, caseInsensitiveMatch);
        if (!exists && caseInsensitiveMatch)
        {
            _logger?.LogWarning(
                "DEVICE-BIND: exact match failed but case-insensitive match succeeded for deviceId={DeviceId} — collation mismatch candidate",
                Describe(deviceId));
        }

        if (!exists)
        {
            var known = await _db.PosDevices.Select(d => d.DeviceId).ToListAsync(ct);
            _logger?.LogWarning(
                "DEVICE-BIND: bind refused, deviceId={DeviceId} not found. Known device ids: {KnownDeviceIds}",
                Describe(deviceId), string.Join(" | ", known.Select(Describe)));
            return false;
        }

        // The previous id is read before it is overwritten, so that a change can be detected. For
        // example, "POS-01" replaced by "pos-01" counts as unchanged: the approval status is kept
        // and registration is skipped.
        string? previousId = await _settings.GetAsync("pos.deviceId");
        await _settings.SetAsync("pos.deviceId", deviceId);
        _logger?.LogInformation("DEVICE-BIND: bind accepted for deviceId={DeviceId}", Describe(deviceId));
        if (!string.Equals(previousId, deviceId, StringComparison.OrdinalIgnoreCase))
        {
            await _settings.RemoveAsync("pos.deviceApprovalStatus");
            if (_registration is not null)
                await _registration.EnsureRegisteredAsync(ct);
        }
        return true;
    }

    /// <summary>
    /// For example, AB is logged as "AB" (len=2), so stray spaces show up in the length.
    /// </summary>
    private static string Describe(string? value)
        => value is null ? "<null>" : $"\"{value}\" (len={value.Length})";

    /// <summary>
    /// Devices are sorted by DeviceId. The store name is null when a device has no linked store.
    /// </summary>
    public async Task<IReadOnlyList<DeviceOption>> GetDevicesAsync(CancellationToken ct = default)
        => await _db.PosDevices.OrderBy(d => d.DeviceId)
            .Select(d => new DeviceOption(
                d.DeviceId, d.DeviceName, d.StoreId,
                d.StoreNavigation != null ? d.StoreNavigation.Name : null))
            .ToListAsync(ct);
}
