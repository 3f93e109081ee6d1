/*
 * Builds a shift-closing report for one shift by loading the shift, its retail transactions with
 * payments and lines, its local drawer entries and its customer order payments, then folding them
 * into a single ZReport. The store's cash payment method code is resolved first and passed to
 * order-payment collection, drawer-row merging, the expected-cash calculation and the cash/card
 * split. Expected cash comes from ExpectedCashCalculator over the merged drawer rows. Per-tender
 * lines come from ShiftOrderPayments.TenderTotals, with per-method drawer add and remove sums
 * added to them.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Reports;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

public class ZReportService : IZReportService
{
    private readonly BraratiaDbContext _db;
    public ZReportService(BraratiaDbContext db) { _db = db; }

    // Uses the store's configured cash PaymentMethodCode.
    private static bool IsCashCode(string code, string cashCode)
        => ExpectedCashCalculator.IsCash(code, cashCode);

    /// <summary>
    /// Loads the store's payment methods and returns the code of the first one whose default
    /// function TenderRoleService.Matches accepts as "Cash", or an empty string when none matches;
    /// the store id is compared exactly here.
    /// </summary>
    private async Task<string> ResolveCashCodeAsync(string storeId)
    {
        var methods = await _db.StorePaymentMethods
            .Where(m => m.StoreId == storeId)
            .Select(m => new { m.PaymentMethodCode, m.DefaultFunction })
            .ToListAsync();
        return methods.FirstOrDefault(m => TenderRoleService.Matches(m.DefaultFunction, "Cash"))?.PaymentMethodCode
               ?? string.Empty;
    }

    public async Task<ZReport> BuildAsync(string shiftId)
    {
        // FirstAsync throws when no shift has this id, so the report is never built for an unknown
        // shift.
        var shift = await _db.Shifts.FirstAsync(x => x.ShiftId == shiftId);

        // Resolved once here and passed to every Expected Cash leg below.
        var cashCode = await ResolveCashCodeAsync(shift.StoreId);

        var transactions = await _db.RetailTransactions
            .Include(x => x.Payments)
            .Include(x => x.Lines)
            .Where(x => x.ShiftId == shiftId)
            .ToListAsync();

        // Drawer entries are linked to the shift through ShiftNo, matched against the shift id.
        var drawerEntries = await _db.LocalDrawerEntries.Where(x => x.ShiftNo == shiftId).ToListAsync();

        // The count of the collected order payments is added to TotalTransactions and their
        // amounts to Tendered below.
        var orderPayments = ShiftOrderPayments.Collect(
            drawerEntries,
            await ShiftOrderPayments.ForShift(_db.CustomerOrderPaymentEntries, shift).ToListAsync(),
            cashCode);

        // The trimmed id matches either exactly or case-insensitively through ToUpper; a null or
        // empty id removes the filter, so every store's methods are listed.
        var storeId = shift.StoreId?.Trim();
        var configuredPaymentMethodCodes = await _db.StorePaymentMethods
            .Where(x => string.IsNullOrEmpty(storeId) || x.StoreId == storeId || x.StoreId.ToUpper() == storeId!.ToUpper())
            .OrderBy(x => x.PaymentMethodCode)
            .Select(x => x.PaymentMethodCode)
            .ToListAsync();

        // Falls back to the global payment method list when the store has none configured.
        if (!configuredPaymentMethodCodes.Any())
        {
            configuredPaymentMethodCodes = await _db.PaymentMethods
                .OrderBy(x => x.Code)
                .Select(x => x.Code)
                .ToListAsync();
        }

        // Added, Removed, StartingAmount and ExpectedCash all come from this result, so the
        // report's starting amount is the calculator's value rather than the raw shift field.
        var computed = ExpectedCashCalculator.Compute(
            shift.StartingAmount,
            DrawerHistoryMerger.ShiftDrawerRows(drawerEntries, transactions, cashCode),
            cashCode);
        var added = computed.Added;
        var removed = computed.Removed;
        var startingAmount = computed.StartingAmount;
        var expectedCash = computed.ExpectedCash;

        // Keys ignore case, so "CASH" and "Cash" entries sum together.
        var addedByMethod = drawerEntries.Where(x => x.DocumentType == "Add to Drawer").GroupBy(x => x.PaymentMethod, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.Sum(x => x.Amount), StringComparer.OrdinalIgnoreCase);
        // Removal totals are made positive: entries of -20 and -5 give 25.
        var removedByMethod = drawerEntries.Where(x => x.DocumentType == "Removed from Drawer").GroupBy(x => x.PaymentMethod, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => Math.Abs(g.Sum(x => x.Amount)), StringComparer.OrdinalIgnoreCase);

        // Stored times are marked as UTC and converted to local time; an open shift reports the
        // current time as CloseTime. NetSales is sale amounts plus sale surcharges minus returns,
        // e.g. 100 + 2 - 10 = 92. ShortOverAmount is the closing amount (0 if unset) minus
        // expected cash, e.g. 480 - 500 = -20. Every payment that isn't cash counts toward
        // CardSales. In each tender line only the cash tender gets a Counted value, the shift's
        // closing amount, and ShortOver is always 0.
        return new ZReport
        {
            StoreId = shift.StoreId,
            RegisterId = shift.DeviceId ?? "",
            StaffId = shift.StaffId,
            ShiftId = ShiftNoResolver.Resolve(shift, shift.ShiftId),
            OpenTime = DateTime.SpecifyKind(shift.StartDateTime, DateTimeKind.Utc).ToLocalTime(),
            CloseTime = shift.EndDateTime.HasValue ? DateTime.SpecifyKind(shift.EndDateTime.Value, DateTimeKind.Utc).ToLocalTime() : DateTime.Now,
            TotalTransactions = transactions.Count + orderPayments.Count,
            SalesCount = transactions.Count(x => x.DocumentType == DocumentType.Sale),
            ReturnCount = transactions.Count(x => x.DocumentType == DocumentType.Return),
            TotalSales = transactions.Where(x => x.DocumentType == DocumentType.Sale).Sum(x => x.AmountInclTax) + transactions.Where(x => x.DocumentType == DocumentType.Sale).SelectMany(x => x.Payments).Sum(p => p.SurchargeAmount),
            NetSales = transactions.Where(x => x.DocumentType == DocumentType.Sale).Sum(x => x.AmountInclTax) + transactions.Where(x => x.DocumentType == DocumentType.Sale).SelectMany(x => x.Payments).Sum(p => p.SurchargeAmount) - transactions.Where(x => x.DocumentType == DocumentType.Return).Sum(x => x.AmountInclTax),
            TotalReturns = transactions.Where(x => x.DocumentType == DocumentType.Return).Sum(x => x.AmountInclTax),
            TotalTax = transactions.Sum(x => x.TaxAmount),
            Discounts = transactions.Sum(x => x.LineDiscountTotal + x.TransactionDiscountAmount) + transactions.SelectMany(x => x.Payments).Sum(p => p.TenderDiscount),
            Rounded = transactions.Sum(x => x.RoundedOff),
            Tendered = transactions.SelectMany(x => x.Payments).Sum(x => x.AmountTendered) + orderPayments.Sum(x => x.Amount),
            Change = transactions.SelectMany(x => x.Payments).Sum(x => x.ChangeGiven),
            SurchargeAmount = transactions.SelectMany(x => x.Payments).Sum(x => x.SurchargeAmount),
            StartingAmount = startingAmount,
            ClosingAmount = shift.ClosingAmount.GetValueOrDefault(),
            Added = added,
            Removed = removed,
            ExpectedCash = expectedCash,
            ShortOverAmount = shift.ClosingAmount.GetValueOrDefault() - expectedCash,
            CashSales = transactions.SelectMany(x => x.Payments).Where(x => IsCashCode(x.PaymentMethodCode, cashCode)).Sum(x => x.AmountApplied),
            CardSales = transactions.SelectMany(x => x.Payments).Where(x => !IsCashCode(x.PaymentMethodCode, cashCode)).Sum(x => x.AmountApplied),
            VoidedLines = transactions.SelectMany(x => x.Lines).Where(x => x.Voided).Sum(x => x.LineAmountInclTax),
            ConfiguredPaymentMethodCodes = configuredPaymentMethodCodes,
            PaymentMethods = ShiftOrderPayments.TenderTotals(transactions, orderPayments).Select(t => new ZTenderLine
            {
                PaymentMethod = t.PaymentMethod,
                Collected = t.Collected,
                Counted = IsCashCode(t.PaymentMethod, cashCode) ? shift.ClosingAmount.GetValueOrDefault() : 0,
                Added = addedByMethod.GetValueOrDefault(t.PaymentMethod, 0),
                Removed = removedByMethod.GetValueOrDefault(t.PaymentMethod, 0),
                ShortOver = 0,
                Transactions = t.Transactions
            }).ToList()
        };
    }
}
