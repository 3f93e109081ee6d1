/*
 * Builds a read-only snapshot report for one shift from the database. It loads the shift with its
 * store and staff, resolves the store's cash tender code, then gathers the shift's retail
 * transactions, drawer entries, customer-order payments, the store's suspended transactions and
 * its configured payment methods. The cash code is resolved first because expected cash,
 * order-payment collection and the cash/card split all depend on it. BuildAsync is the only public
 * entry point, and nothing is written back.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Reports;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

public class XReportService : IXReportService
{
    private readonly BraratiaDbContext _db;
    private readonly ISuspendService _suspendService;
    private readonly ILocalSettingsService _settings;

    public XReportService(BraratiaDbContext db, ISuspendService suspendService, ILocalSettingsService settings)
    {
        _db = db;
        _suspendService = suspendService;
        _settings = settings;
    }

    /// <summary>
    /// Delegates to ExpectedCashCalculator.IsCash, so the cash/card split here uses the same cash
    /// test as the expected-cash figures.
    /// </summary>
    private static bool IsCashCode(string? code, string cashCode) =>
        ExpectedCashCalculator.IsCash(code, cashCode);

    /// <summary>Resolve the configured Cash tender from the store's payment methods.</summary>
    private async Task<string> ResolveCashCodeAsync(string? storeId)
    {
        // Only the code and default function are projected. The first method whose DefaultFunction
        // matches "Cash" wins. The query has no ordering, so with several cash methods the choice
        // follows database order. If there is none, the result is an empty string.
        var methods = await _db.StorePaymentMethods
            .Where(m => m.StoreId == storeId)
            .Select(m => new { m.PaymentMethodCode, m.DefaultFunction })
            .ToListAsync();
        return methods.FirstOrDefault(m => TenderRoleService.Matches(m.DefaultFunction, "Cash"))
               ?.PaymentMethodCode ?? string.Empty;
    }

    public async Task<XReport> BuildAsync(string shiftId)
    {
        // FirstAsync throws if no shift has this id, so the report is never built for a missing
        // shift.
        var shift = await _db.Shifts
            .Include(x => x.StoreNavigation)
            .Include(x => x.StaffNavigation)
            .FirstAsync(x => x.ShiftId == shiftId);
        var cashCode = await ResolveCashCodeAsync(shift.StoreId);
        var defaultPosCustomerNo = shift.StoreNavigation?.PosCustomerProfile;

        // Counts rows in the separate voided-transactions table. This is distinct from
        // VoidedSalesCount, which is derived from fully voided lines below.
        var voidedTransactionCount = await _db.VoidedTransactions.Where(x => x.ShiftId == shiftId).CountAsync();
        var registerId = shift.DeviceId;
        // Falls back to the locally stored device id when the shift carries none. The setting may
        // still be null, which the report maps to an empty string.
        if (string.IsNullOrWhiteSpace(registerId))
        {
            registerId = await _settings.GetAsync("pos.deviceId");
        }

        // Payments and Lines are eager-loaded because every total below iterates them in memory.
        var transactions = await _db.RetailTransactions
            .Include(x => x.Payments)
            .Include(x => x.Lines)
            .Where(x => x.ShiftId == shiftId)
            .ToListAsync();

        // Drawer entries link to the shift through ShiftNo compared with the shift id.
        var drawerEntries = await _db.LocalDrawerEntries.Where(x => x.ShiftNo == shiftId).ToListAsync();

        // Customer-order payments collected while this shift was open.
        var orderPayments = ShiftOrderPayments.Collect(
            drawerEntries,
            await ShiftOrderPayments.ForShift(_db.CustomerOrderPaymentEntries, shift).ToListAsync(),
            cashCode);

        // With a blank store id every store's methods are listed. Otherwise an exact or
        // case-insensitive store match applies, sorted by code.
        var storeId = shift.StoreId?.Trim();
        var configuredMethodCodes = await _db.StorePaymentMethods
            .Where(x => string.IsNullOrEmpty(storeId)
                        || x.StoreId == storeId
                        || x.StoreId.ToUpper() == storeId.ToUpper())
            .OrderBy(x => x.PaymentMethodCode)
            .Select(x => x.PaymentMethodCode)
            .ToListAsync();
        // When the store has no configured methods, the global payment method list is reported
        // instead.
        if (configuredMethodCodes.Count == 0)
        {
            configuredMethodCodes = await _db.PaymentMethods
                .OrderBy(x => x.Code)
                .Select(x => x.Code)
                .ToListAsync();
        }

        // Suspended transactions are fetched per store, not per shift.
        var suspended = await _suspendService.GetActiveTransactionsAsync(shift.StoreId);

        // Compute combines the starting amount with merged drawer and transaction rows to produce
        // the breakdown copied into locals below.
        var expected = ExpectedCashCalculator.Compute(
            shift.StartingAmount,
            DrawerHistoryMerger.ShiftDrawerRows(drawerEntries, transactions, cashCode),
            cashCode);
        var added = expected.Added;
        var removed = expected.Removed;
        var bankDrop = expected.BankDrop;
        var safeDrop = expected.SafeDrop;
        var income = expected.Income;
        var expense = expected.Expense;
        var cashTransactionsNet = expected.CashTransactionsNet;
        // Keys compare case-insensitively, so "CASH" and "Cash" entries add into one total.
        var addedByMethod = drawerEntries
            .Where(x => x.DocumentType == "Add to Drawer")
            .GroupBy(x => x.PaymentMethod, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.Sum(x => x.Amount), StringComparer.OrdinalIgnoreCase);
        // The sum is taken before Math.Abs, so removals stored as -20 and -30 report as 50.
        var removedByMethod = drawerEntries
            .Where(x => x.DocumentType == "Removed from Drawer")
            .GroupBy(x => x.PaymentMethod, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => Math.Abs(g.Sum(x => x.Amount)), StringComparer.OrdinalIgnoreCase);
        var expectedCash = expected.ExpectedCash;

        // OpenTime treats the stored start as UTC and converts it to local time. TotalTransactions
        // adds order payments to retail transactions. TotalSales includes surcharges on sale
        // payments. CardSales covers every non-cash payment. ShortOverAmount is closing minus
        // expected, e.g. 480 counted against 500 expected gives -20; it stays null while
        // ClosingAmount is null.
        var report = new XReport
        {
            StoreId = shift.StoreId,
            RegisterId = registerId ?? string.Empty,
            StaffId = shift.StaffId,
            ShiftId = ShiftNoResolver.Resolve(shift, shift.ShiftId),
            StoreName = shift.StoreNavigation?.Name ?? string.Empty,
            StaffName = shift.StaffNavigation?.Name ?? string.Empty,
            OpenTime = DateTime.SpecifyKind(shift.StartDateTime, DateTimeKind.Utc).ToLocalTime(),
            GeneratedAt = DateTime.Now,
            TotalTransactions = transactions.Count + orderPayments.Count,
            SalesCount = transactions.Count(x => x.DocumentType == DocumentType.Sale),
            // Sales made to a named customer, excluding the store's default POS customer.
            CustomerSalesCount = transactions.Count(x => x.DocumentType == DocumentType.Sale && !string.IsNullOrWhiteSpace(x.CustomerNo) && !string.Equals(x.CustomerNo, defaultPosCustomerNo, StringComparison.OrdinalIgnoreCase)),
            ReturnCount = transactions.Count(x => x.DocumentType == DocumentType.Return),
            VoidedSalesCount = transactions.Count(x => x.Lines.Count > 0 && x.Lines.All(l => l.Voided)),
            VoidedTransactionCount = voidedTransactionCount,
            SuspendedCount = suspended.Count,
            TotalSales = transactions.Where(x => x.DocumentType == DocumentType.Sale).Sum(x => x.AmountInclTax) + transactions.Where(x => x.DocumentType == DocumentType.Sale).SelectMany(x => x.Payments).Sum(p => p.SurchargeAmount),
            TotalReturns = transactions.Where(x => x.DocumentType == DocumentType.Return).Sum(x => x.AmountInclTax),
            TotalTax = transactions.Sum(x => x.TaxAmount),
            Discounts = transactions.Sum(x => x.LineDiscountTotal + x.TransactionDiscountAmount) + transactions.SelectMany(x => x.Payments).Sum(p => p.TenderDiscount),
            Rounded = transactions.Sum(x => x.RoundedOff),
            Income = income,
            Expense = expense,
            Tendered = transactions.SelectMany(x => x.Payments).Sum(x => x.AmountTendered) + orderPayments.Sum(x => x.Amount),
            Change = transactions.SelectMany(x => x.Payments).Sum(x => x.ChangeGiven),
            SurchargeAmount = transactions.SelectMany(x => x.Payments).Sum(x => x.SurchargeAmount),
            StartingAmount = shift.StartingAmount,
            Added = added,
            Removed = removed,
            BankDrop = bankDrop,
            SafeDrop = safeDrop,
            ExpectedCash = expectedCash,
            ClosingAmount = shift.ClosingAmount,
            ShortOverAmount = shift.ClosingAmount - expectedCash,
            CashSales = transactions.SelectMany(x => x.Payments).Where(x => IsCashCode(x.PaymentMethodCode, cashCode)).Sum(x => x.AmountApplied),
            CardSales = transactions.SelectMany(x => x.Payments).Where(x => !IsCashCode(x.PaymentMethodCode, cashCode)).Sum(x => x.AmountApplied),
            VoidedLines = transactions.SelectMany(x => x.Lines).Where(x => x.Voided).Sum(x => x.LineAmountInclTax),
            ConfiguredPaymentMethodCodes = configuredMethodCodes
        };
        // Set after the initializer because it reads the report's own totals, e.g. 1000 sales
        // minus 150 returns gives 850.
        report.NetSales = report.TotalSales - report.TotalReturns;

        // One row per payment method collected during this shift.
        report.PaymentMethods = ShiftOrderPayments.TenderTotals(transactions, orderPayments)
            .Select(t => new XTenderLine
            {
                PaymentMethod = t.PaymentMethod,
                Collected = t.Collected,
                // Only cash is counted at close; other methods carry no counted amount.
                Counted = IsCashCode(t.PaymentMethod, cashCode) ? shift.ClosingAmount ?? 0m : 0m,
                Added = addedByMethod.GetValueOrDefault(t.PaymentMethod, 0m),
                Removed = removedByMethod.GetValueOrDefault(t.PaymentMethod, 0m),
                ShortOver = 0m,
                Transactions = t.Transactions
            })
            .ToList();
        return report;
    }
}
