/*
 * Loads the store's receipt date and time formats and the staff member's sales profile from the
 * database. With a print method it rasterises the X report at the printer's dpi and sends the
 * images to the print device. Otherwise, or when that print does not succeed, it renders a PDF and
 * opens it. Failures are logged and never thrown to the caller.
 */
using System;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Services.Reports;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>The X-report twin of <see cref="ZReportPrinter"/>.</summary>
public class XReportPrinter : IXReportPrinter
{
    private readonly PdfGeneratorService _pdfGenerator;
    private readonly BraratiaDbContext _db;
    private readonly IReceiptPrintDevice _printDevice;
    private readonly ILogger<XReportPrinter> _logger;

    public XReportPrinter(
        PdfGeneratorService pdfGenerator,
        BraratiaDbContext db,
        IReceiptPrintDevice printDevice,
        ILogger<XReportPrinter> logger)
    {
        _pdfGenerator = pdfGenerator;
        _db = db;
        _printDevice = printDevice;
        _logger = logger;
    }

    /// <summary>
    /// Prints the X report as images when the staff profile selects a print method, otherwise opens
    /// it as a PDF; any outcome other than Printed falls back to the PDF.
    /// </summary>
    public async Task PrintAsync(XReport report)
    {
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        // A missing store falls back to the named default formats.
        var dateFormat = store?.ReceiptDateFormat ?? "ShortDate";
        var timeFormat = store?.ReceiptTimeFormat ?? "ShortTime12Hour";

        var staff = await _db.Staff.FirstOrDefaultAsync(s => s.Id == report.StaffId);
        // A missing staff row or an empty profile id skips the profile query and leaves the method
        // as PDF.
        var profile = string.IsNullOrEmpty(staff?.SalesProfile) ? null
            : await _db.SalesProfiles.FirstOrDefaultAsync(p => p.ProfileId == staff.SalesProfile);
        var method = profile?.SlipPrintingMethod ?? "PDF";
        try
        {
            // The && short-circuits, so a non-print method runs neither the dpi query nor image
            // generation. The dpi is awaited first, so the images are rasterised at the printer's
            // own resolution.
            var printed = ReceiptPrinter.IsPrintMethod(method) &&
                await _printDevice.PrintImagesAsync(
                    _pdfGenerator.GenerateXReportImages(
                        report, dateFormat, timeFormat, await _printDevice.GetPrintDpiAsync()),
                    "X Report") == PrintOutcome.Printed;
            if (!printed)
            {
                // This runs for a PDF method and also for a print attempt that returned anything
                // but Printed.
                _printDevice.OpenPdf(_pdfGenerator.GenerateXReport(report, dateFormat, timeFormat));
            }
        }
        catch (Exception ex)
        {
            // Exceptions are logged and not rethrown. The action word follows the method, so a
            // failed PDF open after a failed print is still logged as "print".
            _logger.LogError(ex,
                "X-Report {Action} failed for store {Store} staff {StaffId}, method '{Method}'.",
                ReceiptPrinter.IsPrintMethod(method) ? "print" : "open",
                report.StoreId, report.StaffId, method);
        }
    }
}
