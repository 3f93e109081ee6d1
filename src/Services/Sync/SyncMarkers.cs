namespace BRARATIA.App.Services.Sync;

/// <summary>
/// A download list the till cannot sell without. When BC's plan leaves one out,
/// ControlPlaneSyncService records it under <c>sync.planMissingLists</c> for the readiness check.
/// </summary>
public interface IRequiredForSelling : IEntitySyncer
{
}

/// <summary>
/// A list that binds this till to its POS device. These lists, and the lists they depend on,
/// download before the device is bound (see <see cref="InitialSyncOrder"/>).
/// </summary>
public interface IDeviceBindingSource : IEntitySyncer
{
}

/// <summary>
/// The syncer stamps <c>SyncState.InitialCompletedUtc</c> itself once a whole list has been read;
/// for any other syncer the initial download stamps it.
/// </summary>
public interface IInitialDownloadTracking
{
}

/// <summary>
/// The pull depends on the store of the bound device (a location filter or a per-store window).
/// </summary>
public interface IStoreScopedSyncer
{
}
