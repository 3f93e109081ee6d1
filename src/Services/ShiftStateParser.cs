/*
 * Maps a status text to ShiftStatus, ignoring case, with Closed as the fallback.
 */
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

public static class ShiftStateParser
{
    private const string OpenMember = "Open";
    private const string SuspendedMember = "Suspended";

    public static ShiftStatus Parse(string? member)
    {
        if (string.Equals(member, OpenMember, StringComparison.OrdinalIgnoreCase))
            return ShiftStatus.Open;
        if (string.Equals(member, SuspendedMember, StringComparison.OrdinalIgnoreCase))
            return ShiftStatus.Suspended;
        // Any other text, including null or an empty string, is treated as Closed.
        return ShiftStatus.Closed;
    }
}
