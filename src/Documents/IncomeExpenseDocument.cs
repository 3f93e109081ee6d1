/*
 * Renders an income or expense entry as a thermal-printer receipt using QuestPDF. It shares the
 * page setup, logo fallback, timestamp and store block of the other receipt documents. Compose
 * reads the report fields stored by the constructor. After the staff name it prints a row labelled
 * with the entry type, where the amount is in parentheses only for expenses, and then the reason
 * and notes.
 */
using BRARATIA.App.Services;
using BRARATIA.App.Services.Reports;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Documents;

public class IncomeExpenseDocument : IDocument
{
    private readonly IncomeExpenseReport _report;
    private readonly byte[] _companyLogo;
    private readonly string _receiptDateFormat;
    private readonly string _receiptTimeFormat;

    public IncomeExpenseDocument(
        IncomeExpenseReport report,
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
            // The page width is the roll width and the height grows with the content, so long
            // notes make the single page longer instead of starting a new page.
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
                // The date and time format keys are mapped separately, applied to the same
                // RecordedAt value and joined by one space.
                var dateFormat = ReceiptFormatMapper.GetDateFormat(_receiptDateFormat);
                var timeFormat = ReceiptFormatMapper.GetTimeFormat(_receiptTimeFormat);

                column.Item().Text(
                    receiptTimestamp.ToString(dateFormat) + " " + receiptTimestamp.ToString(timeFormat))
                    .FontSize(9).Bold();

                column.Item().Height(10);
                column.Item().PaddingTop(10);

                column.Item().Column(store =>
                {
                    store.Spacing(4);
                    store.Item().Text(_report.StoreName).FontSize(9).Bold();
                    store.Item().Text(_report.StoreId).FontSize(9).Bold();
                    store.Item().Text(_report.City).FontSize(9);
                    store.Item().Text(_report.Zip).FontSize(9);
                });

                column.Item().Height(20);
                column.Item().Text(_report.StaffName).FontSize(9).Bold();
                column.Item().Height(5);

                // The match ignores case, so "Expense" and "EXPENSE" both count. An expense amount
                // goes in parentheses, while every other type prints without them. For example,
                // Type "expense", PaymentMethod "card" and Amount 12 give "CARD: (", then the
                // formatted 12, then ")".
                var isExpense = _report.Type.Equals("Expense", StringComparison.OrdinalIgnoreCase);
                var amountText = isExpense
                    ? _report.PaymentMethod.ToUpper() + ": (" + MoneyText.Amount(_report.Amount) + ")"
                    : _report.PaymentMethod.ToUpper() + ": " + MoneyText.Amount(_report.Amount);

                column.Item().Row(row =>
                {
                    // The label shows Type as stored, or an empty string when Type is null.
                    row.RelativeItem().Text(_report.Type ?? "")
                        .FontSize(10).Bold();
                    row.ConstantItem(100).AlignRight().Text(amountText)
                        .FontSize(9).Bold();
                });

                column.Item().Height(8);

                // Each labelled line is built from two spans, so the label is bold and the value
                // is regular on the same line.
                column.Item().Text(text =>
                {
                    text.Span("Reason Code: ").FontSize(9).Bold();
                    text.Span(_report.ReasonName).FontSize(9);
                });

                column.Item().Height(4);

                column.Item().Text(text =>
                {
                    text.Span("Notes: ").FontSize(9).Bold();
                    text.Span(_report.Notes).FontSize(9);
                });
            });
        });
    }
}
