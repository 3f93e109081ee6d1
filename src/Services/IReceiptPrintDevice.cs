namespace BRARATIA.App.Services
{
    /// <summary>
    /// The Windows-printer half of receipt printing: send pre-rendered 1-bit images to a spooler
    /// queue, or show a transaction PDF via the shell. <see cref="ReceiptPrinterService"/> owns
    /// content assembly + POS-document layout rendering; this owns only the device boundary, so the
    /// silent-auto-print path is testable against a recording fake instead of the real spooler.
    /// </summary>
    public interface IReceiptPrintDevice
    {
        /// <summary>
        /// Send pre-rendered 1-bit images as one queued print job via the Windows spooler —
        /// one DocumentPaginator page per image, pre-scaled to the printer's device-pixel width.
        /// Used for both offline-thermal (receipt/kitchen images) and POS-document layouts. The
        /// caller picks <paramref name="jobName"/> (thermal vs POS-name setting); the destination
        /// printer comes from config.
        /// </summary>
        /// <returns>
        /// <see cref="PrintOutcome.Ok"/>, <see cref="PrintOutcome.Unconfigured"/> (print target on
        /// Silent but nothing configured — modal guidance), or <see cref="PrintOutcome.Unavailable"/>
        /// (printer named but offline/failed — attempt noted in the UI).
        /// </returns>
        Task<PrintOutcome> PrintImagesAsync(IReadOnlyList<byte[]> pages, string jobName);

        /// <summary>
        /// Queried native DPI of the configured receipt printer; the 203 fallback when the printer
        /// is unreachable at that moment.
        /// </summary>
        Task<int> GetPrintDpiAsync();

        /// <summary>
        /// Brings a transaction PDF to front INSIDE the POS — an auto-print receipt on a kitchen
        /// self-service touchscreen reads as a phishing/hack trap (drive-by execution concern), so
        /// it must never open visibly behind full-screen kiosk mode. Uses a WebView2 overlay window
        /// and renders natively, allowing seamless verification and printing without screen switch.
        /// </summary>
        void OpenPdf(string pdfPath);

        /// <summary>Passthrough to <see cref="PrinterDiscovery.GetInstalledPrinters"/> — see there for semantics.</summary>
        IReadOnlyList<InstalledPrinter> GetInstalledPrinters();

        /// <summary>Passthrough to <see cref="PrinterDiscovery.PrintTestPageAsync"/> — see there for semantics.</summary>
        Task PrintTestPageAsync(string printerName);
    }
}
