/*
 * Makes sure a shift's counted closing amount exists as a "Closing Amount" drawer entry, creating
 * or correcting it. It returns the entry only when that entry has not yet been synced to BC.
 */
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

public static class ClosingCountEntry
{
    public const string Description = "Closing amount counted at shift close";

    private const string DateFormat = "yyyy-MM-dd";
    private const string TimeFormat = "HH:mm:ss";

    /// <summary>
    /// Returns null when the shift has no closing amount, or when the matching entry is already
    /// synced; otherwise it returns the saved entry that still needs pushing.
    /// </summary>
    public static async Task<LocalDrawerEntry?> EnsureAsync(BraratiaDbContext db, Shift shift, string cashCode)
    {
        if (shift.ClosingAmount is null)
            return null;

        // Rounded to two places and always stored as an outflow: 1234.567 becomes -1234.57, and a
        // negative input of -10 stays -10.
        var counted = -Math.Abs(Math.Round(shift.ClosingAmount.Value, 2));

        // Tracked query, so a corrected amount can be saved in place; ordering by Id picks the
        // oldest entry if several exist.
        var existing = await db.LocalDrawerEntries
            .Where(e => (e.ShiftNo == shift.ShiftId
                         || (shift.BcShiftCode != null && e.ShiftNo == shift.BcShiftCode))
                        && e.DocumentType == "Closing Amount")
            .OrderBy(e => e.Id)
            .FirstOrDefaultAsync();
        if (existing is not null)
        {
            if (existing.Amount != counted)
            {
                existing.Amount = counted;
                await db.SaveChangesAsync();
            }
            // An already-synced entry is still corrected locally, but null tells the caller there
            // is nothing new to push.
            return existing.SyncedToBC ? null : existing;
        }

        // Falls back to an empty drawer when the staff row or its drawer is missing.
        var drawer = await db.Staff.AsNoTracking()
            .Where(s => s.Id == shift.StaffId)
            .Select(s => s.Drawer)
            .FirstOrDefaultAsync() ?? string.Empty;
        // Posting date and time use local time in fixed invariant formats, while CreatedAt below
        // is UTC.
        var now = DateTime.Now;
        var entry = new LocalDrawerEntry
        {
            ShiftNo = shift.ShiftId,
            DrawerId = drawer,
            DocumentType = "Closing Amount",
            Description = Description,
            PaymentMethod = cashCode,
            Comment = string.Empty,
            Amount = counted,
            PostingDate = now.ToString(DateFormat, CultureInfo.InvariantCulture),
            PostingTime = now.ToString(TimeFormat, CultureInfo.InvariantCulture),
            StaffId = shift.StaffId,
            StoreId = shift.StoreId,
            ReasonCode = string.Empty,
            SyncedToBC = false,
            CreatedAt = DateTime.UtcNow,
            IdempotencyKey = Guid.NewGuid().ToString("D"),
        };
        db.LocalDrawerEntries.Add(entry);
        await db.SaveChangesAsync();
        return entry;
    }
}
