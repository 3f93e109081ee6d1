/*
 * Maps downloaded device rows onto local PosDevice records through the PullSyncerBase hooks,
 * matching each row on its DeviceId. A null DeviceId becomes an empty string in the key, the
 * database lookup and the stored row alike.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posDevices into Devices: the registered POS devices.
/// </summary>
public sealed class DevicesSyncer
    : PullSyncerBase<DeviceDto, PosDevice>, IRequiredForSelling, IDeviceBindingSource
{
    public override string EntityName => "Devices";
    public override string EntitySet => "posDevices";

    /// <summary>
    /// Purges the seeded development devices once a pull has downloaded the
    /// device registry.
    /// </summary>
    protected override bool PurgesDevSeed => true;

    protected override DbSet<PosDevice> Set(BraratiaDbContext db) => db.PosDevices;
    protected override string BusinessKeyOf(DeviceDto dto) => dto.DeviceId ?? string.Empty;

    protected override Task<PosDevice?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, DeviceDto dto, CancellationToken ct)
        => db.PosDevices.FirstOrDefaultAsync(d => d.DeviceId == (dto.DeviceId ?? ""), ct);

    protected override void ApplyKeys(PosDevice e, DeviceDto dto)
    {
        e.DeviceId = dto.DeviceId ?? string.Empty;
    }

    protected override void Apply(PosDevice e, DeviceDto dto)
    {
        e.DeviceName = dto.DeviceName ?? string.Empty;
        // A blank or whitespace-only StoreId is stored as null rather than as an empty string, so
        // a device with no store carries no store value at all.
        e.StoreId = string.IsNullOrWhiteSpace(dto.StoreId) ? null : dto.StoreId;
        e.HardwareProfile = dto.HardwareProfile ?? string.Empty;
    }

    /// <summary>
    /// Comparison ignores case, so a local "POS-01" matches a downloaded "pos-01".
    /// </summary>
    protected override bool KeysMatch(PosDevice e, DeviceDto dto)
        => string.Equals(e.DeviceId, dto.DeviceId ?? string.Empty, StringComparison.OrdinalIgnoreCase);
}
