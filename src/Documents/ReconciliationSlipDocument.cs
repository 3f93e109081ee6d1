/*
 * Lays out a day-end reconciliation slip for one tender as a single continuous thermal page using
 * QuestPDF. Compose reads every value from the report and the two format settings given to the
 * constructor, and keeps no other state. The slip prints, top to bottom, a logo, the recorded date
 * and time, store details, shift and cashier details, the expected, counted and short-or-over
 * amounts, and a reason line when a reason code is present.
 */
using BRARATIA.App.Services;
using BRARATIA.App.Services.Reports;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Documents;

/// <summary>QuestPDF thermal reconciliation slip.</summary>
public class ReconciliationSlipDocument : IDocument
{
    /// <summary>
    /// Each of these is set once in the constructor and read only while Compose builds the layout.
    /// </summary>
    private readonly ReconciliationSlipReport _report;
    private readonly byte[]? _companyLogo;
    private readonly string _receiptDateFormat;
    private readonly string _receiptTimeFormat;

    /// <summary>
    /// The logo is optional. When it is null or empty, Compose falls back to the bundled image
    /// file.
    /// </summary>
    public ReconciliationSlipDocument(
        ReconciliationSlipReport report,
        string receiptDateFormat,
        string receiptTimeFormat,
        byte[]? companyLogo = null)
    {
        _report = report;
        _companyLogo = companyLogo;
        _receiptDateFormat = receiptDateFormat;
        _receiptTimeFormat = receiptTimeFormat;
    }

    public DocumentMetadata GetMetadata() => DocumentMetadata.Default;

    public void Compose(IDocumentContainer container)
    {
        container.Page(page =>
        {
            // ContinuousSize keeps the width fixed and lets the page grow with its content, as on
            // receipt roll paper.
            page.ContinuousSize(ThermalPage.WidthMm, Unit.Millimetre);
            page.MarginVertical(10);
            page.MarginHorizontal(ThermalPage.SideMarginMm, Unit.Millimetre);
            page.DefaultTextStyle(x => x.FontSize(8).FontFamily("Courier"));

            page.Content()
                .Column(column =>
                {
                    column.Spacing(3);

                    column.Item().AlignCenter().Height(45).Element(e =>
                    {
                        // The property pattern rejects both null and zero-length arrays. Either
                        // case uses Assets/img.jpg under the application base directory, so that
                        // file must exist there.
                        if (_companyLogo is { Length: > 0 })
                            e.Image(_companyLogo).FitHeight();
                        else
                            e.Image(Path.Combine(AppContext.BaseDirectory, "Assets", "img.jpg")).FitHeight();
                    });

                    column.Item().Height(8);

                    // Date and Time
                    var recordedLocal = _report.RecordedAt;
                    // The stored settings go through ReceiptFormatMapper to become .NET format
                    // strings. Date and time are formatted separately and joined with a space.
                    var dateFmt = ReceiptFormatMapper.GetDateFormat(_receiptDateFormat);
                    var timeFmt = ReceiptFormatMapper.GetTimeFormat(_receiptTimeFormat);
                    column.Item().Text($"{recordedLocal.ToString(dateFmt)} {recordedLocal.ToString(timeFmt)}")
                        .FontSize(9)
                        .Bold();

                    column.Item().Height(10);

                    // Store details section
                    column.Item().Column(store =>
                    {
                        store.Spacing(4);
                        store.Item().Text(_report.StoreName).FontSize(9).Bold();
                        store.Item().Text(_report.StoreId).FontSize(9).Bold();
                        store.Item().Text(_report.City).FontSize(9);
                        store.Item().Text(_report.Zip).FontSize(9);
                    });

                    column.Item().Height(15);

                    // Transaction details
                    column.Item().Text($"Shift No.: {_report.ShiftNo}").FontSize(9);
                    column.Item().Text($"Register No.: {_report.RegisterNo}").FontSize(9);
                    column.Item().Text($"Cashier ID: {_report.StaffId}").FontSize(9);
                    column.Item().Text($"Cashier Name: {_report.StaffName}").FontSize(9);

                    column.Item().Height(15);

                    // Reconciliation Header
                    column.Item().Text("DAY-END RECONCILIATION").FontSize(10).Bold();
                    column.Item().Height(8);

                    // Tender Type
                    column.Item().Row(row =>
                    {
                        row.RelativeItem().Text(_report.TenderName).FontSize(9).Bold();
                    });

                    // Expected
                    column.Item().Row(row =>
                    {
                        row.RelativeItem().Text("Expected").FontSize(9);
                        row.ConstantItem(80).AlignRight().Text(MoneyText.Amount(_report.Expected)).FontSize(9);
                    });

                    // Counted
                    column.Item().Row(row =>
                    {
                        row.RelativeItem().Text("Counted").FontSize(9);
                        row.ConstantItem(80).AlignRight().Text(MoneyText.Amount(_report.Counted)).FontSize(9);
                    });

                    // Difference (Short/Over)
                    column.Item().Row(row =>
                    {
                        // The sign of Difference chooses the label: below zero reads "Short",
                        // above zero reads "Over", and exactly zero reads "Difference".
                        var differenceLabel = _report.Difference < 0 ? "Short" : _report.Difference > 0 ? "Over" : "Difference";
                        row.RelativeItem().Text(differenceLabel).FontSize(9).Bold();
                        // The label already carries the direction, so the amount prints without a
                        // sign. For example, a Difference of -2.50 prints as Short 2.50.
                        row.ConstantItem(80).AlignRight().Text(MoneyText.Amount(Math.Abs(_report.Difference))).FontSize(9).Bold();
                    });

                    // Reason Code (if applicable)
                    if (!string.IsNullOrEmpty(_report.ReasonCode))
                    {
                        // This block runs only when ReasonCode is neither null nor empty.
                        // Otherwise the slip ends at the difference row.
                        column.Item().Height(8);
                        column.Item().Text(text =>
                        {
                            text.Span("Reason: ").FontSize(9).Bold();
                            // When there is no description, the raw reason code is printed in its
                            // place.
                            text.Span(_report.ReasonDescription ?? _report.ReasonCode).FontSize(9);
                        });
                    }
                });
        });
    }
}
