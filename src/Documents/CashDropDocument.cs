/*
 * Renders a cash drop as a single-page receipt for a thermal printer using QuestPDF, which calls
 * GetMetadata and Compose when it generates the document. The constructor only stores the report,
 * the two receipt format keys and an optional logo. Compose reads those fields from top to bottom
 * to lay out the receipt: logo, timestamp, store block, shift and cashier lines, a titled amount
 * row and the reference.
 */
using BRARATIA.App.Services;
using BRARATIA.App.Services.Reports;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Documents;

public class CashDropDocument : IDocument
{
    private readonly CashDropReport _report;
    private readonly byte[] _companyLogo;
    private readonly string _receiptDateFormat;
    private readonly string _receiptTimeFormat;

    /// <summary>
    /// The logo is optional. If it is null or an empty array, Compose uses the image file in the
    /// Assets folder instead.
    /// </summary>
    public CashDropDocument(
        CashDropReport report,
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
        // Only an exact, case-sensitive "Bank" gives BANK DROP. Any other value, including "bank"
        // or null, prints SAFE DROP.
        var title = _report.DropType == "Bank" ? "BANK DROP" : "SAFE DROP";

        container.Page(page =>
        {
            // ContinuousSize fixes the page width to the roll and lets the height grow with the
            // content, so the receipt stays one page however long it gets.
            page.ContinuousSize(ThermalPage.WidthMm, Unit.Millimetre);
            page.MarginVertical(10);
            page.MarginHorizontal(ThermalPage.SideMarginMm, Unit.Millimetre);
            page.DefaultTextStyle(x => x.FontSize(8).FontFamily("Courier"));

            page.Content().Column(column =>
            {
                column.Spacing(3);

                column.Item().AlignCenter().Height(45).Element(c =>
                {
                    if (_companyLogo != null && _companyLogo.Length > 0)
                        c.Image(_companyLogo).FitHeight();
                    else
                        c.Image(Path.Combine(AppContext.BaseDirectory, "Assets", "img.jpg")).FitHeight();
                });

                column.Item().Height(8);

                var receiptTimestamp = _report.RecordedAt;
                // The stored format keys become format strings here, when the receipt is composed,
                // and both halves of the timestamp line use the same RecordedAt value.
                var dateFormat = ReceiptFormatMapper.GetDateFormat(_receiptDateFormat);
                var timeFormat = ReceiptFormatMapper.GetTimeFormat(_receiptTimeFormat);

                column.Item().Text(
                    receiptTimestamp.ToString(dateFormat) + " " + receiptTimestamp.ToString(timeFormat))
                    .FontSize(9).Bold();

                column.Item().Column(store =>
                {
                    store.Spacing(4);
                    store.Item().Text(_report.StoreName).FontSize(9).Bold();
                    store.Item().Text(_report.StoreId).FontSize(9).Bold();
                    store.Item().Text(_report.City).FontSize(9);
                    store.Item().Text(_report.Zip).FontSize(9);
                });

                column.Item().Height(15);

                column.Item().Text("Shift No.: " + _report.ShiftNo).FontSize(9);
                column.Item().Text("Register No.: " + _report.RegisterNo).FontSize(9);
                column.Item().Text($"Cashier ID: {_report.StaffId}").FontSize(9);
                column.Item().Text("Cashier Name: " + _report.StaffName).FontSize(9);
                column.Item().Text("Payment Method: " + _report.PaymentMethod).FontSize(9);

                column.Item().Height(15);

                column.Item().Row(row =>
                {
                    row.RelativeItem().Text(title).FontSize(10).Bold();
                    // Math.Abs drops the sign before formatting, so an Amount of -250 and one of
                    // 250 both print as the formatted 250 in parentheses. The fixed 100-point
                    // column keeps the amount right-aligned while the title takes the rest of the
                    // width.
                    row.ConstantItem(100).AlignRight().Text(
                        "(" + MoneyText.Amount(Math.Abs(_report.Amount)) + ")")
                        .FontSize(9).Bold();
                });

                column.Item().Height(8);

                column.Item().Text(text =>
                {
                    text.Span("Reference: ").FontSize(9).Bold();
                    text.Span(_report.Reference).FontSize(9);
                });
            });
        });
    }
}
