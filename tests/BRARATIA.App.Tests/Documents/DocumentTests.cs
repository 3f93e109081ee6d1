/*
 * Renders each slip and report through PdfGeneratorService, reads the PDF back as text with
 * pdftotext and checks that every given figure is there, then checks that the PNG form is one page
 * whose pixel width is 80 mm at the asked DPI. Further tests cover a receipt number too long for a
 * barcode, the company logo at the top of a slip, and the X report either printed as a PNG or
 * opened as a PDF, as the sales profile says. One started program serves the whole class, so
 * database changes made by one test remain for the tests after it.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using BRARATIA.App.Services.Reports;
using BRARATIA.App.Tests.Support;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using SkiaSharp;
using Xunit;

namespace BRARATIA.App.Tests.Documents;

/// <summary>
/// Slips and reports generated through the program's PdfGeneratorService (on the QuestPDF
/// stand-in): the PDF's text (read with poppler's pdftotext) holds the figures given, and the PNG
/// pages come out at the asked DPI on the synced 80 mm paper.
/// </summary>
public class DocumentTests(DocumentTests.PaperApp paper) : IClassFixture<DocumentTests.PaperApp>
{
    /// <summary>
    /// The paper width in millimetres; pixel widths are checked as PaperMm / 25.4 inches times the
    /// DPI.
    /// </summary>
    private const float PaperMm = 80;
    private readonly TestApp _app = paper.App;

    /// <summary>One started program for the class, with the 80 mm paper settings synced.</summary>
    public sealed class PaperApp : IAsyncLifetime
    {
        public TestApp App { get; private set; } = null!;

        public async Task InitializeAsync()
        {
            // Dev mode supplies DevSeed's data, whose reconciliation config carries the paper
            // width checked next.
            App = await TestApp.StartAsync(dev: true);
            // The paper settings arrive with the reconciliation config (DevSeed's 80 mm roll);
            // until then every document refuses to render.
            await App.InScopeAsync(async sp =>
            {
                var db = sp.GetRequiredService<BraratiaDbContext>();
                Assert.Equal((decimal)PaperMm, (await db.ReconciliationConfigs.SingleAsync()).ReceiptPaperWidthMm);
                // ApplyAsync must report success, since documents refuse to render until the paper
                // settings are applied.
                Assert.True(await ReceiptPaperSettings.ApplyAsync(db));
            });
        }

        public async Task DisposeAsync() => await App.DisposeAsync();
    }

    /// <summary>
    /// The UTC timestamp on every slip. The opening slip expects a clock time five hours after this
    /// 09:45, so that figure depends on the time zone the formatting applies.
    /// </summary>
    private static readonly DateTime At = new(2026, 12, 13, 9, 45, 0, DateTimeKind.Utc);

    /// <summary>
    /// Each row holds a label, a call that produces a PDF file path, a call that produces PNG pages
    /// at 300 DPI, and the texts the PDF must contain. Synchronous generators are wrapped in
    /// Task.FromResult so every row shares one delegate type.
    /// </summary>
    public static TheoryData<string, Func<PdfGeneratorService, Task<string>>, Func<PdfGeneratorService, Task<IReadOnlyList<byte[]>>>, string[]> Slips()
    {
        // The date and time format names passed to every generator.
        const string d = "ShortDate", t = "ShortTime24Hour";
        var opening = new OpeningAmountReport { Amount = 1234.56m, RecordedAt = At, StaffName = "Amina Khan", StoreName = "Bahawalpur", StoreId = "BWP", PaymentMethod = "Cash" };
        var closing = new ClosingAmountReport { Amount = 987.65m, RecordedAt = At, StaffName = "Amina Khan", StoreName = "Bahawalpur", StoreId = "BWP", PaymentMethod = "Cash" };
        var add = new AddToDrawerReport { Amount = 40.10m, RecordedAt = At, StaffName = "Bilal", PaymentMethod = "Cash", ReasonDescription = "Float top-up", Comments = "morning float" };
        // The removal is given as a negative amount and is expected to print in parentheses, as
        // (25.50).
        var remove = new RemoveFromDrawerReport { Amount = -25.50m, RecordedAt = At, StaffName = "Bilal", PaymentMethod = "Cash", ReasonDescription = "Petty cash", Comments = "stamps" };
        var income = new IncomeExpenseReport { Amount = 12.34m, RecordedAt = At, StaffName = "Hamza", PaymentMethod = "Cash", ReasonName = "Courier fee", Notes = "parcel", Type = "Expense" };
        var drop = new CashDropReport { DropType = "Bank", Amount = 500m, RecordedAt = At, StaffId = 3, StaffName = "Ravi", ShiftNo = "SH-77", PaymentMethod = "Cash", Reference = "DEP-0099" };
        // Expected 100 less counted 97.25 gives the 2.75 difference the slip must show.
        var slip = new ReconciliationSlipReport { ShiftNo = "SH-78", StaffId = 3, StaffName = "Ravi", Expected = 100m, Counted = 97.25m, ReasonCode = "MISC", ReasonDescription = "Miscount", RecordedAt = At };
        // A short/over of -3.40 is expected to print as Short 3.40, and the Z report's 4.75 below
        // as Over 4.75; the X tender line keeps its lower-case cash.
        var x = new XReport
        {
            StoreId = "BWP", StoreName = "Bahawalpur", StaffName = "Tariq", ShiftId = "SH-79", TotalSales = 2345.60m, ShortOverAmount = -3.40m,
            ConfiguredPaymentMethodCodes = ["CASH"], PaymentMethods = [new XTenderLine { PaymentMethod = "cash", Collected = 1111.11m, Transactions = 17 }],
        };
        var z = new ZReport
        {
            StoreId = "BWP", ShiftId = "SH-80", Tendered = 1300m, Change = 65.50m, ShortOverAmount = 4.75m,
            ConfiguredPaymentMethodCodes = ["CARD"], PaymentMethods = [new ZTenderLine { PaymentMethod = "CARD", Collected = 222.22m, Transactions = 9 }],
        };
        return new()
        {
            { "opening amount", p => Task.FromResult(p.GenerateOpeningAmount(opening, d, t)), p => Task.FromResult(p.GenerateOpeningAmountImages(opening, d, t, 300)),
                ["13/12/2026 14:45", "Bahawalpur", "Amina Khan", "Starting amount", "CASH: 1,234.56"] },
            { "closing amount", p => Task.FromResult(p.GenerateClosingAmount(closing, d, t)), p => Task.FromResult(p.GenerateClosingAmountImages(closing, d, t, 300)),
                ["Amina Khan", "987.65"] },
            { "add to drawer", p => p.GenerateAddToDrawer(add, d, t), p => Task.FromResult(p.GenerateAddToDrawerImages(add, d, t, 300)),
                ["Add to Drawer", "CASH: 40.10", "Reason Code: Float top-up", "Comments: morning float"] },
            { "remove from drawer", p => p.GenerateRemoveFromDrawer(remove, d, t), p => Task.FromResult(p.GenerateRemoveFromDrawerImages(remove, d, t, 300)),
                ["Remove from Drawer", "CASH: (25.50)", "Reason Code: Petty cash"] },
            { "income/expense", p => Task.FromResult(p.GenerateIncomeExpense(income, d, t)), p => Task.FromResult(p.GenerateIncomeExpenseImages(income, d, t, 300)),
                ["Expense", "12.34", "Courier fee", "parcel"] },
            { "cash drop", p => p.GenerateCashDrop(drop, d, t), p => p.GenerateCashDropImages(drop, d, t, 300),
                ["SH-77", "Cashier ID: 3", "500.00", "Reference: DEP-0099"] },
            { "reconciliation slip", p => Task.FromResult(p.GenerateReconciliationSlip(slip, d, t)), p => Task.FromResult(p.GenerateReconciliationSlipImages(slip, d, t, 300)),
                ["SH-78", "100.00", "97.25", "2.75", "Reason: Miscount"] },
            { "X report", p => Task.FromResult(p.GenerateXReport(x, d, t)), p => Task.FromResult(p.GenerateXReportImages(x, d, t, 300)),
                ["X REPORT", "SH-79", "Gross Sales 2,345.60", "Short 3.40", "cash", "Collected 1,111.11", "Transactions 17"] },
            { "Z report", p => Task.FromResult(p.GenerateZReport(z, d, t)), p => Task.FromResult(p.GenerateZReportImages(z, d, t, 300)),
                ["Z REPORT", "SH-80", "Tendered 1,300.00", "Change 65.50", "Over 4.75", "Collected 222.22", "Transactions 9"] },
        };
    }

    [Theory]
    [MemberData(nameof(Slips))]
    public async Task Each_slip_and_report_prints_its_figures_to_pdf_and_png_pages_at_the_asked_dpi(
        string kind, Func<PdfGeneratorService, Task<string>> pdf, Func<PdfGeneratorService, Task<IReadOnlyList<byte[]>>> images, string[] figures)
    {
        await _app.InScopeAsync(async sp =>
        {
            var generator = sp.GetRequiredService<PdfGeneratorService>();
            // PdfText reads the generated file and then deletes it.
            var text = PdfText(await pdf(generator));
            // Figures are matched against whitespace-collapsed text, so one whose words fall on
            // separate lines of the PDF still matches; a miss prints the whole text.
            Assert.All(figures, f => Assert.True(text.Contains(f), $"{kind}: '{f}' not in: {text}"));

            var page = Assert.Single(await images(generator));
            // 80 / 25.4 × 300 is 944.88 pixels, so the one-pixel margin admits 944 or 945, and
            // thus either rounding.
            Assert.InRange(PngWidth(page), PaperMm / 25.4 * 300 - 1, PaperMm / 25.4 * 300 + 1);
        });
    }

    [Fact]
    public async Task A_receipt_whose_number_is_too_long_for_the_paper_prints_the_number_as_text()
    {
        // The transaction number has 30 characters, which the test relies on being too long for a
        // barcode on 80 mm paper. One line of 2 at 7.25 makes 14.50, and a payment of 20 leaves
        // 5.50 change.
        var tx = new RetailTransaction
        {
            No = "BWP-POS01-TX-2026-12-13-000042", ReceiptNo = "R-000042", StoreId = "BWP", Drawer = "BWP", StaffId = 1, PostingDateTime = At, DocumentType = DocumentType.Sale,
            Lines = [new RetailTransactionLine { LineNo = 1, ItemNo = "MUG", Description = "Blue Mug", UnitOfMeasure = "PCS", Quantity = 2, UnitPriceExclTax = 7.25m, LineAmountExclTax = 14.50m, LineAmountInclTax = 14.50m }],
            Payments = [new PaymentLine { LineNo = 1, PaymentMethodCode = "CASH", AmountTendered = 20m, AmountApplied = 14.50m, ChangeGiven = 5.50m }],
        };
        // The store's sales profile for this drawer says PDF, so the receipt opens as a PDF.
        var message = await _app.InScopeAsync(async sp =>
        {
            // The sales profile change below is saved in the shared database and stays in force
            // for later tests in the class.
            var db = sp.GetRequiredService<BraratiaDbContext>();
            (await db.SalesProfiles.FirstAsync(p => p.Store == "BWP" && p.Drawer == "BWP")).SlipPrintingMethod = "PDF";
            db.RetailTransactions.Add(tx);
            await db.SaveChangesAsync();
            // The printer returns null when the receipt was handled without a message, which the
            // assertion below expects.
            return await sp.GetRequiredService<IReceiptPrinter>().PrintAsync(tx.No);
        });

        Assert.Null(message);
        // Deletes the copy written under the user's Documents folder, then reads the one the
        // printer support opened. The checks are the fallback text, the full transaction number
        // and the item.
        File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA", "R-000042.pdf"));
        var text = PdfText(Path.Combine(_app.Printer.Folder, "opened", "R-000042.pdf"));
        Assert.Contains("The barcode could not be printed because this number is too long for the receipt paper.", text);
        Assert.Contains(tx.No, text);
        Assert.Contains("Blue Mug", text);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task The_synced_company_logo_heads_the_slip_and_an_undecodable_one_falls_back_to_the_blank_logo(bool valid)
    {
        // A fully black 60 by 60 image, encoded as PNG and then Base64, the form the logo column
        // holds; the invalid case stores text that is not Base64.
        using var black = new SKBitmap(60, 60);
        black.Erase(SKColors.Black);
        var logo = valid ? Convert.ToBase64String(black.Encode(SKEncodedImageFormat.Png, 100).ToArray()) : "not base64 at all";
        await _app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // Any earlier logo rows are removed so this one is the only logo.
            db.CompanyLogos.RemoveRange(db.CompanyLogos);
            db.CompanyLogos.Add(new CompanyLogo { Id = "TEST", LogoBase64 = logo });
            await db.SaveChangesAsync();

            var page = sp.GetRequiredService<PdfGeneratorService>().GenerateOpeningAmountImages(
                new OpeningAmountReport { Amount = 1, RecordedAt = At, PaymentMethod = "Cash" }, "ShortDate", "ShortTime24Hour", 203);
            using var png = SKBitmap.Decode(Assert.Single(page));
            // The logo box is 45 pt high under the 10 pt top margin, centred on the page.
            var centre = png.GetPixel(png.Width / 2, (int)((10 + 22.5) * 203 / 72));
            Assert.Equal(valid, centre.Red < 64);
        });
    }

    [Theory]
    [InlineData("Print", true)]
    [InlineData("PDF", false)]
    public async Task The_X_report_goes_to_the_printer_or_opens_as_pdf_by_the_staff_sales_profile(string method, bool printed)
    {
        // Each method gets its own shift id, so its PDF in the Documents folder can be found and
        // deleted by name.
        var shift = "SH-X" + method;
        // The files present before the print are noted, so only the file this print adds is
        // checked.
        var before = Printed();
        await _app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // Staff 1's sales profile is set to the method under test; like any change here, it
            // stays in the shared database.
            var staff = await db.Staff.FirstAsync(s => s.Id == 1);
            (await db.SalesProfiles.FirstAsync(p => p.ProfileId == staff.SalesProfile)).SlipPrintingMethod = method;
            await db.SaveChangesAsync();

            await sp.GetRequiredService<IXReportPrinter>().PrintAsync(
                new XReport { StoreId = "BWP", StaffId = 1, ShiftId = shift, TotalSales = 10m });
        });
        var added = Printed().Except(before).ToList();
        var documents = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
        // Deletes the PDFs this shift wrote to Documents, when that folder exists.
        foreach (var written in Directory.Exists(documents) ? Directory.GetFiles(documents, $"XReport_{shift}_*.pdf") : [])
            File.Delete(written);

        // Exactly one new file must appear: a PNG page when printed, a PDF otherwise.
        var page = Assert.Single(added);
        Assert.Equal(printed ? ".png" : ".pdf", Path.GetExtension(page));
        // At 203 DPI, 80 mm is 639.37 pixels, so 639 or 640 passes.
        if (printed)
            Assert.InRange(PngWidth(File.ReadAllBytes(page)), PaperMm / 25.4 * 203 - 1, PaperMm / 25.4 * 203 + 1);
        else
            Assert.Contains(shift, PdfText(page));
    }

    /// <summary>
    /// Every file under the printer folder, subfolders included, or none when the folder does not
    /// exist yet.
    /// </summary>
    private string[] Printed() =>
        Directory.Exists(_app.Printer.Folder) ? Directory.GetFiles(_app.Printer.Folder, "*", SearchOption.AllDirectories) : [];

    /// <summary>The PDF's text with runs of white space made single spaces; the file is removed after reading.</summary>
    internal static string PdfText(string path)
    {
        try
        {
            // The dash makes pdftotext write to standard output, which is read to the end before
            // waiting, so a full pipe cannot stall the process; a non-zero exit fails the test.
            using var process = Process.Start(new ProcessStartInfo("pdftotext", [path, "-"]) { RedirectStandardOutput = true })!;
            var text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return Regex.Replace(text, @"\s+", " ");
        }
        finally
        {
            // The file is deleted even when pdftotext fails or the assertion throws.
            File.Delete(path);
        }
    }

    private static int PngWidth(byte[] png)
    {
        // Bytes 1 to 3 of the PNG signature spell PNG, which checks that the data is a PNG at all.
        Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
        // After the 8-byte signature come the IHDR chunk's 4-byte length and 4-byte type, so the
        // width is the big-endian 32-bit value in bytes 16 to 19.
        return (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
    }
}
