using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Resolves the current register's location code: the device id from local settings selects its
/// PosDevices row, whose store carries the location code.
/// </summary>
internal static class PosLocationFilter
{
    /// <summary>
    /// Returns the OData filter clause, or null when no location resolves; null leads to an
    /// unfiltered pull.
    /// </summary>
    public static async Task<string?> ForBoundDeviceAsync(SyncContext ctx, BraratiaDbContext db, CancellationToken ct)
    {
        var locationCode = await LocationCodeForBoundDeviceAsync(ctx, db, ct);
        // Single quotes are doubled for the OData string literal, so STORE'1 becomes 'STORE''1'.
        return string.IsNullOrWhiteSpace(locationCode)
            ? null
            : "locationFilter eq '" + locationCode.Replace("'", "''") + "'";
    }

    public static async Task<string?> LocationCodeForBoundDeviceAsync(SyncContext ctx, BraratiaDbContext db, CancellationToken ct)
    {
        var settings = ctx.Services.GetService<ILocalSettingsService>();
        // If the settings service is not registered, there is no device and therefore no filter.
        if (settings == null) return null;

        var deviceId = await settings.GetAsync("pos.deviceId");
        // A blank device id means this register is not registered yet.
        if (string.IsNullOrWhiteSpace(deviceId)) return null;

        // The inner join yields null when the device has no matching store row. If several devices
        // match, the first store code wins.
        return await db.PosDevices.AsNoTracking()
            .Where(d => d.DeviceId == deviceId)
            .Join(db.Stores, d => d.StoreId, s => s.Id, (_, s) => s.LocationCode)
            .FirstOrDefaultAsync(ct);
    }
}

/// <summary>
/// The "location-scoped snapshot" family: pulls only the current register's own store's rows by
/// putting <c>locationFilter eq '&lt;LocationCode&gt;'</c> on the ordinary delta request.
/// </summary>
public abstract class LocationScopedPullSyncerBase<TDto, TEntity> : PullSyncerBase<TDto, TEntity>, IStoreScopedSyncer
    where TDto : PullDtoBase
    where TEntity : class, ISyncEntity, new()
{
    // The register reads its own PosDevices row's store and uses that store's location code. No
    // registration yet (or its row not yet mirrored) -> unfiltered pull.
    protected sealed override Task<string?> BuildExtraFilterAsync(SyncContext ctx, BraratiaDbContext db, CancellationToken ct)
        => PosLocationFilter.ForBoundDeviceAsync(ctx, db, ct);
}
