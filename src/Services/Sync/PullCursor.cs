using System.Globalization;
using System.Text.Json;

using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Formats and parses the per-table pull cursor.
///
/// A cursor must not skip rows the backend updated while the drain was running.
/// A fresh "now" does exactly that, so the cursor advances to <c>min(max-seen,
/// drain start - overlap)</c>: nothing past the range the backend actually walked is ever taken
/// as "already synced", and the overlap re-reads the window next drain.
/// </summary>
public static class PullCursor
{
    /// <summary>
    /// The cursor string to persist once a drain has finished: never newer than
    /// the newest row the backend sent, and never newer than the safe point before
    /// the drain started.
    /// </summary>
    /// <param name="maxSeenUtc">Newest UTC <c>SystemModifiedAt</c> among the rows the
    /// backend actually delivered.</param>
    /// <param name="drainStartedUtc">When the drain started, not when it ended.</param>
    /// <param name="overlap">How far to step back from <paramref name="drainStartedUtc"/>.</param>
    public static string Next(DateTime maxSeenUtc, DateTime drainStartedUtc, TimeSpan overlap)
    {
        // Example: drain started 10:00:00 with 120 s overlap gives a safe point of 09:58:00; a max
        // seen of 09:59 becomes 09:58, one of 09:50 stays 09:50.
        var safePoint = drainStartedUtc - overlap;
        var next = maxSeenUtc < safePoint ? maxSeenUtc : safePoint;
        // Round-trip "O" format keeps the Utc kind so Parse reads it back exactly.
        return DateTime.SpecifyKind(next, DateTimeKind.Utc).ToString("O", CultureInfo.InvariantCulture);
    }

    /// <summary>Parses a stored cursor, or <c>null</c> when there is none (or when it
    /// is unreadable).</summary>
    public static DateTime? Parse(string? value)
        => DateTime.TryParse(
               value, CultureInfo.InvariantCulture,
               DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var dt)
            ? DateTime.SpecifyKind(dt, DateTimeKind.Utc)
            : null;
}
