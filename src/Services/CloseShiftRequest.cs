using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class CloseShiftRequest
{
    public string StoreId { get; set; } = "";
    public string ShiftId { get; set; } = "";
    public string DrawerId { get; set; } = "";
    public int StaffId { get; set; }
    /// <summary>
    /// Null when no expected cash figure is supplied.
    /// </summary>
    public decimal? ExpectedCash { get; set; }
    public List<ReconciliationLineInput> ReconciliationLines { get; set; } = [];
    // Reason code for a close whose counted cash does not match the expected float.
    public string? DiscrepancyReasonCode { get; set; }
}

// Store-configured mandatory close-out figures. A session whose shift
// opened without a Starting Amount, or closes without a Closing Amount, cannot settle
// cleanly — resolved from the device store: first the shift's own store (the source of
// truth — a cashier may log in at another store's device), then the device's.
public static class CloseShiftRequirements
{
    public const string StartingAmountRequired = "Starting Amount is required.";
    public const string ClosingAmountRequired = "Closing Amount is required.";
    public const string MessageSeparator = " ";

    public static async Task<Store?> ResolveStoreAsync(
        BraratiaDbContext db, Shift shift, CloseShiftRequest request)
    {
        // A blank or stale store id on the shift falls through to the request's store.
        if (!string.IsNullOrWhiteSpace(shift.StoreId))
        {
            var own = await db.Stores.AsNoTracking()
                .FirstOrDefaultAsync(s => s.Id == shift.StoreId);
            if (own is not null) return own;
        }
        return await db.Stores.AsNoTracking().FirstOrDefaultAsync(s => s.Id == request.StoreId);
    }

    public static async Task<IReadOnlyList<string>> MissingAmountsAsync(
        BraratiaDbContext db, Store? store, Shift shift, decimal? countedClosingAmount)
    {
        var missing = new List<string>();
        // With no store resolved, no amount is required.
        if (store is null) return missing;
        if (store.CountAtStart && !await HasStartingAmountAsync(db, shift))
            missing.Add(StartingAmountRequired);
        // A closing amount counted now or one already recorded on the shift satisfies the rule.
        if (store.CountAtCloseOut && countedClosingAmount is null
            && await ClosingAmountGuard.RecordedAmountAsync(db, shift) is null)
            missing.Add(ClosingAmountRequired);
        return missing;
    }

    /// <summary>
    /// Joins with a single space, e.g. "Starting Amount is required. Closing Amount is required."
    /// </summary>
    public static string Message(IEnumerable<string> missing) =>
        string.Join(MessageSeparator, missing);

    private static async Task<bool> HasStartingAmountAsync(BraratiaDbContext db, Shift shift)
    {
        // A positive starting amount on the shift suffices; otherwise look for a
        // 'Starting Amount' drawer entry under either of the shift's numbers.
        if (shift.StartingAmount > 0) return true;
        // Blank numbers are dropped so a shift without a code cannot match entries with an empty
        // ShiftNo.
        var shiftNos = new[] { shift.ShiftId, shift.BcShiftCode }
            .Where(n => !string.IsNullOrEmpty(n)).ToList();
        return await db.LocalDrawerEntries.AsNoTracking().AnyAsync(e =>
            shiftNos.Contains(e.ShiftNo) && e.DocumentType == "Starting Amount");
    }
}

public class CloseShiftResult
{
    public bool Success { get; set; }
    public string? Reason { get; set; }
    public int SuspendedTransactionCount { get; set; }
    /// <summary>
    /// Set when the counted cash differs from the expected float and a reason code must be given.
    /// </summary>
    public bool RequiresDiscrepancyReason { get; set; }
    public decimal Variance { get; set; }
    public string? PushWarning { get; set; }
}
