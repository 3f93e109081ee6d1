/*
 * Reads the till's device id from the local setting "pos.deviceId", then looks up that device's
 * store in PosDevices, tracking neither row.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>The till's configured device id and the store that device sells out of.</summary>
public sealed record TillDevice(string DeviceId, string StoreId)
{
    public static async Task<TillDevice> ReadAsync(BraratiaDbContext db, CancellationToken ct = default)
    {
        var deviceId = (await db.LocalSettings.AsNoTracking()
            .FirstOrDefaultAsync(s => s.Key == "pos.deviceId", ct))
            ?.Value ?? string.Empty;

        // Without a device id the store lookup is skipped; an unknown device yields an empty
        // StoreId rather than null.
        if (deviceId.Length == 0)
            return new TillDevice(string.Empty, string.Empty);

        var storeId = await db.PosDevices.AsNoTracking()
            .Where(d => d.DeviceId == deviceId)
            .Select(d => d.StoreId)
            .FirstOrDefaultAsync(ct);

        return new TillDevice(deviceId, storeId ?? string.Empty);
    }
}
