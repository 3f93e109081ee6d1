/*
 * Fills in a zero starting amount on shifts from their "Starting Amount" drawer entries. One query
 * covers every candidate, and the matching is then done in memory.
 */
using Microsoft.EntityFrameworkCore;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

public static class ShiftStartingAmountFill
{
    /// <summary>
    /// Changes the given shift objects but does not save them; the caller must call
    /// SaveChangesAsync, as FillOpenShiftsAsync does. Returns how many shifts were set.
    /// </summary>
    public static async Task<int> FillAsync(BraratiaDbContext db, IEnumerable<Shift> shifts, CancellationToken ct = default)
    {
        var candidates = shifts.Where(s => s.StartingAmount == 0m).ToList();
        if (candidates.Count == 0)
            return 0;

        var shiftIds = candidates.Select(s => s.ShiftId).ToList();
        var entries = await db.LocalDrawerEntries.AsNoTracking()
            .Where(e => shiftIds.Contains(e.ShiftNo) && e.DocumentType == "Starting Amount")
            .Select(e => new { e.ShiftNo, e.Amount })
            .ToListAsync(ct);

        var filled = 0;
        foreach (var shift in candidates)
        {
            // Entries are summed by absolute value, so amounts of -50 and 20 give 70; a total of
            // zero leaves the shift unchanged.
            var amount = entries
                .Where(e => string.Equals(e.ShiftNo, shift.ShiftId, StringComparison.OrdinalIgnoreCase))
                .Sum(e => Math.Abs(e.Amount));
            if (amount <= 0)
                continue;
            shift.StartingAmount = Math.Round(amount, 2);
            filled++;
        }

        return filled;
    }

    public static async Task<int> FillOpenShiftsAsync(BraratiaDbContext db, CancellationToken ct = default)
    {
        // Tracked load, so the StartingAmount values set by FillAsync are persisted by the save
        // below, which runs only when something changed.
        var open = await db.Shifts.Where(s => s.Status == ShiftStatus.Open).ToListAsync(ct);
        var filled = await FillAsync(db, open, ct);
        if (filled > 0)
            await db.SaveChangesAsync(ct);
        return filled;
    }
}
