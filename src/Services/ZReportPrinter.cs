/*
 * Prints a Z report on the receipt device when the staff member's sales profile selects a print
 * method. Otherwise, or when printing does not succeed, it opens the report as a PDF. The store's
 * date and time formats and the printing method are looked up in the database before any output is
 * made.
 */
using System;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Services.Reports;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class ZReportPrinter : IZReportPrinter
{
    private readonly PdfGeneratorService _pdfGenerator;
    private readonly BraratiaDbContext _db;
    private readonly IReceiptPrintDevice _printDevice;
    private readonly ILogger<ZReportPrinter> _logger;

    public ZReportPrinter(
        PdfGeneratorService pdfGenerator,
        BraratiaDbContext db,
        IReceiptPrintDevice printDevice,
        ILogger<ZReportPrinter> logger)
    {
        _pdfGenerator = pdfGenerator;
        _db = db;
        _printDevice = printDevice;
        _logger = logger;
    }

    public async Task PrintAsync(ZReport report)
    {
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        // A missing store or an unset format falls back to these default format names.
        var dateFormat = store?.ReceiptDateFormat ?? "ShortDate";
        var timeFormat = store?.ReceiptTimeFormat ?? "ShortTime12Hour";

        var method = await GetPrintingMethodAsync(report.StaffId, report.StoreId);
        try
        {
            // The && short-circuits, so image generation and the DPI query are skipped unless the
            // method is a print method. Any outcome other than Printed is treated as not printed.
            var printed = ReceiptPrinter.IsPrintMethod(method) &&
                await _printDevice.PrintImagesAsync(
                    _pdfGenerator.GenerateZReportImages(
                        report, dateFormat, timeFormat, await _printDevice.GetPrintDpiAsync()),
                    "Z Report") == PrintOutcome.Printed;
            if (!printed)
            {
                _printDevice.OpenPdf(_pdfGenerator.GenerateZReport(report, dateFormat, timeFormat));
            }
        }
        catch (Exception ex)
        {
            // Generation and output errors are logged, not rethrown. The database lookups sit
            // outside the try and can still throw to the caller.
            _logger.LogError(ex,
                "Z-Report {Action} failed for store {Store} staff {StaffId}, method '{Method}'.",
                ReceiptPrinter.IsPrintMethod(method) ? "print" : "open",
                report.StoreId, report.StaffId, method);
        }
    }

    private async Task<string> GetPrintingMethodAsync(int staffId, string storeId)
    {
        var staff = await _db.Staff.FirstOrDefaultAsync(s => s.Id == staffId);

        if (staff != null && !string.IsNullOrEmpty(staff.SalesProfile))
        {
            var profile = await _db.SalesProfiles
                .FirstOrDefaultAsync(p => p.ProfileId == staff.SalesProfile);
            if (profile != null) return profile.SlipPrintingMethod;
        }

        // Used when the staff member is not found, has no sales profile, or the profile does not
        // exist.
        return "PDF";
    }
}
