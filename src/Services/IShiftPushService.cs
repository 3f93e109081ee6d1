namespace BRARATIA.App.Services
{
    /// <summary>
    /// Attempt to push one Shift row to Business Central via POST ADMIN
    /// operation=openShift. Best-effort — network failures and
    /// BC-side rejections leave the row in its original queued state for
    /// the next FlushQueuedAsync tick. Single-flight
    /// per process is enforced inside the method.
    /// </summary>
    public interface IShiftPushService
    {
        /// <summary>
        /// Best effort: failures leave the shift queued for the next FlushQueuedAsync tick, and
        /// nothing throws back to the caller.
        /// </summary>
        Task TryPushOpenAsync(
            Data.Entities.Shift shift,
            CancellationToken ct = default);

        /// <summary>
        /// Pushes close, reallocate, hold or resume. The shift must carry its BC ShiftNo, which
        /// only exists after the open push has succeeded.
        /// </summary>
        Task<ShiftPushOutcome> TryPushTransitionAsync(
            Data.Entities.Shift shift,
            ShiftTransition transition,
            CancellationToken ct = default);
    }
}
