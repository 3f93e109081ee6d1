using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Reports;
using Microsoft.EntityFrameworkCore;
namespace BRARATIA.App.Services;
public class CloseShiftService : ICloseShiftService
{
    private readonly BraratiaDbContext _db;
    private readonly IZReportService _zReportService;
    private readonly IZReportPrinter _printer;
    private readonly IShiftService _shiftService;
    private readonly ISuspendService _suspendService;
    private readonly IDrawerEntryPushService? _drawerPush;
    public CloseShiftService(BraratiaDbContext db, IZReportService zReportService, IZReportPrinter printer, IShiftService shiftService, ISuspendService suspendService, IDrawerEntryPushService? drawerPush = null)
    {
        _db = db;
        _zReportService = zReportService;
        _printer = printer;
        _shiftService = shiftService;
        _suspendService = suspendService;
        _drawerPush = drawerPush;
    }

    public async Task<CloseShiftResult> CloseShiftAsync(CloseShiftRequest request)
    {
        var shift = await _db.Shifts.FirstOrDefaultAsync(x => x.ShiftId == request.ShiftId);
        if (shift == null)
            return new CloseShiftResult { Success = false, Reason = "SHIFT_NOT_FOUND" };

        // Resolve the store's cash method code once; it is used by the counting
        // check, the variance gate and the reconciliation below.
        var cashCode = await ResolveCashCodeAsync(shift.StoreId);

        if (shift.Status == ShiftStatus.Closed)
            return new CloseShiftResult { Success = false, Reason = "SHIFT_ALREADY_CLOSED" };

        // A close that is missing a required amount is rejected before anything
        // persistent happens.
        var store = await CloseShiftRequirements.ResolveStoreAsync(_db, shift, request);
        // Tender lines exist only when the request carries at least one declaration. Otherwise
        // later steps fall back to ExpectedCash.
        var tenderLines = request.ReconciliationLines?.Count > 0
            ? await BuildTenderLinesAsync(shift, request, cashCode) : null;
        // The first counted cash line supplies the closing amount and the cash figure for the
        // missing-amounts check.
        var cashCount = tenderLines?.FirstOrDefault(l => l.Counted && ExpectedCashCalculator.IsCash(l.PaymentMethodCode, cashCode));
        var missing = await CloseShiftRequirements.MissingAmountsAsync(_db, store, shift, cashCount?.DeclaredAmount);
        if (missing.Count > 0)
            return new CloseShiftResult { Success = false, Reason = CloseShiftRequirements.Message(missing) };

        if (cashCount != null)
            shift.ClosingAmount = cashCount.DeclaredAmount;

        // Day-end reconciliation gating. When the feature is on and the store is
        // enrolled, a variance beyond the configured tolerance cannot close the day
        // without a valid discrepancy reason, which is then recorded on the shift.
        var reconConfig = await _db.ReconciliationConfigs.FirstOrDefaultAsync();
        // Enrollment is checked against the request's StoreId, not the shift's StoreId.
        if (reconConfig is { EnableDayEndReconciliation: true }
            && await _db.ReconciliationStoreEnrollments.AnyAsync(s => s.StoreId == request.StoreId)
            && (tenderLines != null || request.ExpectedCash.HasValue))
        {
            // Against per-tender declarations the gate sees every counted tender's
            // variance; without lines the cash-computed variance is the gate.
            var lineVariances = tenderLines?
                .Where(l => l.Counted && Math.Abs(l.Variance) > reconConfig.OverShortTolerance).ToList();
            // Only the tenders beyond tolerance add to the reported variance. With a tolerance of
            // 1.00, cash at -5.00 and card at +0.50 give -5.00, because card is left out. Without
            // lines, the variance is the closing amount minus ExpectedCash.
            var declaredVariance = lineVariances != null
                ? lineVariances.Sum(l => l.Variance)
                : (shift.ClosingAmount ?? 0m) - request.ExpectedCash!.Value;
            // With lines, the gate trips when any counted tender is beyond tolerance. Tenders
            // beyond tolerance in opposite directions can cancel in declaredVariance and still
            // trip the gate.
            var variance = lineVariances != null ? lineVariances.Count > 0 : Math.Abs(declaredVariance) > reconConfig.OverShortTolerance;
            if (variance)
            {
                // With an explicit reason the close goes through; without one it is
                // blocked only when the configuration demands a reason.
                var hasApprovedReason = !string.IsNullOrWhiteSpace(request.DiscrepancyReasonCode);
                // The close is blocked only when both flags are set. Otherwise, with no reason,
                // the close goes ahead and no reason is recorded on the shift.
                if (!hasApprovedReason
                    && reconConfig.DiscrepancyReasonCodeMandatory && reconConfig.BlockCloseOnDiscrepancy)
                {
                    return new CloseShiftResult
                    {
                        Success = false,
                        Reason = "Day close is blocked. Enter a discrepancy reason to continue.",
                        RequiresDiscrepancyReason = true,
                        Variance = declaredVariance
                    };
                }

                if (hasApprovedReason)
                {
                    // Validate against the store-AWARE code list (global codes
                    // plus the ones this store owns) and the direction it allows.
                    var reasonStoreId = (request.StoreId ?? string.Empty).Trim().ToUpperInvariant();
                    var reason = await _db.CashDiscrepancyReasons.FirstOrDefaultAsync(r =>
                        r.Code == request.DiscrepancyReasonCode
                        && (r.StoreId == string.Empty || r.StoreId == reasonStoreId));
                    // A net variance of exactly zero counts as "over", so a reason must allow
                    // "over" or "both".
                    var direction = declaredVariance < 0 ? "short" : "over";
                    var appliesTo = (reason?.AppliesTo ?? string.Empty).Trim().ToLowerInvariant();
                    var directionOk = appliesTo == "both" || appliesTo == direction;
                    if (reason is null || reason.Blocked || !directionOk)
                    {
                        return new CloseShiftResult
                        {
                            Success = false,
                            Reason = "The selected discrepancy reason is not valid for this variance.",
                            RequiresDiscrepancyReason = true,
                            Variance = declaredVariance
                        };
                    }
                    shift.DiscrepancyReasonCode = request.DiscrepancyReasonCode;
                }
            }
        }

        // Expire stale suspends first so a suspend that has just aged out no
        // longer stands in the way of closing the shift.
        try { await _suspendService.ExpireOldSuspendsAsync(); }
        catch { /* non-critical — proceed with the gate */ }

        // Block only on this staff member's active, unexpired suspends from the
        // local calendar day.
        var nowUtc = DateTime.UtcNow;
        // Local midnight is converted to UTC so it compares with SuspendedAt. Suspends from before
        // today do not block the close.
        var todayLocalStartUtc = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Local).ToUniversalTime();
        var suspended = await _db.SuspendedSales
            .Where(x => x.StoreId == request.StoreId
                && x.OriginalStaffId == request.StaffId
                && x.Status == SuspendStatus.Active
                && x.ExpiresAt > nowUtc
                && x.SuspendedAt >= todayLocalStartUtc)
            .ToListAsync();
        if (suspended.Any())
            return new CloseShiftResult { Success = false, Reason = "SUSPENDED_TRANSACTIONS", SuspendedTransactionCount = suspended.Count };

        // This saves immediately, before the shift transition. It returns null when reconciliation
        // is off or there is nothing to reconcile.
        var reconciliation = await SaveReconciliationAsync(shift, request, reconConfig, tenderLines, cashCode);

        var closingCountEntry = await ClosingCountEntry.EnsureAsync(_db, shift, cashCode);
        // The drawer entry is pushed only when one was produced and a push service was supplied.
        if (closingCountEntry != null && _drawerPush is not null)
            await _drawerPush.TryPushAsync(closingCountEntry);

        var transition = await _shiftService.TransitionAsync(request.ShiftId, ShiftTransition.Close);
        if (!transition.Success)
        {
            // The reconciliation saved for this attempt is removed so a failed
            // close does not leave it behind.
            if (reconciliation is not null)
            {
                // Removing the header only works because this context is still tracking it from
                // the earlier save.
                _db.ShiftReconciliations.Remove(reconciliation);
                await _db.SaveChangesAsync();
            }

            return new CloseShiftResult
            {
                Success = false,
                Reason = transition.ErrorReason
            };
        }

        // This persists the shift's ClosingAmount and DiscrepancyReasonCode, and only after the
        // End transition has succeeded.
        await _db.SaveChangesAsync();

        // The report is built after the save so it reads the closed shift and its stored figures.
        var zReport = await _zReportService.BuildAsync(request.ShiftId);
        await _printer.PrintAsync(zReport);

        return new CloseShiftResult { Success = true, PushWarning = transition.PushWarning };
    }

    /// <summary>
    /// The payment method code of the store's cash-function method, or an empty
    /// string when the store has none.
    /// </summary>
    private async Task<string> ResolveCashCodeAsync(string storeId)
    {
        // Only the code and function are loaded, because the cash method is picked in memory.
        var methods = await _db.StorePaymentMethods
            .Where(m => m.StoreId == storeId)
            .Select(m => new { m.PaymentMethodCode, m.DefaultFunction })
            .ToListAsync();
        // This returns an empty string when no method has the cash function. The cash checks then
        // run against that empty code.
        return methods.FirstOrDefault(m => TenderRoleService.Matches(m.DefaultFunction, "Cash"))?.PaymentMethodCode
            ?? string.Empty;
    }

    /// <summary>
    /// Builds the day close's tender breakdown from the shift's completed
    /// payments, one row per store payment method: a line's declared amount
    /// comes from matching declarations by code (trimmed, case-insensitive),
    /// a counted method without a declaration counts as 0, and an uncounted
    /// method is listed with its taken amount only when something was taken.
    /// </summary>
    private async Task<List<TenderLine>> BuildTenderLinesAsync(Shift shift, CloseShiftRequest request, string cashCode)
    {
        var methods = await _db.StorePaymentMethods.AsNoTracking()
            .Where(m => m.StoreId == shift.StoreId)
            .ToListAsync();

        var payments = await _db.RetailTransactions.AsNoTracking()
            .Where(t => t.ShiftId == shift.ShiftId && t.PosStatus == PosStatus.Completed)
            .SelectMany(t => t.Payments)
            .ToListAsync();

        // Codes are grouped after trimming and upper-casing, so duplicate declarations are summed.
        // " cash" at 20 and "CASH" at 30 declare 50 under "CASH".
        var declared = request.ReconciliationLines
            .GroupBy(l => (l.PaymentMethodCode ?? string.Empty).Trim().ToUpperInvariant())
            .ToDictionary(g => g.Key, g => g.Sum(l => l.DeclaredAmount));

        var lines = new List<TenderLine>();
        foreach (var method in methods)
        {
            var code = method.PaymentMethodCode;
            // The cash method expects request.ExpectedCash; every other method
            // sums what was actually taken.
            var expected = ExpectedCashCalculator.IsCash(code, cashCode)
                ? request.ExpectedCash.GetValueOrDefault()
                : payments.Where(p => string.Equals(p.PaymentMethodCode, code, StringComparison.OrdinalIgnoreCase))
                    .Sum(p => p.AmountApplied);
            if (method.CountingRequired)
                lines.Add(new TenderLine(code, expected,
                    declared.GetValueOrDefault(code.Trim().ToUpperInvariant()), Counted: true));
            else if (expected != 0m)
                lines.Add(new TenderLine(code, expected, expected, Counted: false));
            // An uncounted method nothing was taken in stays off the report
        }
        return lines;
    }

    /// <summary>Persists the shift-reconciliation header and its per-tender lines.</summary>
    private async Task<ShiftReconciliation?> SaveReconciliationAsync(Shift shift, CloseShiftRequest request, ReconciliationConfig? reconConfig, List<TenderLine>? tenderLines, string cashCode)
    {
        // Nothing is recorded unless day-end reconciliation is enabled. This does not depend on
        // store enrollment.
        if (reconConfig is not { EnableDayEndReconciliation: true })
            return null;

        if (tenderLines == null && !request.ExpectedCash.HasValue)
            return null;

        // Without per-tender lines a single cash line is recorded, expecting
        // ExpectedCash against the shift's closing amount.
        var lines = tenderLines ?? new List<TenderLine>
        {
            new(cashCode, request.ExpectedCash!.Value,
                shift.ClosingAmount ?? 0m, Counted: true)
        };

        var staffName = await _db.Staff.AsNoTracking()
            .Where(s => s.Id == shift.StaffId)
            .Select(s => s.Name)
            .FirstOrDefaultAsync() ?? string.Empty;

        var header = new ShiftReconciliation
        {
            Id = Guid.NewGuid(),
            StoreId = shift.StoreId,
            RegisterId = shift.DeviceId ?? string.Empty,
            ShiftId = shift.ShiftId,
            StaffId = shift.StaffId,
            CashierName = staffName,
            BusinessDate = DateTime.SpecifyKind(shift.StartDateTime.ToLocalTime().Date, DateTimeKind.Utc),
            ClosedDateTime = DateTime.Now,
            TotalVariance = lines.Where(l => l.Counted).Sum(l => l.Variance),
            Status = "Open"
        };

        foreach (var line in lines)
        {
            var within = Math.Abs(line.Variance) <= reconConfig.OverShortTolerance;
            header.Lines.Add(new ShiftReconciliationLine
            {
                Id = Guid.NewGuid(),
                ShiftReconciliationId = header.Id,
                PaymentMethodCode = line.PaymentMethodCode,
                ExpectedAmount = line.ExpectedAmount,
                DeclaredAmount = line.DeclaredAmount,
                Variance = line.Variance,
                WithinTolerance = within,
                VarianceReasonCode = line.Counted && !within ? request.DiscrepancyReasonCode : null,
                Comment = string.Empty
            });
        }

        _db.ShiftReconciliations.Add(header);
        await _db.SaveChangesAsync();
        return header;
    }

    private sealed record TenderLine(string PaymentMethodCode, decimal ExpectedAmount,
        decimal DeclaredAmount, bool Counted)
    {
        // Only counted methods enter the variance; an uncounted method is
        // shown for reconciliation but never blocks the close.
        public decimal Variance => DeclaredAmount - ExpectedAmount;
    }
}
