/*
 * Turns sales transactions and shift or drawer reports into QuestPDF documents, then either writes
 * them as timestamped or receipt-numbered PDF files in a BRARATIA folder under the user's
 * Documents folder or renders them to one image byte array per page. Every document gets the
 * company logo from GetCompanyLogo, which opens its own database context on each call. Image
 * output goes through ToImages, which resolves the requested dpi with ThermalPage.Resolve. The
 * receipt paths first load store header values with LoadStoreIdentityAsync, then the currency code
 * from local settings and the store's payment-method labels, and only then construct the
 * ReceiptDocument.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Documents;
using BRARATIA.App.Services.Reports;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Services;

/// <summary>
/// Builds QuestPDF documents for receipts, shift reports and drawer slips. It either writes them as
/// PDFs under Documents\BRARATIA or rasterizes them to images for thermal printers. Each call opens
/// its own short-lived DbContext from the factory.
/// </summary>
public class PdfGeneratorService
{
    private readonly IDbContextFactory<BraratiaDbContext> _dbFactory;
    private readonly ILocalSettingsService _settings;
    /// <summary>
    /// Nullable because the two-argument constructor passes null, so every log call goes through ?.
    /// and a warning is silently dropped when no logger was supplied.
    /// </summary>
    private readonly ILogger<PdfGeneratorService>? _logger;

    /// <summary>
    /// Chains to the three-argument constructor with a null logger, so callers without logging
    /// still get a working service.
    /// </summary>
    public PdfGeneratorService(IDbContextFactory<BraratiaDbContext> dbFactory, ILocalSettingsService settings)
        : this(dbFactory, settings, logger: null)
    {
    }

    public PdfGeneratorService(IDbContextFactory<BraratiaDbContext> dbFactory, ILocalSettingsService settings,
        ILogger<PdfGeneratorService>? logger)
    {
        _dbFactory = dbFactory;
        _settings = settings;
        _logger = logger;
    }

    /// <summary>
    /// Asks ReceiptBarcode whether the transaction number fits on the page resolved for this dpi
    /// and returns quietly if it does; otherwise it only logs a warning with the store id and
    /// reason, and the caller still goes on to build the receipt. Callers pass the same dpi the
    /// receipt is built with, 0 on the PDF paths.
    /// </summary>
    internal void LogIfBarcodeTooLong(RetailTransaction transaction, int dpi)
    {
        if (ReceiptBarcode.Fits(transaction.No, ThermalPage.Resolve(dpi))) return;
        _logger?.LogWarning("Receipt barcode not printed for store {StoreId}: {Reason}",
            transaction.StoreId, ReceiptBarcodeMessages.TooLong(transaction.No));
    }

    #region PDF generation (file output)

    /// <summary>
    /// Writes the Z report as a PDF named with the shift id and a local timestamp with one-second
    /// resolution, so two Z reports for the same shift within the same second get the same path.
    /// </summary>
    public virtual string GenerateZReport(ZReport report, string receiptDateFormat, string receiptTimeFormat)
    {
        try
        {
            var folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
            // CreateDirectory does nothing when the folder already exists, so it can run before
            // every write.
            Directory.CreateDirectory(folder);

            var fileName = $"ZReport_{report.ShiftId}_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
            var filePath = Path.Combine(folder, fileName);

            var document = new ZReportDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
            document.GeneratePdf(filePath);

            return filePath;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// The file name carries no report id, only the timestamp, so closing slips are told apart by
    /// the second they were written.
    /// </summary>
    public virtual string GenerateClosingAmount(ClosingAmountReport report, string receiptDateFormat, string receiptTimeFormat)
    {
        try
        {
            var folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
            Directory.CreateDirectory(folder);
            var fileName = $"ClosingAmount_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
            var filePath = Path.Combine(folder, fileName);
            var document = new ClosingAmountDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
            document.GeneratePdf(filePath);
            return filePath;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Writes the opening-amount slip under the StartingAmount prefix, not OpeningAmount, which
    /// matters to anything that searches the folder by prefix.
    /// </summary>
    public virtual string GenerateOpeningAmount(OpeningAmountReport report, string receiptDateFormat, string receiptTimeFormat)
    {
        try
        {
            var folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
            Directory.CreateDirectory(folder);
            var fileName = $"StartingAmount_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
            var filePath = Path.Combine(folder, fileName);
            var document = new OpeningAmountDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
            document.GeneratePdf(filePath);
            return filePath;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// The file name starts with the string form of report.DropType followed by "Drop_", so each
    /// drop type gets its own prefix in the folder.
    /// </summary>
    public virtual async Task<string> GenerateCashDrop(Reports.CashDropReport report, string receiptDateFormat, string receiptTimeFormat)
    {
        var folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
        Directory.CreateDirectory(folder);
        var fileName = $"{report.DropType}Drop_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
        var filePath = Path.Combine(folder, fileName);

        await using var db = await _dbFactory.CreateDbContextAsync();
        var store = await db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        store ??= await db.Stores.FirstOrDefaultAsync();

        var document = new CashDropDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
        document.GeneratePdf(filePath);
        return filePath;
    }

    /// <summary>
    /// Names the slip by report.ShiftNo, where the Z and X reports use ShiftId.
    /// </summary>
    public virtual string GenerateReconciliationSlip(ReconciliationSlipReport report, string receiptDateFormat, string receiptTimeFormat)
    {
        var folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
        Directory.CreateDirectory(folder);
        var fileName = $"ReconciliationSlip_{report.ShiftNo}_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
        var filePath = Path.Combine(folder, fileName);

        var document = new ReconciliationSlipDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
        document.GeneratePdf(filePath);
        return filePath;
    }

    /// <summary>
    /// The body contains no await, so it runs to completion synchronously and returns an already
    /// finished task holding the file path.
    /// </summary>
    public virtual async Task<string> GenerateAddToDrawer(AddToDrawerReport report, string receiptDateFormat, string receiptTimeFormat)
    {
        var folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
        Directory.CreateDirectory(folder);
        var fileName = $"AddToDrawer_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
        var filePath = Path.Combine(folder, fileName);

        var document = new AddToDrawerDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
        document.GeneratePdf(filePath);
        return filePath;
    }

    /// <summary>
    /// Like GenerateAddToDrawer, it runs synchronously and writes under the RemoveFromDrawer prefix
    /// with a timestamp.
    /// </summary>
    public virtual async Task<string> GenerateRemoveFromDrawer(RemoveFromDrawerReport report, string receiptDateFormat, string receiptTimeFormat)
    {
        var folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
        Directory.CreateDirectory(folder);
        var fileName = $"RemoveFromDrawer_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
        var filePath = Path.Combine(folder, fileName);

        var document = new RemoveFromDrawerDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
        document.GeneratePdf(filePath);
        return filePath;
    }

    /// <summary>
    /// Writes the income and expense slip with only a timestamp in its name.
    /// </summary>
    public virtual string GenerateIncomeExpense(IncomeExpenseReport report, string receiptDateFormat, string receiptTimeFormat)
    {
        try
        {
            var folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
            Directory.CreateDirectory(folder);
            var fileName = $"IncomeExpense_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
            var filePath = Path.Combine(folder, fileName);
            var document = new IncomeExpenseDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
            document.GeneratePdf(filePath);
            return filePath;
        }
        catch (Exception)
        {
            throw;
        }
    }

    #endregion

    #region Image generation (high-resolution raster output)

    /// <summary>
    /// Generates the retail sales receipt as one image per page.
    /// </summary>
    public virtual async Task<IReadOnlyList<byte[]>> GenerateReceiptImagesAsync(RetailTransaction transaction, int dpi = 0)
    {
        // Checks the barcode with the same dpi that the receipt layout and the rasterizer use, so
        // the warning matches what is printed.
        LogIfBarcodeTooLong(transaction, dpi);
        // The dpi goes both into ReceiptDocument and into ToImages, so the layout and the raster
        // resolution come from the same value; the default 0 is handed unchanged to
        // ThermalPage.Resolve.
        var document = await BuildReceiptDocumentAsync(transaction, dpi);
        return ToImages(document, dpi);
    }

    /// <summary>
    /// Each of these one-line methods builds its document and rasterizes it at once; apart from the
    /// logo lookup, they read nothing from the database.
    /// </summary>
    public virtual IReadOnlyList<byte[]> GenerateClosingAmountImages(ClosingAmountReport report, string receiptDateFormat, string receiptTimeFormat, int dpi = 0)
        => ToImages(new ClosingAmountDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo()), dpi);

    public virtual IReadOnlyList<byte[]> GenerateOpeningAmountImages(OpeningAmountReport report, string receiptDateFormat, string receiptTimeFormat, int dpi = 0)
        => ToImages(new OpeningAmountDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo()), dpi);

    public virtual IReadOnlyList<byte[]> GenerateAddToDrawerImages(AddToDrawerReport report, string receiptDateFormat, string receiptTimeFormat, int dpi = 0)
        => ToImages(new AddToDrawerDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo()), dpi);

    public virtual IReadOnlyList<byte[]> GenerateRemoveFromDrawerImages(RemoveFromDrawerReport report, string receiptDateFormat, string receiptTimeFormat, int dpi = 0)
        => ToImages(new RemoveFromDrawerDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo()), dpi);

    public virtual IReadOnlyList<byte[]> GenerateIncomeExpenseImages(IncomeExpenseReport report, string receiptDateFormat, string receiptTimeFormat, int dpi = 0)
        => ToImages(new IncomeExpenseDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo()), dpi);

    public virtual async Task<IReadOnlyList<byte[]>> GenerateCashDropImages(CashDropReport report, string receiptDateFormat, string receiptTimeFormat, int dpi = 0)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();
        var store = await db.Stores.FirstOrDefaultAsync(s => s.Id == report.StoreId);
        store ??= await db.Stores.FirstOrDefaultAsync();

        var document = new CashDropDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
        return ToImages(document, dpi);
    }

    public virtual IReadOnlyList<byte[]> GenerateReconciliationSlipImages(ReconciliationSlipReport report, string receiptDateFormat, string receiptTimeFormat, int dpi = 0)
        => ToImages(new ReconciliationSlipDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo()), dpi);

    public virtual IReadOnlyList<byte[]> GenerateXReportImages(Reports.XReport report, string receiptDateFormat, string receiptTimeFormat, int dpi = 0)
        => ToImages(new XReportDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo()), dpi);

    public virtual IReadOnlyList<byte[]> GenerateZReportImages(Reports.ZReport report, string receiptDateFormat, string receiptTimeFormat, int dpi = 0)
        => ToImages(new ZReportDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo()), dpi);

    /// <summary>Renders a QuestPDF document to one image per page at <paramref name="dpi"/>
    /// (resolved through <see cref="Documents.ThermalPage"/>).</summary>
    private static IReadOnlyList<byte[]> ToImages(IDocument document, int dpi)
        => document.GenerateImages(new ImageGenerationSettings { RasterDpi = ThermalPage.Resolve(dpi) }).ToList();

    /// <summary>
    /// Uses one context for both the store lookup and the payment-label query, while the logo is
    /// read through a separate context inside GetCompanyLogo.
    /// </summary>
    private async Task<ReceiptDocument> BuildReceiptDocumentAsync(RetailTransaction transaction, int dpi)
    {
        await using var db = await _dbFactory.CreateDbContextAsync();

        // Load store name, address, receipt formats and footer note from the Store table.
        var (storeName, storeAddress, footerNote, dateFmt, timeFmt, posCustomerProfile) =
            await LoadStoreIdentityAsync(db, transaction);

        // A missing setting becomes an empty string, so ReceiptDocument never receives a null
        // currency code.
        var companyCurrencyCode = await _settings.GetAsync("bc.companyCurrencyCode") ?? string.Empty;

        // Resolve the payment-method display labels for the transaction's store.
        var labels = await PaymentMethodNames.ForStoreAsync(db, transaction.StoreId ?? string.Empty);

        // PaymentMethodLabels is set in the initializer, so the document returned to callers
        // already has the labels before anything renders it.
        return new ReceiptDocument(transaction, storeName, storeAddress, footerNote, companyCurrencyCode, dateFmt, timeFmt,
            posCustomerProfile, GetCompanyLogo(), dpi)
        {
            PaymentMethodLabels = labels,
        };
    }

    #endregion

    #region Private helpers

    /// <summary>
    /// Looks up the <see cref="Store"/> row for the given transaction (exact id, then
    /// case-insensitive id, then the first store) and derives the receipt header values,
    /// falling back to default date and time formats.
    /// </summary>
    private static async Task<(string? StoreName, string StoreAddress, string FooterNote, string ReceiptDateFormat, string ReceiptTimeFormat, string? PosCustomerProfile)> LoadStoreIdentityAsync(BraratiaDbContext db, RetailTransaction transaction)
    {
        // An exact id match is tried first, so the more expensive upper-cased comparison runs only
        // when it fails.
        var store = await db.Stores.FirstOrDefaultAsync(s => s.Id == transaction.StoreId);
        // Matches ids that differ only in case, for example "st01" against "ST01"; a null StoreId
        // is compared as an empty string.
        store ??= await db.Stores.FirstOrDefaultAsync(s => s.Id.ToUpper() == (transaction.StoreId ?? "").ToUpper());
        // Falls back to any store so an unknown store id still yields a header; store stays null
        // only when the table is empty.
        store ??= await db.Stores.FirstOrDefaultAsync();

        // Falls back to the raw StoreId, which can itself be null, hence the nullable tuple
        // element.
        var storeName = store?.Name ?? transaction.StoreId;
        // Joins only the non-blank parts: Address "A", a blank City and State "S" give "A, S";
        // when all three are blank the result is an empty string.
        var storeAddress = string.Join(", ",
            new[] { store?.Address, store?.City, store?.State }
                .Where(x => !string.IsNullOrWhiteSpace(x)));
        var footerNote = store?.FooterNote ?? string.Empty;
        // The defaults apply only when the column is null; an empty string stored in the row is
        // passed through as the format.
        var dateFormat = store?.ReceiptDateFormat ?? "dd/MM/yyyy";
        var timeFormat = store?.ReceiptTimeFormat ?? "h:mm tt";
        var posCustomerProfile = store?.PosCustomerProfile;

        return (storeName, storeAddress, footerNote, dateFormat, timeFormat, posCustomerProfile);
    }

    /// <summary>Decodes the configured company logo for embedding in the document
    /// header.</summary>
    private byte[]? GetCompanyLogo()
    {
        // Synchronous, because it is called from inside object initializers and expression-bodied
        // methods that cannot await.
        using var db = _dbFactory.CreateDbContext();
        // Ordering by Id picks the lowest-id logo row; with no rows the value is null and goes to
        // CompanyLogoResolver.Decode as null.
        var base64 = db.CompanyLogos.OrderBy(c => c.Id).Select(c => c.LogoBase64).FirstOrDefault();
        return CompanyLogoResolver.Decode(base64);
    }

    #endregion

    #region X-Report generation

    /// <summary>
    /// Same pattern as GenerateZReport, with the XReport prefix and the shift id in the file name.
    /// </summary>
    public virtual string GenerateXReport(Reports.XReport report, string receiptDateFormat, string receiptTimeFormat)
    {
        try
        {
            var folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
            Directory.CreateDirectory(folder);

            var fileName = $"XReport_{report.ShiftId}_{DateTime.Now:yyyyMMdd_HHmmss}.pdf";
            var filePath = Path.Combine(folder, fileName);

            var document = new XReportDocument(report, receiptDateFormat, receiptTimeFormat, GetCompanyLogo());
            document.GeneratePdf(filePath);

            return filePath;
        }
        catch (Exception)
        {
            throw;
        }
    }

    #endregion

    #region Direct printing

    /// <summary>
    /// Generates the sales receipt PDF and returns raw PDF bytes.
    /// Saving to disk and printing are handled by the caller.
    /// </summary>
    public virtual async Task<byte[]> GenerateReceiptPdfBytesAsync(RetailTransaction transaction)
    {
        // Uses dpi 0 both for the barcode check and for the document, matching
        // GenerateReceiptAsync.
        LogIfBarcodeTooLong(transaction, 0);
        var document = await BuildReceiptDocumentAsync(transaction, 0);
        // The parameterless GeneratePdf returns the bytes in memory, so nothing is written to disk
        // here.
        return document.GeneratePdf();
    }

    /// <summary>
    /// Writes the receipt PDF named after its receipt number instead of a timestamp, so generating
    /// the same transaction again targets the same path.
    /// </summary>
    public virtual async Task<string> GenerateReceiptAsync(RetailTransaction transaction)
    {
        LogIfBarcodeTooLong(transaction, 0);
        // The currency code is read before the DbContext is opened. PaymentMethodLabels is set
        // in the initializer, so the labels are in place when the receipt renders.
        var companyCurrencyCode = await _settings.GetAsync("bc.companyCurrencyCode") ?? string.Empty;

        await using var db = await _dbFactory.CreateDbContextAsync();

        var (storeName, storeAddress, footerNote, dateFmt, timeFmt, posCustomerProfile)
            = await LoadStoreIdentityAsync(db, transaction);

        var folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA");
        Directory.CreateDirectory(folder);

        // A return whose BC number is a sales credit memo ("-S-" or "SR-") is filed under
        // its receipt number; otherwise the BC number is used, falling back to the receipt number.
        var bcReceiptNo = transaction.BcReceiptNo;
        // For a return with BcReceiptNo "SR-1001" the ReceiptNo is used; for a sale with
        // BcReceiptNo "X-1" the file base is "X-1"; when BcReceiptNo is null the base is null.
        var fileBase = transaction.DocumentType == DocumentType.Return
            && bcReceiptNo != null
            && (bcReceiptNo.Contains("-S-") || bcReceiptNo.StartsWith("SR-"))
            ? transaction.ReceiptNo
            : bcReceiptNo;
        // A null or empty file base falls back to ReceiptNo, so a transaction without a BC number
        // still gets a file name.
        var fileName = $"{(string.IsNullOrEmpty(fileBase) ? transaction.ReceiptNo : fileBase)}.pdf";
        var filePath = Path.Combine(folder, fileName);

        // Runs on the same context that LoadStoreIdentityAsync used, which stays open until the
        // method returns.
        var labels = await PaymentMethodNames.ForStoreAsync(db, transaction.StoreId ?? string.Empty);
        var receipt = new ReceiptDocument(transaction, storeName, storeAddress, footerNote, companyCurrencyCode,
            dateFmt, timeFmt, posCustomerProfile, GetCompanyLogo(), 0)
        {
            PaymentMethodLabels = labels,
        };

        // Writes the file synchronously before the path is returned, so the caller can open or
        // print it right away.
        receipt.GeneratePdf(filePath);

        return filePath;
    }

    #endregion
}
