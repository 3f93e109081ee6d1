namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Safety limits for a pull.
/// </summary>
public sealed record PullLimits(int MaxPages, TimeSpan MaxDuration, TimeSpan CursorOverlap)
{
    /// <summary>
    /// By default a pull stops after 200 pages or 120 seconds, and cursors step back 120 seconds.
    /// </summary>
    public static readonly PullLimits Default =
        new(MaxPages: DefaultMaxPages,
            MaxDuration: TimeSpan.FromSeconds(DefaultMaxSeconds),
            CursorOverlap: TimeSpan.FromSeconds(DefaultCursorOverlapSeconds));

    public const int DefaultMaxPages = 200;

    public const int DefaultMaxSeconds = 120;

    public const int DefaultCursorOverlapSeconds = 120;

    /// <summary>
    /// Same limits with the page and duration ceilings lifted.
    /// </summary>
    public PullLimits Unbounded() => this with
    {
        MaxPages = int.MaxValue,
        MaxDuration = TimeSpan.MaxValue,
    };

    /// <summary>
    /// A pull that hits a limit has not seen the full list, so no stale rows may be purged from it.
    /// </summary>
    public const string StoppedAtLimitMessage =
        "Stopped at the pull limit before the whole list was read, so nothing was removed. It runs again on the next cycle.";
}
