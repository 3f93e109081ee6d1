using BRARATIA.App.Services.Reports;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Composes and prints the end-shift Z-report (POS-document layout path):
    ///   receipt/kitchen images + POS-document images → merged into one queued payload.
    /// All-or-nothing: a single <c>PrintImagesAsync</c> queues exactly one payload on the printer.
    /// </summary>
    public interface IReceiptPrinterService
    {
        /// <summary>
        /// Prints the Z-report as a single print job. If the job fails, nothing is printed; no
        /// partial report is left on the printer.
        /// </summary>
        Task PrintZReportAsync(ZReport report);
    }
}
