/*
 * Opens, adjusts and closes till shifts in the local EF Core database and sends the changes to
 * Business Central through push services. Opening a shift, recording a drawer entry and changing a
 * shift's status each save locally before pushing, so a failed or refused push leaves the local
 * record in place. Undelivered or refused pushes become operator text in LastStartingAmountWarning
 * or LastDrawerEntryWarning. Each warning is reset at the start of its method, so a caller must
 * read it right after that call. Receipts are printed last, after the save and the push attempt.
 */
using System.Collections.Concurrent;
using System.Windows;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class ShiftService : IShiftService
{
    private readonly BraratiaDbContext _db;
    private readonly IShiftPushService _shiftPush;
    private readonly ILocalSettingsService _settings;
    /// <summary>
    /// Used to create a fresh scope for each push, so the drawer and cash-drop push services are
    /// resolved only when needed.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;
    private readonly INumberSeriesService _numbers;
    private readonly IReceiptPrinter _receiptPrinter;

    /// <summary>
    /// Set by OpenShiftAsync only. It stays null when the opening amount is zero, the push
    /// succeeds, or the push is still waiting.
    /// </summary>
    public string? LastStartingAmountWarning { get; private set; }

    public ShiftService(
        BraratiaDbContext db,
        IShiftPushService shiftPush,
        ILocalSettingsService settings,
        IServiceProvider serviceProvider,
        INumberSeriesService numbers,
        IReceiptPrinter receiptPrinter)
    {
        _db = db;
        _shiftPush = shiftPush;
        _settings = settings;
        _serviceProvider = serviceProvider;
        _numbers = numbers;
        _receiptPrinter = receiptPrinter;
    }

    /// <summary>
    /// Looks up the staff member's drawer name. It then looks for an unclosed shift (Open or
    /// Suspended, no end time) of a different staff member whose card has the same drawer. Example:
    /// staff 7 and staff 9 both have drawer "D1" and staff 9 has an open shift, so this returns D1
    /// with staff 9's shift and name.
    /// </summary>
    internal async Task<DrawerHolder?> FindShiftHoldingDrawerAsync(int staffId)
    {
        var drawer = await _db.Staff.AsNoTracking()
            .Where(s => s.Id == staffId)
            .Select(s => s.Drawer)
            .FirstOrDefaultAsync();

        // With no drawer there is nothing to compare, so null is returned. OpenShiftAsync refuses
        // a blank drawer before calling this.
        if (string.IsNullOrWhiteSpace(drawer)) return null;

        // The StaffId filter excludes the caller's own shifts, which GetOpenShiftForStaffAsync
        // checks separately. With no ordering, any one of several holders may be returned.
        var row = await _db.Shifts.AsNoTracking()
            .Where(s => s.StaffId != staffId && s.EndDateTime == null
                      && (s.Status == BRARATIA.App.Data.Entities.ShiftStatus.Open
                       || s.Status == BRARATIA.App.Data.Entities.ShiftStatus.Suspended))
            .Join(_db.Staff.AsNoTracking().Where(st => st.Drawer == drawer),
                  s => s.StaffId,
                  st => st.Id,
                  (s, st) => new { s.ShiftId, s.BcShiftCode, st.Name })
            .FirstOrDefaultAsync();

        // The BC shift code is shown when present; otherwise the local shift number is shown.
        return row == null ? null : new DrawerHolder(drawer, row.BcShiftCode ?? row.ShiftId, row.Name);
    }

    internal sealed record DrawerHolder(string Drawer, string ShiftNo, string StaffName);

    /// <summary>
    /// If several unclosed shifts exist, the oldest is returned. ShiftId breaks ties between equal
    /// start times, so repeated calls pick the same one.
    /// </summary>
    public async Task<Shift?> GetOpenShiftForStaffAsync(int staffId)
    {
        // Open or Suspended — both count as "not closed" for the local
        // sanity guard against double-opens at one till.
        return await _db.Shifts
            .Where(s => s.StaffId == staffId
                     && s.EndDateTime == null
                     && (s.Status == ShiftStatus.Open || s.Status == ShiftStatus.Suspended))
            .OrderBy(s => s.StartDateTime)
            .ThenBy(s => s.ShiftId)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Runs every check before anything is written, and each failed check throws
    /// InvalidOperationException with operator-facing text. The shift number is reserved only after
    /// all checks pass, so a refused opening consumes no number. After saving, the shift is pushed,
    /// and a positive starting amount is then recorded as a drawer entry, pushed and optionally
    /// printed.
    /// </summary>
    public async Task<Shift> OpenShiftAsync(int staffId, string storeId, decimal startingAmount, bool printStartingReceipt = true)
    {
        LastStartingAmountWarning = null;

        // Fail closed: a shift is only opened on a valid subscription.
        var cfg = await _db.ReconciliationConfigs.FirstOrDefaultAsync();
        // When no config row exists, cfg is null and the opening goes ahead; only a row marked
        // invalid stops it. A blank reason falls back to the shared SubscriptionNotValid text.
        if (cfg != null && !cfg.SubscriptionValid)
            throw new InvalidOperationException(
                string.IsNullOrWhiteSpace(cfg.SubscriptionInvalidReason)
                    ? ShiftTransitionReasons.SubscriptionNotValid
                    : cfg.SubscriptionInvalidReason);

        // Resolved up front so a store without a cash method is refused before a shift or drawer
        // entry exists.
        var cashCode = await ResolveCashCodeAsync(storeId);
        if (string.IsNullOrWhiteSpace(cashCode))
            throw new InvalidOperationException(
                $"Store {storeId} has no payment method with Default Function Cash. Set one on Store Payment Methods before opening a shift.");

        // Refuse an operator who hasn't been given a drawer yet.
        var staffRow = await _db.Staff.AsNoTracking()
            .Where(s => s.Id == staffId)
            .Select(s => new { s.Name, s.Drawer })
            .FirstOrDefaultAsync();
        // An unknown staff id gives a null row and is refused here too. The message then names the
        // staff member by the numeric id, formatted with the invariant culture.
        if (string.IsNullOrWhiteSpace(staffRow?.Drawer))
            throw new InvalidOperationException(
                $"Staff member {(string.IsNullOrWhiteSpace(staffRow?.Name) ? staffId.ToString(System.Globalization.CultureInfo.InvariantCulture) : staffRow.Name)} has no Drawer on the Staff card. Fill in Drawer for {(string.IsNullOrWhiteSpace(staffRow?.Name) ? staffId.ToString(System.Globalization.CultureInfo.InvariantCulture) : staffRow.Name)} before opening a shift.");

        // A Drawer belongs to exactly one person at a time. If it already has
        // a shift open for somebody else, refuse — and name that holder,
        // so the operator knows whose shift is in the way.
        var drawerOwner = await FindShiftHoldingDrawerAsync(staffId);
        // Another person's shift on the same drawer is checked before the caller's own open shift,
        // so the message names whoever actually holds the drawer.
        if (drawerOwner != null)
            throw new InvalidOperationException(
                $"Drawer {drawerOwner.Drawer} already has shift {drawerOwner.ShiftNo} open for {drawerOwner.StaffName}. Close that shift before opening a new one on this drawer.");

        var existing = await GetOpenShiftForStaffAsync(staffId);
        if (existing != null)
        {
            // Name whose shift it is holding, and on which till.
            var existingStaffName = await _db.Staff.AsNoTracking()
                .Where(s => s.Id == staffId)
                .Select(s => s.Name)
                .FirstOrDefaultAsync() ?? string.Empty;
            throw new InvalidOperationException(
                $"{existingStaffName} already has shift {existing.BcShiftCode ?? existing.ShiftId} open on till {existing.DeviceId ?? string.Empty}. Close that shift before opening a new one.");
        }

        // An unset device id is stored as an empty string rather than null.
        var deviceId = await _settings.GetAsync("pos.deviceId") ?? string.Empty;

        // Shift codes come from the local number series.
        var shiftId = await _numbers.ReserveNextAsync(BRARATIA.App.Data.Entities.NumberCounterType.Shift, storeId);

        // StartDateTime is UTC. Two separate Guids are generated, one for the idempotency key and
        // one for the system id.
        var shift = new Shift
        {
            ShiftId = shiftId,
            StoreId = storeId,
            StaffId = staffId,
            DeviceId = deviceId,
            StartDateTime = DateTime.UtcNow,
            StartingAmount = startingAmount,
            Status = ShiftStatus.Open,
            IdempotencyKey = Guid.NewGuid().ToString(),
            SystemId = Guid.NewGuid(),
            SystemModifiedAt = DateTime.UtcNow
        };

        _db.Shifts.Add(shift);
        // Saving before the push means the shift exists on the till whatever the push returns. The
        // push result is not inspected here.
        await _db.SaveChangesAsync();

        await _shiftPush.TryPushOpenAsync(shift);

        // Record the opening amount in BC as a Starting Amount drawer event.
        // Non-zero openings only: nothing is recorded, pushed or printed for
        // a zero opening and the shift simply has no starting amount.
        if (startingAmount <= 0)
            return shift;

        // Both staffRow and its Drawer were checked non-blank above, which the null-forgiving
        // operators rely on.
        var drawerId = staffRow!.Drawer!;

        // Runs the same lookup as the earlier check, so it returns the same non-empty code.
        var paymentMethodCode = await ResolveCashCodeAsync(storeId);

        // The posting date and time use local clock time, while the shift's StartDateTime is UTC.
        // Near midnight, the two can fall on different dates.
        var now = DateTime.Today;
        var postingDate = now.ToString("yyyy-MM-dd");
        var postingTime = DateTime.Now.ToString("HH:mm:ss");

        var entry = new LocalDrawerEntry
        {
            ShiftNo = shiftId,
            DrawerId = drawerId,
            DocumentType = "Starting Amount",
            Description = "Starting amount initialized",
            PaymentMethod = paymentMethodCode,
            Amount = startingAmount,
            PostingDate = postingDate,
            PostingTime = postingTime,
            StaffId = staffId,
            StoreId = storeId,
            ReasonCode = "",
            SyncedToBC = false,
            IdempotencyKey = Guid.NewGuid().ToString(),
            CreatedAt = DateTime.UtcNow
        };

        _db.LocalDrawerEntries.Add(entry);
        // Stored with SyncedToBC false, so the entry is on the till before any push is attempted.
        await _db.SaveChangesAsync();

        try
        {
            // The scope is disposed at the end of the try block, together with the push service
            // resolved from it.
            using var scope = _serviceProvider.CreateScope();
            var drawerPush = scope.ServiceProvider.GetRequiredService<IDrawerEntryPushService>();
            var drawerOutcome = await drawerPush.TryPushAsync(entry);
            // Only a successful push marks the entry synced and saves again. Every other outcome
            // leaves SyncedToBC false.
            if (drawerOutcome.Success)
            {
                entry.SyncedToBC = true;
                await _db.SaveChangesAsync();
            }
            else if (!drawerOutcome.Waiting && drawerOutcome.Undelivered)
            {
                // The entry was not delivered; tell the operator on the spot.
                LastStartingAmountWarning =
                    BcOperatorReason.SavedOnTillUndelivered("opening amount", drawerOutcome.Reason);
                // The logger is optional; if none is registered, the warning is still set but
                // nothing is logged.
                scope.ServiceProvider.GetService<ILogger<ShiftService>>()?
                    .LogWarning("Starting amount for shift {ShiftNo} was not delivered to Business Central.", shiftId);
            }
            else if (!drawerOutcome.Waiting && !string.IsNullOrWhiteSpace(drawerOutcome.Reason))
            {
                // A push that is neither waiting nor undelivered, but carries a reason, is treated
                // as refused. A waiting outcome sets no warning.
                LastStartingAmountWarning =
                    BcOperatorReason.SavedOnTillRefused("opening amount", drawerOutcome.Reason);
                scope.ServiceProvider.GetService<ILogger<ShiftService>>()?
                    .LogWarning("Starting amount for shift {ShiftNo} was refused by Business Central: {Reason}", shiftId, drawerOutcome.Reason);
            }
        }
        catch
        {
            // The shift is open and the starting amount recorded — a failed
            // push must never block that.
        }

        // Staff and store are loaded with FirstAsync, which throws if either row is missing. That
        // exception is not caught and would surface after the shift and entry were saved.
        if (printStartingReceipt)
        {
            var staff = await _db.Staff.FirstAsync(x => x.Id == staffId);
            var store = await _db.Stores.FirstAsync(x => x.Id == storeId);

            // The receipt shows the fixed label "Cash" rather than the store's resolved payment
            // method code.
            const string startingCash = "Cash";

            // RecordedAt is the shift's UTC start time, not the local posting time stored on the
            // drawer entry.
            await _receiptPrinter.PrintOpeningAmountAsync(new OpeningAmountReport
            {
                StaffName = staff.Name,
                StoreName = store.Name,
                StoreId = store.Id,
                City = store.City,
                Zip = store.Zip,
                PaymentMethod = startingCash,
                Amount = startingAmount,
                RecordedAt = shift.StartDateTime
            }, staffId);
        }

        return shift;
    }

    /// <summary>
    /// The paymentMethodCode of the store's Default-Function-Cash method.
    /// An empty result means the store has none configured.
    /// </summary>
    private async Task<string> ResolveCashCodeAsync(string storeId)
    {
        // Loads all of the store's payment methods and matches the default function in memory. If
        // more than one matches, the first row returned wins; if none match, the result is an
        // empty string.
        var methods = await _db.StorePaymentMethods
            .Where(m => m.StoreId == storeId)
            .Select(m => new { m.PaymentMethodCode, m.DefaultFunction })
            .ToListAsync();
        return methods.FirstOrDefault(m => TenderRoleService.Matches(m.DefaultFunction, "Cash"))?.PaymentMethodCode ?? string.Empty;
    }

    /// <summary>
    /// Reports problems through a Failed result instead of throwing. It writes only the closing
    /// amount, leaves the status unchanged and pushes nothing, so closing the shift is left to
    /// TransitionAsync.
    /// </summary>
    public async Task<RecordClosingAmountResult> RecordClosingAmountAsync(string shiftId, decimal amount)
    {
        if (amount < 0)
            return RecordClosingAmountResult.Failed("Closing amount cannot be negative");

        var shift = await _db.Shifts.FirstOrDefaultAsync(s => s.ShiftId == shiftId);
        if (shift == null)
            return RecordClosingAmountResult.Failed("Shift not found");

        // A Suspended shift is refused as well as a Closed one.
        if (shift.Status != Data.Entities.ShiftStatus.Open)
            return RecordClosingAmountResult.Failed("Cannot record a closing amount on a shift that is not open");

        // A shift takes one closing count and it is final. A second count
        // is refused before anything is written.
        var already = await ClosingAmountGuard.RecordedAmountAsync(_db, shift);
        if (already.HasValue)
            return RecordClosingAmountResult.Failed(ClosingAmountGuard.AlreadyRecordedMessage(shift.ShiftId, already.Value));

        // Math.Round with no mode uses banker's rounding: 12.345 becomes 12.34 and 12.355 becomes
        // 12.36.
        shift.ClosingAmount = Math.Round(amount, 2);
        shift.SystemModifiedAt = DateTime.UtcNow;
        await _db.SaveChangesAsync();

        return RecordClosingAmountResult.Ok(shift);
    }

    /// <summary>
    /// Fills in a starting amount on an open shift that has none. Only the shift row is updated; no
    /// drawer entry is created, and nothing is pushed or printed here.
    /// </summary>
    public async Task<RecordClosingAmountResult> RecordStartingAmountAsync(string shiftId, decimal amount)
    {
        if (amount < 0)
            return RecordClosingAmountResult.Failed("Starting amount cannot be negative");

        var shift = await _db.Shifts.FirstOrDefaultAsync(s => s.ShiftId == shiftId);
        if (shift == null)
            return RecordClosingAmountResult.Failed("Shift not found");

        if (shift.Status != Data.Entities.ShiftStatus.Open)
            return RecordClosingAmountResult.Failed("Cannot record a starting amount on a shift that is not open");

        // OpenShiftAsync records the opening only when it is positive, so
        // zero can legitimately mean "never recorded". Refuse to overwrite a
        // recorded amount.
        if (shift.StartingAmount > 0)
            return RecordClosingAmountResult.Failed("Starting amount was already recorded when the shift was opened");

        // Zero is accepted, and a stored zero still counts as not recorded, so a later call can
        // overwrite it.
        shift.StartingAmount = Math.Round(amount, 2);
        shift.SystemModifiedAt = DateTime.UtcNow;
        await _db.SaveChangesAsync();

        return RecordClosingAmountResult.Ok(shift);
    }

    public string? LastDrawerEntryWarning { get; private set; }

    /// <summary>
    /// The document type picks both the number series and the push service: safe and bank drops get
    /// a reserved document number and go to the cash-drop push. Additions and removals have no
    /// number and go to the drawer-entry push. The entry is saved, a push is attempted and a slip
    /// is printed unless printSlip is false.
    /// </summary>
    public async Task<LocalDrawerEntry> RecordDrawerEntryAsync(string shiftId, string documentType, decimal amount,
        string reasonCode = "", string comment = "", bool printSlip = true)
    {
        LastDrawerEntryWarning = null;

        // Only the drops have a number series; the drawer movements have none.
        TillSeriesAction? series = documentType switch
        {
            ExpectedCashCalculator.AddToDrawerType or ExpectedCashCalculator.RemovedFromDrawerType => null,
            ExpectedCashCalculator.SafeDropType => TillSeriesAction.SafeDrop,
            ExpectedCashCalculator.BankDropType => TillSeriesAction.BankDrop,
            _ => throw new InvalidOperationException($"{documentType} is not a drawer entry.")
        };
        // The type is checked first, so an unknown type is reported even when the amount is also
        // invalid.
        if (amount <= 0)
            throw new InvalidOperationException($"{documentType} amount must be greater than 0.");

        // Read without tracking because the shift itself is not changed here.
        var shift = await _db.Shifts.AsNoTracking().FirstOrDefaultAsync(s => s.ShiftId == shiftId)
            ?? throw new InvalidOperationException("Shift not found");
        if (shift.Status != ShiftStatus.Open)
            throw new InvalidOperationException($"Cannot record {documentType} on a shift that is not open");

        var staff = await _db.Staff.AsNoTracking().FirstAsync(s => s.Id == shift.StaffId);
        var store = await _db.Stores.AsNoTracking().FirstAsync(s => s.Id == shift.StoreId);
        string? documentNo = null;
        // Unwraps the nullable action for drop types; additions and removals skip both the series
        // check and the number reservation.
        if (series is { } action)
        {
            // A blank drop series is refused before a number is reserved, as income and expense are.
            var blocked = TillReadinessService.SeriesBlock(store, store.Id, action);
            if (blocked != null)
                throw new InvalidOperationException(blocked);
            // Reserved only after the series check passes, so a blocked drop consumes no number.
            documentNo = await _numbers.ReserveNextAsync(
                action == TillSeriesAction.SafeDrop ? NumberCounterType.SafeDrop : NumberCounterType.BankDrop, store.Id);
        }

        var cashCode = await ResolveCashCodeAsync(store.Id);
        // One local timestamp feeds the posting date, the posting time and the slip, so all three
        // agree.
        var now = DateTime.Now;
        // Example: a removal of 50 is stored as -50, and an addition of 50 is stored as 50. Drop
        // entries are negative too, and the entry's Comment holds the drop number instead of the
        // comment.
        var entry = new LocalDrawerEntry
        {
            ShiftNo = shift.ShiftId,
            DrawerId = staff.Drawer,
            DocumentType = documentType,
            Description = string.IsNullOrWhiteSpace(comment) ? documentType : comment,
            PaymentMethod = cashCode,
            // Only an addition puts cash in; removals and drops are stored as negative amounts.
            Amount = documentType == ExpectedCashCalculator.AddToDrawerType ? amount : -amount,
            PostingDate = now.ToString("yyyy-MM-dd"),
            PostingTime = now.ToString("HH:mm:ss"),
            StaffId = staff.Id,
            StoreId = store.Id,
            ReasonCode = reasonCode,
            // A drop's number is its reference, which the history, the upload and the slip show.
            Comment = documentNo ?? comment,
            SyncedToBC = false,
            IdempotencyKey = Guid.NewGuid().ToString(),
            CreatedAt = DateTime.UtcNow
        };
        _db.LocalDrawerEntries.Add(entry);
        // Saved with SyncedToBC false. Unlike the opening amount, a successful push here does not
        // set SyncedToBC.
        await _db.SaveChangesAsync();

        try
        {
            // Pushed at once as the starting amount is; an entry not delivered stays for the drawer drain.
            using var scope = _serviceProvider.CreateScope();
            // The subject word is used in the operator warning text.
            var subject = series == null ? "drawer entry" : "drop";
            var outcome = series == null
                ? await scope.ServiceProvider.GetRequiredService<IDrawerEntryPushService>().TryPushAsync(entry)
                : await scope.ServiceProvider.GetRequiredService<ICashDropPushService>().TryPushAsync(entry);
            // The warning rules match the opening-amount push: undelivered takes priority, then a
            // refusal with a reason. Success and waiting outcomes set no warning.
            if (!outcome.Success && !outcome.Waiting && outcome.Undelivered)
                LastDrawerEntryWarning = BcOperatorReason.SavedOnTillUndelivered(subject, outcome.Reason);
            else if (!outcome.Success && !outcome.Waiting && !string.IsNullOrWhiteSpace(outcome.Reason))
                LastDrawerEntryWarning = BcOperatorReason.SavedOnTillRefused(subject, outcome.Reason);
        }
        catch
        {
            // The entry is recorded; a failed push must never undo that.
        }

        // With printSlip false, the entry is returned before any printer call.
        if (!printSlip)
            return entry;
        // A drop prints a cash-drop slip showing the positive amount the operator entered, not the
        // negative stored value.
        if (series != null)
        {
            // Reference can be non-null-asserted here because a drop always reserved a number
            // above.
            await _receiptPrinter.PrintCashDropAsync(new Reports.CashDropReport
            {
                DropType = series == TillSeriesAction.SafeDrop ? "Safe" : "Bank",
                ShiftNo = shift.BcShiftCode ?? shift.ShiftId,
                RegisterNo = shift.DeviceId ?? string.Empty,
                StaffName = staff.Name,
                StaffId = staff.Id,
                PaymentMethod = cashCode,
                StoreName = store.Name,
                StoreId = store.Id,
                Amount = amount,
                Reference = documentNo!,
                RecordedAt = now
            });
            return entry;
        }

        // Additions and removals print separate slips. Both put the reason code in the
        // ReasonDescription field as well as in ReasonCode.
        if (documentType == ExpectedCashCalculator.AddToDrawerType)
            await _receiptPrinter.PrintAddToDrawerAsync(new Reports.AddToDrawerReport
            {
                Amount = amount, RecordedAt = now, StaffName = staff.Name, StoreName = store.Name, StoreId = store.Id,
                ReasonDescription = reasonCode, PaymentMethod = cashCode, ReasonCode = reasonCode, Comments = comment
            }, staff.Id);
        else
            await _receiptPrinter.PrintRemoveFromDrawerAsync(new Reports.RemoveFromDrawerReport
            {
                Amount = amount, RecordedAt = now, StaffName = staff.Name, StoreName = store.Name, StoreId = store.Id,
                ReasonDescription = reasonCode, PaymentMethod = cashCode, ReasonCode = reasonCode, Comments = comment
            }, staff.Id);
        return entry;
    }

    /// <summary>
    /// Single entry point for all shift state transitions. Checks that the shift exists
    /// and is not closed, applies the transition's target status and persists.
    /// ShiftPushService mirrors the transition to BC afterwards.
    /// </summary>
    public async Task<ShiftTransitionResult> TransitionAsync(string shiftId, ShiftTransition transition,
        CancellationToken ct = default)
    {
        // Failures are returned as short code strings rather than thrown.
        var shift = await _db.Shifts.FirstOrDefaultAsync(s => s.ShiftId == shiftId, ct);
        if (shift == null) return ShiftTransitionResult.Failed("SHIFT_NOT_FOUND");

        // Any non-closed shift, Open or Suspended, accepts any transition; the target status comes
        // from the transition alone. A Closed shift cannot change again.
        if (shift.Status == ShiftStatus.Closed)
            return ShiftTransitionResult.Failed("SHIFT_ALREADY_CLOSED");

        var target = ShiftTransitionTokens.TargetStatus(transition);

        shift.Status = target;
        // Setting EndDateTime on close removes the shift from the unclosed-shift queries above,
        // freeing the staff member and the drawer.
        if (target == ShiftStatus.Closed)
            shift.EndDateTime = DateTime.UtcNow;

        shift.SystemModifiedAt = DateTime.UtcNow;
        // The status is saved before the push, so a push failure does not undo the local
        // transition.
        await _db.SaveChangesAsync(ct);

        var push = await _shiftPush.TryPushTransitionAsync(shift, transition, ct);

        // The result is Ok once the local save succeeds; any push problem comes back only as the
        // warning.
        return ShiftTransitionResult.Ok(shift, push.Warning);
    }
}
