/*
 * Turns a completed sale or a cash-drawer event into a slip that is either sent as images to the
 * till's print device or rendered as a PDF and opened for display. Each public method first reads
 * the store row to fill City and Zip and to pick date and time formats. It then resolves a slip
 * printing method from a sales profile, tries the image print only when that method equals Print,
 * and opens a PDF whenever printing is skipped or not reported as Printed. Sale receipts resolve
 * the method through the selling device or its store and drawer; all other slips go through the
 * staff member's profile. Failures inside the print-or-open step are logged rather than thrown.
 * ReceiptPrinterResolver separately matches a configured printer name against the installed
 * printers.
 */
using System.Printing;
using BRARATIA.App.Data;
using BRARATIA.App.Services.Reports;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Services;

public class ReceiptPrinter : IReceiptPrinter
{
    /// <summary>
    /// Compared case-insensitively by IsPrintMethod, so "print" or "PRINT" also select the image
    /// path; any other value, including "PDF" or an empty string, leads to the PDF being opened
    /// instead.
    /// </summary>
    const string PrintMethod = "Print";

    /// <summary>
    /// The same context is handed to ReceiptPaperSettings.ApplyAsync and used for every store,
    /// staff, device and profile lookup below.
    /// </summary>
    readonly PdfGeneratorService _pdfGenerator;
    readonly BraratiaDbContext _db;
    readonly ISaleCompletionService _saleCompletionService;
    readonly IReceiptPrintDevice _printDevice;
    readonly ILogger<ReceiptPrinter> _logger;

    public ReceiptPrinter(
        PdfGeneratorService pdfGenerator,
        BraratiaDbContext db,
        ISaleCompletionService saleCompletionService,
        IReceiptPrintDevice printDevice,
        ILogger<ReceiptPrinter> logger)
    {
        _pdfGenerator = pdfGenerator;
        _db = db;
        _saleCompletionService = saleCompletionService;
        _printDevice = printDevice;
        _logger = logger;
    }

    /// <summary>
    /// A null method gives false from string.Equals, so an unresolved method behaves like PDF; the
    /// same test decides both the branch taken and the "print"/"open" word written to the failure
    /// log.
    /// </summary>
    internal static bool IsPrintMethod(string method) =>
        string.Equals(method, PrintMethod, StringComparison.OrdinalIgnoreCase);

    // Prints the receipt for a completed sale without ever propagating.
    // Returns null when the receipt was printed or opened, otherwise the reason shown
    // beside the completed sale; the sale is never undone.
    public async Task<string?> PrintAsync(string transactionNo)
    {
        // A missing transaction ends here with the generic reprint message and a warning; nothing
        // is generated or shown.
        var transaction = await _saleCompletionService.GetTransactionAsync(transactionNo);
        if (transaction is null)
        {
            _logger.LogWarning("Receipt print skipped: transaction {TransactionNo} not found.", transactionNo);
            return "The receipt could not be printed. The transaction is saved and will be uploaded. Reprint the receipt from the Transaction Journal.";
        }

        // The receipt is not printed until Business Central has supplied the paper settings;
        // the sale itself stands.
        var blocked = !await ReceiptPaperSettings.ApplyAsync(_db);
        // Runs before the method lookup and any generation, so a till without paper settings
        // produces neither a printed receipt nor a PDF, only the returned reason.
        if (blocked)
        {
            _logger.LogWarning(
                "Receipt for transaction {TransactionNo} not printed: {Reason}",
                transaction.No, "The receipt paper settings have not been received from Business Central. Sync the till, then print again.");
            return "The receipt could not be printed because the receipt paper settings have not been received from Business Central." +
                   " The transaction is saved and will be uploaded. Sync the till, then reprint the receipt from the Transaction Journal.";
        }

        // Resolved before the try block; the device's hardware profile takes precedence over the
        // store-and-drawer profile.
        var method = await GetPrintingMethodForTransactionAsync(
            transaction.StoreId, transaction.DeviceId, transaction.Drawer, transaction.No);

        try
        {
            var printed = false;
            // Only a Print method queries the device DPI and renders images; every other method
            // goes straight to the PDF below.
            if (IsPrintMethod(method))
            {
                var images = await _pdfGenerator.GenerateReceiptImagesAsync(transaction, await _printDevice.GetPrintDpiAsync());
                // Any outcome other than PrintOutcome.Printed leaves printed false and sends the
                // flow to the PDF fallback; the job title carries the receipt number, e.g.
                // ReceiptNo R0012 gives "Receipt R0012".
                printed = await _printDevice.PrintImagesAsync(images, $"Receipt {ReceiptNumberOf(transaction)}") == PrintOutcome.Printed;
            }

            if (!printed)
            {
                // GenerateReceiptAsync returns a file path that the device then opens for display;
                // an exception here is caught below just like a print failure.
                var path = await _pdfGenerator.GenerateReceiptAsync(transaction);
                _printDevice.OpenPdf(path);
            }

            // Null means the receipt went out; failures are never propagated, so the sale is never undone.
            return null;
        }
        catch (Exception ex)
        {
            // The action word comes from the resolved method, not from the step that threw, so a
            // failure while opening the fallback PDF after a Print attempt is still logged as
            // "print".
            _logger.LogWarning(ex,
                "Receipt {Action} failed for transaction {TransactionNo} (store {Store}, drawer {Drawer}, method '{Method}'); sale unaffected.",
                IsPrintMethod(method) ? "print" : "open", transaction.No, transaction.StoreId, transaction.Drawer, method);
            return "The receipt could not be printed. The transaction is saved and will be uploaded. Reprint the receipt from the Transaction Journal.";
        }
    }

    // The receipt number reported for the sale.
    internal static string? ReceiptNumberOf(Data.Entities.RetailTransaction t)
        => t.ReceiptNo;

    public async Task PrintClosingAmountAsync(ClosingAmountReport report, int staffId)
    {
        // The store row is optional: without it City and Zip on the report stay as they were and
        // the fallback formats dd/MM/yyyy and h:mm tt apply.
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        if (store != null)
        {
            // Writes into the caller's report object, so the caller sees City and Zip filled in
            // after the call.
            report.City = store.City;
            report.Zip = store.Zip;
        }

        // The staff-based lookup yields "PDF" when the staff member or the profile is missing,
        // which sends this slip to the PDF path.
        var method = await GetPrintingMethodByStaffAsync(staffId, report.StoreId);

        try
        {
            // The && short-circuits: for a non-Print method neither the DPI query nor image
            // generation runs, and printed is false.
            var printed = IsPrintMethod(method) &&
                          await _printDevice.PrintImagesAsync(
                              _pdfGenerator.GenerateClosingAmountImages(report,
                                  store?.ReceiptDateFormat ?? "dd/MM/yyyy",
                                  store?.ReceiptTimeFormat ?? "h:mm tt",
                                  await _printDevice.GetPrintDpiAsync()),
                              "Closing Amount") == PrintOutcome.Printed;
            // Reached both when the method is not Print and when the device reports any outcome
            // other than Printed.
            if (!printed)
            {
                _printDevice.OpenPdf(_pdfGenerator.GenerateClosingAmount(
                    report,
                    store?.ReceiptDateFormat ?? "dd/MM/yyyy",
                    store?.ReceiptTimeFormat ?? "h:mm tt"));
            }
        }
        catch (Exception ex)
        {
            // Logged and swallowed; the method completes normally and the caller receives no
            // indication of the failure.
            _logger.LogWarning(ex,
                "Closing-amount {Action} failed for store {Store} staff {StaffId}, method '{Method}'; unaffected.",
                IsPrintMethod(method) ? "print" : "open", report.StoreId, staffId, method);
        }
    }


    public async Task PrintOpeningAmountAsync(OpeningAmountReport report, int staffId)
    {
        // Same flow as the closing-amount slip, but the fallback formats are the names ShortDate
        // and ShortTime12Hour rather than explicit patterns.
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        if (store != null)
        {
            report.City = store.City;
            report.Zip = store.Zip;
        }

        var method = await GetPrintingMethodByStaffAsync(staffId, report.StoreId);

        try
        {
            var printed = IsPrintMethod(method) &&
                          await _printDevice.PrintImagesAsync(
                              _pdfGenerator.GenerateOpeningAmountImages(report,
                                  store?.ReceiptDateFormat ?? "ShortDate",
                                  store?.ReceiptTimeFormat ?? "ShortTime12Hour",
                                  await _printDevice.GetPrintDpiAsync()),
                              "Opening Amount") == PrintOutcome.Printed;
            if (!printed)
            {
                _printDevice.OpenPdf(_pdfGenerator.GenerateOpeningAmount(
                    report,
                    store?.ReceiptDateFormat ?? "ShortDate",
                    store?.ReceiptTimeFormat ?? "ShortTime12Hour"));
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "Opening-amount {Action} failed for store {Store} staff {StaffId}, method '{Method}'; unaffected.",
                IsPrintMethod(method) ? "print" : "open", report.StoreId, staffId, method);
        }
    }


    public async Task PrintAddToDrawerAsync(AddToDrawerReport report, int staffId)
    {
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        if (store != null)
        {
            report.City = store.City;
            report.Zip = store.Zip;
        }

        var method = await GetPrintingMethodByStaffAsync(staffId, report.StoreId);

        try
        {
            var printed = IsPrintMethod(method) &&
                          await _printDevice.PrintImagesAsync(
                              _pdfGenerator.GenerateAddToDrawerImages(report,
                                  store?.ReceiptDateFormat ?? "ShortDate",
                                  store?.ReceiptTimeFormat ?? "ShortTime12Hour",
                                  await _printDevice.GetPrintDpiAsync()),
                              "Add to Drawer") == PrintOutcome.Printed;
            if (!printed)
            {
                // Unlike the closing and opening slips, the PDF generator is awaited here before
                // its path is opened.
                var path = await _pdfGenerator.GenerateAddToDrawer(
                    report,
                    store?.ReceiptDateFormat ?? "ShortDate",
                    store?.ReceiptTimeFormat ?? "ShortTime12Hour");

                _printDevice.OpenPdf(path);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "Add-to-drawer {Action} failed for store {Store} staff {StaffId}, method '{Method}'; unaffected.",
                IsPrintMethod(method) ? "print" : "open", report.StoreId, staffId, method);
        }
    }


    public async Task PrintRemoveFromDrawerAsync(RemoveFromDrawerReport report, int staffId)
    {
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        if (store != null)
        {
            report.City = store.City;
            report.Zip = store.Zip;
        }

        var method = await GetPrintingMethodByStaffAsync(staffId, report.StoreId);

        try
        {
            var printed = IsPrintMethod(method) &&
                          await _printDevice.PrintImagesAsync(
                              _pdfGenerator.GenerateRemoveFromDrawerImages(report,
                                  store?.ReceiptDateFormat ?? "ShortDate",
                                  store?.ReceiptTimeFormat ?? "ShortTime12Hour",
                                  await _printDevice.GetPrintDpiAsync()),
                              "Remove from Drawer") == PrintOutcome.Printed;
            if (!printed)
            {
                var path = await _pdfGenerator.GenerateRemoveFromDrawer(
                    report,
                    store?.ReceiptDateFormat ?? "ShortDate",
                    store?.ReceiptTimeFormat ?? "ShortTime12Hour");

                _printDevice.OpenPdf(path);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "Remove-from-drawer {Action} failed for store {Store} staff {StaffId}, method '{Method}'; unaffected.",
                IsPrintMethod(method) ? "print" : "open", report.StoreId, staffId, method);
        }
    }


    public async Task PrintIncomeExpenseAsync(IncomeExpenseReport report, int staffId)
    {
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        if (store != null)
        {
            report.City = store.City;
            report.Zip = store.Zip;
        }

        var method = await GetPrintingMethodByStaffAsync(staffId, report.StoreId);

        try
        {
            var printed = IsPrintMethod(method) &&
                          await _printDevice.PrintImagesAsync(
                              _pdfGenerator.GenerateIncomeExpenseImages(report,
                                  store?.ReceiptDateFormat ?? "ShortDate",
                                  store?.ReceiptTimeFormat ?? "ShortTime12Hour",
                                  await _printDevice.GetPrintDpiAsync()),
                              "Income/Expense") == PrintOutcome.Printed;
            if (!printed)
            {
                // The image job above is titled "Income/Expense"; this PDF branch runs only when
                // that job was skipped or not reported as Printed.
                _printDevice.OpenPdf(_pdfGenerator.GenerateIncomeExpense(
                    report,
                    store?.ReceiptDateFormat ?? "ShortDate",
                    store?.ReceiptTimeFormat ?? "ShortTime12Hour"));
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "Income-Expense {Action} failed for store {Store} staff {StaffId}, method '{Method}'; unaffected.",
                IsPrintMethod(method) ? "print" : "open", report.StoreId, staffId, method);
        }
    }


    /// <summary>
    /// Takes no staffId parameter; the staff used for the method lookup is report.StaffId.
    /// </summary>
    public async Task PrintCashDropAsync(CashDropReport report)
    {
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        if (store != null)
        {
            report.City = store.City;
            report.Zip = store.Zip;
        }

        var method = await GetPrintingMethodByStaffAsync(report.StaffId, report.StoreId);

        try
        {
            // GenerateCashDropImages is awaited inside the argument list, and the job title is the
            // report's DropType followed by " Drop".
            var printed = IsPrintMethod(method) &&
                          await _printDevice.PrintImagesAsync(
                              await _pdfGenerator.GenerateCashDropImages(report,
                                  store?.ReceiptDateFormat ?? "ShortDate",
                                  store?.ReceiptTimeFormat ?? "ShortTime12Hour",
                                  await _printDevice.GetPrintDpiAsync()),
                              $"{report.DropType} Drop") == PrintOutcome.Printed;
            if (!printed)
            {
                var path = await _pdfGenerator.GenerateCashDrop(
                    report,
                    store?.ReceiptDateFormat ?? "ShortDate",
                    store?.ReceiptTimeFormat ?? "ShortTime12Hour");

                _printDevice.OpenPdf(path);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "Cash-drop {Action} failed for store {Store} staff {StaffId}, method '{Method}'; unaffected.",
                IsPrintMethod(method) ? "print" : "open", report.StoreId, report.StaffId, method);
        }
    }

    public async Task PrintReconciliationSlipAsync(ReconciliationSlipReport report)
    {
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        if (store != null)
        {
            report.City = store.City;
            report.Zip = store.Zip;
        }

        // Computed once so the image and PDF branches receive the same formats.
        var dateFormat = store?.ReceiptDateFormat ?? "ShortDate";
        var timeFormat = store?.ReceiptTimeFormat ?? "ShortTime12Hour";

        var method = await GetPrintingMethodByStaffAsync(report.StaffId, report.StoreId);

        try
        {
            var printed = IsPrintMethod(method) &&
                          await _printDevice.PrintImagesAsync(
                              _pdfGenerator.GenerateReconciliationSlipImages(report, dateFormat,
                                  timeFormat, await _printDevice.GetPrintDpiAsync()),
                              "Reconciliation Slip") == PrintOutcome.Printed;
            if (!printed)
            {
                _printDevice.OpenPdf(
                    _pdfGenerator.GenerateReconciliationSlip(report, dateFormat, timeFormat));
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex,
                "Reconciliation-slip {Action} failed for store {Store} staff {StaffId}, method '{Method}'; unaffected.",
                IsPrintMethod(method) ? "print" : "open", report.StoreId, report.StaffId, method);
        }
    }

    // The device that made the sale decides whether its receipt is printed or displayed:
    // the profile named by its hardware profile first, then the sales profile of the
    // transaction's store and drawer.
    internal async Task<string> GetPrintingMethodForTransactionAsync(
        string storeId, string deviceId, string drawer, string transactionNo)
    {
        // A blank device id skips the device lookup and goes straight to the store-and-drawer
        // profile.
        if (!string.IsNullOrWhiteSpace(deviceId))
        {
            var profileId = await _db.PosDevices
                .Where(d => d.DeviceId == deviceId)
                .Select(d => d.HardwareProfile)
                .FirstOrDefaultAsync();
            // A device with no hardware profile, or one naming a profile that does not exist, also
            // falls through to the store-and-drawer lookup.
            if (!string.IsNullOrWhiteSpace(profileId))
            {
                var byProfile = await _db.SalesProfiles
                    .FirstOrDefaultAsync(p => p.ProfileId == profileId);
                if (byProfile != null)
                {
                    return byProfile.SlipPrintingMethod;
                }
            }
        }

        return await GetPrintingMethodByStoreAndDrawerAsync(storeId, drawer, transactionNo);
    }

    // Resolved by store and drawer, not by staff. Absence falls through to the PDF branch,
    // which is the correct behavior for a drawer with no configured profile.
    internal async Task<string> GetPrintingMethodByStoreAndDrawerAsync(
        string storeId, string drawer, string transactionNo)
    {
        // Ordering by ProfileId keeps the choice stable when several profiles share a store and
        // drawer: the first ProfileId in the database's ordering wins.
        var profile = await _db.SalesProfiles
            .Where(p => p.Store == storeId && p.Drawer == drawer)
            .OrderBy(p => p.ProfileId)
            .FirstOrDefaultAsync();

        if (profile != null) return profile.SlipPrintingMethod;

        _logger.LogWarning(
            "No Sales Profile for store {StoreId} drawer {Drawer} (transaction {TransactionNo}); falling back to PDF.",
            storeId, drawer, transactionNo);

        // Empty is not Print under IsPrintMethod, so the caller opens the PDF; the transaction
        // number is passed only for this warning.
        return string.Empty;
    }

    // Used by every other receipt: resolved through the cashier's sales profile.
    async Task<string> GetPrintingMethodByStaffAsync(int staffId, string storeId)
    {
        var staff = await _db.Staff
            .FirstOrDefaultAsync(s => s.Id == staffId);

        // A missing staff row, an empty SalesProfile or a SalesProfile naming no existing profile
        // all end at the default below.
        if (staff != null && !string.IsNullOrEmpty(staff.SalesProfile))
        {
            var profile = await _db.SalesProfiles
                .FirstOrDefaultAsync(p => p.ProfileId == staff.SalesProfile);

            if (profile != null)
                return profile.SlipPrintingMethod;
        }

        // The literal "PDF" is not Print, so every unresolved case here opens the PDF.
        return "PDF";
    }
}

// Chooses the installed printer matching the configured name, or nothing.
public static class ReceiptPrinterResolver
{
    /// <summary>
    /// Matching ignores case and returns the installed spelling, e.g. configured "front till" with
    /// installed "Front Till" returns "Front Till".
    /// </summary>
    public static string? Resolve(
        string? configuredName,
        IReadOnlyCollection<string> installedPrinters,
        ILogger logger)
    {
        // Null, empty or whitespace-only names return null without a warning; only a non-blank
        // name that matches no installed printer is logged.
        if (string.IsNullOrWhiteSpace(configuredName))
            return null;

        var match = installedPrinters.FirstOrDefault(p =>
            string.Equals(p, configuredName, StringComparison.OrdinalIgnoreCase));

        if (match is not null)
            return match;

        logger.LogWarning(
            "Configured receipt printer '{PrinterName}' is not installed.",
            configuredName);

        return null;
    }
}
