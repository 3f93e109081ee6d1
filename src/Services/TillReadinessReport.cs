namespace BRARATIA.App.Services;

/// <summary>One readiness finding: a stable code for tests and logs, and the shop-floor message.</summary>
public sealed record ReadinessItem(string Code, string Message);

/// <summary>What the start-up check found. <see cref="Ready"/> when nothing blocks.</summary>
public sealed record TillReadinessReport(
    IReadOnlyList<ReadinessItem> Blocking,
    IReadOnlyList<ReadinessItem> Warnings)
{
    /// <summary>True when no finding blocks the till.</summary>
    public bool Ready => Blocking.Count == 0;

    /// <summary>
    /// This is one shared instance with no findings. Ready is true for it, so it reads as a passing
    /// check.
    /// </summary>
    public static TillReadinessReport Empty { get; } =
        new([], []);
}
