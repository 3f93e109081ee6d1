namespace BRARATIA.App.Services
{
    /// <summary>
    /// Periodic reachability probe used by the StatusBar pill and by the
    /// sale-completion path to decide whether to queue for background sync
    /// vs. try a live BC POST. Prefers a cheap HEAD probe against
    /// <c>$metadata</c>; latency is measured from request start to first
    /// response byte.
    /// </summary>
    public interface IConnectivityService
    {
        /// <summary>True when the most recent probe returned 2xx.</summary>
        bool IsOnline { get; }

        /// <summary>Most recent probe result — cached between ticks.</summary>
        BcConnectionStatus Status { get; }

        /// <summary>UTC timestamp of the most recent probe, or null before the first one.</summary>
        DateTime? LastCheckedUtc { get; }

        /// <summary>Raised when the cached Status changes (online flip, latency swing > 20%, or error text).</summary>
        event Action<BcConnectionStatus>? Changed;

        /// <summary>Run a probe right now (e.g. user clicked "Check now" or the app is resuming from suspend).</summary>
        Task<BcConnectionStatus> CheckNowAsync(CancellationToken ct = default);

        /// <summary>
        /// Flip to Catching up BEFORE kicking the sync pass — SyncEngine.RunPassAsync bails without
        /// running the seller sweeps while the guard is on, so this must raise it first (the engine makes
        /// its own scope for the HTTP traffic, not for the whole pass).
        /// </summary>
        void BeginSync();

        /// <summary>Return to steady-state after a sync pass. Cheap probe — avoids stampeding the country server when many systems sync simultaneously.</summary>
        Task EndSyncAsync(bool success, CancellationToken ct = default);
    }
}
