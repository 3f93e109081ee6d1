using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// The shared definition of the health of a sync state row, so every place that shows
/// it agrees about which rows count as bad.
/// </summary>
/// <remarks>
/// A partial sync is a warning, not a failure. Failed rows (Status=2) are a separate signal.
/// </remarks>
public static class SyncStateHealth
{
    /// <summary>
    /// The stored values for failed and partial state rows; they must match what the rows hold.
    /// </summary>
    public const int FailedStatus = 2;
    public const int PartialStatus = 3;

    /// <summary>
    /// True when the row's status is Partial — some BC rows applied, some did not.
    /// This is a warning, not a failure.
    /// </summary>
    public static bool IsPartial(SyncState state) => state.Status == PartialStatus;
}
