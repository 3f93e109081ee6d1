using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>A lightweight row for the operator sign-in dropdown.</summary>
public sealed record OperatorListItem(int Id, string Name);

/// <summary>
/// The operator sign-in dropdown's payload. Staff is empty and <see cref="NeedsDevicePick"/> is
/// true when this workstation has no resolved store and a device has to be picked first.
/// </summary>
public sealed record OperatorListResult(
    bool DevMode,
    bool NeedsDevicePick,
    IReadOnlyList<DeviceOption> Devices,
    string? StoreId,
    string? StoreName,
    IReadOnlyList<OperatorListItem> Staff);

/// <summary>
/// Builds the sign-in dropdown for this workstation: its store, the device choices and the
/// operators allowed to sign in.
/// </summary>
public class OperatorListingService : IOperatorListingService
{
    private readonly BraratiaDbContext _db;
    private readonly IDeviceResolutionService _deviceResolution;
    private readonly IUserIdentityResolver _identity;

    public OperatorListingService(
        BraratiaDbContext db,
        IDeviceResolutionService deviceResolution,
        IUserIdentityResolver identity)
    {
        _db = db;
        _deviceResolution = deviceResolution;
        _identity = identity;
    }

    public async Task<OperatorListResult> GetStaffForCurrentDeviceAsync(
        string? signedInEmail, bool devMode, CancellationToken ct = default)
    {
        // Dev mode skips device resolution and the signed-in-user filter, so the list spans every
        // store.
        if (devMode)
        {
            // No device pick in dev mode — every active operator, everywhere.
            var all = await ActiveStaffAsync(storeId: null, signedInEmail: null, ct);
            return new OperatorListResult(
                DevMode: true,
                NeedsDevicePick: false,
                Devices: Array.Empty<DeviceOption>(),
                StoreId: null,
                StoreName: "Dev mode — all operators",
                Staff: all);
        }

        var resolution = await _deviceResolution.ResolveAsync(signedInEmail, ct);
        // A null store is handled like a pick request even if the resolver did not flag one. Staff
        // stays empty until a store resolves.
        if (resolution.NeedsPick || resolution.StoreId is null)
        {
            return new OperatorListResult(
                DevMode: false,
                NeedsDevicePick: true,
                Devices: resolution.Devices,
                StoreId: null,
                StoreName: null,
                Staff: Array.Empty<OperatorListItem>());
        }

        // If the store row is missing, StoreName is left null but staff are still listed.
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == resolution.StoreId, ct);
        var storeName = store?.Name;

        // No signed-in user → no staff match-back possible.
        var staff = string.IsNullOrWhiteSpace(signedInEmail)
            ? Array.Empty<OperatorListItem>()
            : await ActiveStaffAsync(resolution.StoreId, signedInEmail, ct);

        return new OperatorListResult(
            DevMode: false,
            NeedsDevicePick: false,
            Devices: resolution.Devices,
            StoreId: resolution.StoreId,
            StoreName: storeName,
            Staff: staff);
    }

    /// <summary>
    /// Active (Status = 0) staff for a store, optionally limited to those linked to the signed-in
    /// user.
    /// </summary>
    private async Task<IReadOnlyList<OperatorListItem>> ActiveStaffAsync(
        string? storeId, string? signedInEmail, CancellationToken ct)
    {
        var staffQuery = _db.Staff.Where(s => s.Status == StaffStatus.Active);
        if (storeId is not null)
            staffQuery = staffQuery.Where(s => s.Store == storeId);

        // With an email, only staff ids returned for that user are kept. If the user has no staff
        // codes, the list is empty.
        if (!string.IsNullOrWhiteSpace(signedInEmail))
        {
            var allowedStaffCodes = await _identity.GetStaffCodesForSignedInUserAsync(signedInEmail, ct);
            staffQuery = staffQuery.Where(s => allowedStaffCodes.Contains(s.Id));
        }

        // Ordered by name so the dropdown reads alphabetically.
        return await staffQuery
            .OrderBy(s => s.Name)
            .Select(s => new OperatorListItem(s.Id, s.Name))
            .ToListAsync(ct);
    }
}
