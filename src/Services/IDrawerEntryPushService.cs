namespace BRARATIA.App.Services
{
    /// <summary>
    /// Attempt to push one LocalDrawerEntry row to Business Central via
    /// POST ADMIN?operation=addToDrawer or removeFromDrawer. Mirrors
    /// IShiftPushService.TryPushOpenAsync — network failures and BC 5xx leave
    /// the row Pending for FlushQueuedAsync to retry on the next
    /// connectivity-Connected tick; only BC-assigned rejections transition to
    /// MarkFailed. Single-flight per process is enforced inside the method.
    /// </summary>
    public interface IDrawerEntryPushService
    {
        /// <summary>
        /// Same contract as ICashDropPushService: only a rejection assigned by BC moves the row to
        /// MarkFailed. Network errors and 5xx keep it Pending.
        /// </summary>
        Task<DrawerEntryPushOutcome> TryPushAsync(Data.Entities.LocalDrawerEntry entry, CancellationToken ct = default);
    }
}
