using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// Outcome of a shift transition. <c>PushWarning</c> carries an optional warning from the
/// stock push; it is never treated as a failure.
/// </summary>
public sealed record ShiftTransitionResult(bool Success, string? ErrorReason, Shift? Shift, string? PushWarning = null)
{
    /// <summary>
    /// Success always carries the shift; the push warning stays optional and does not change
    /// Success.
    /// </summary>
    public static ShiftTransitionResult Ok(Shift shift, string? pushWarning = null) =>
        new(Success: true, ErrorReason: null, Shift: shift, PushWarning: pushWarning);

    /// <summary>
    /// A failure never carries a shift or a push warning, so callers check Success before reading
    /// Shift.
    /// </summary>
    public static ShiftTransitionResult Failed(string reason) =>
        new(Success: false, ErrorReason: reason, Shift: null, PushWarning: null);
}
