/*
 * Looks up whether a closing amount already exists for a shift, so that it is recorded only once,
 * and builds the matching message. The value on the shift row is checked first. The drawer ledger
 * is checked next, under either of the shift's two codes.
 */
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

public static class ClosingAmountGuard
{
    public const string AlreadyRecorded =
        "A closing amount of {0} is already recorded for shift {1}. The closing amount can be entered only once per shift.";

    /// <summary>
    /// A value already on the shift wins, and the ledger is not queried; otherwise the result comes
    /// from the drawer entries.
    /// </summary>
    public static async Task<decimal?> RecordedAmountAsync(BraratiaDbContext db, Shift shift)
        => shift.ClosingAmount ?? await RecordedEntryAmountAsync(db, shift.ShiftId);

    /// <summary>
    /// The argument may be either the shift's own id or its BcShiftCode; both codes are resolved so
    /// that an entry filed under either one is found.
    /// </summary>
    public static async Task<decimal?> RecordedEntryAmountAsync(BraratiaDbContext db, string shiftNo)
    {
        var bcShiftCode = await db.Shifts.AsNoTracking()
            .Where(s => s.ShiftId == shiftNo || s.BcShiftCode == shiftNo)
            .Select(s => s.BcShiftCode).FirstOrDefaultAsync();
        // When no shift row matches, the argument itself is used as the id and bcShiftCode stays
        // null, so only entries filed under that exact value are matched.
        var shiftId = await db.Shifts.AsNoTracking()
            .Where(s => s.ShiftId == shiftNo || s.BcShiftCode == shiftNo)
            .Select(s => s.ShiftId).FirstOrDefaultAsync() ?? shiftNo;

        var amount = await db.LocalDrawerEntries.AsNoTracking()
            .Where(e => (e.ShiftNo == shiftId || (bcShiftCode != null && e.ShiftNo == bcShiftCode))
                        && e.DocumentType == "Closing Amount")
            .Select(e => (decimal?)e.Amount)
            .FirstOrDefaultAsync();
        // Closing entries are stored negative, so the absolute value is returned: a stored -250.00
        // reports 250.00.
        return amount is null ? null : Math.Abs(amount.Value);
    }

    public static string AlreadyRecordedMessage(string shiftNo, decimal amount)
        => string.Format(CultureInfo.CurrentCulture, AlreadyRecorded,
            amount.ToString("N2", CultureInfo.CurrentCulture), shiftNo);
}
