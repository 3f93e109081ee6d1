namespace BRARATIA.App.Services
{
    /// <summary>
    /// Attempt to push one LocalDrawerEntry row to Business Central via
    /// POST ADMIN. Mirrors IShiftPushService.TryPushOpenAsync — network failures and
    /// BC 5xx leave the row Pending for FlushQueuedAsync to retry on the next
    /// connectivity-Connected tick; only BC-assigned rejections transition to
    /// MarkFailed. Single-flight per process is enforced inside the method.
    /// </summary>
    public interface ICashDropPushService
    {
        /// <summary>
        /// Pushes one drawer entry and reports the outcome. Transient failures leave the row
        /// Pending, so calling again for the same entry is the retry path, not a duplicate.
        /// </summary>
        Task<DrawerEntryPushOutcome> TryPushAsync(Data.Entities.LocalDrawerEntry entry, CancellationToken ct = default);
    }
}
