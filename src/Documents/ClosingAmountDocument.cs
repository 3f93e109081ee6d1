/*
 * Renders a register's closing amount as a thermal-printer receipt using QuestPDF. It has the same
 * page setup, logo fallback, timestamp and store block as the other receipt documents. The
 * constructor just keeps its inputs. Compose lays out the logo, timestamp, store details and staff
 * name, then one row that pairs the label with the payment method and amount.
 */
using BRARATIA.App.Services;
using BRARATIA.App.Services.Reports;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Documents;

public class ClosingAmountDocument : IDocument
{
    private readonly ClosingAmountReport _report;
    private readonly byte[] _companyLogo;
    private readonly string _receiptDateFormat;
    private readonly string _receiptTimeFormat;

    public ClosingAmountDocument(
        ClosingAmountReport report,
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
            page.ContinuousSize(ThermalPage.WidthMm, Unit.Millimetre);
            page.MarginVertical(10);
            page.MarginHorizontal(ThermalPage.SideMarginMm, Unit.Millimetre);
            page.DefaultTextStyle(x => x.FontSize(8).FontFamily("Courier"));

            page.Content().Column(column =>
            {
                column.Spacing(3);

                // If the logo is null or zero-length, the image file in the Assets folder under
                // the application's base directory is used instead.
                column.Item().AlignCenter().Height(45).Element(c =>
                {
                    if (_companyLogo != null && _companyLogo.Length > 0)
                        c.Image(_companyLogo).FitHeight();
                    else
                        c.Image(Path.Combine(AppContext.BaseDirectory, "Assets", "img.jpg")).FitHeight();
                });

                column.Item().Height(8);

                var receiptTimestamp = _report.RecordedAt;
                var dateFormat = ReceiptFormatMapper.GetDateFormat(_receiptDateFormat);
                var timeFormat = ReceiptFormatMapper.GetTimeFormat(_receiptTimeFormat);

                column.Item().Text(
                    receiptTimestamp.ToString(dateFormat) + " " + receiptTimestamp.ToString(timeFormat))
                    .FontSize(9).Bold();

                // These two items only add vertical space between the timestamp and the store
                // block.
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

                // This gap sets the bold staff name apart from the store block above.
                column.Item().Height(20);
                column.Item().Text(_report.StaffName).FontSize(9).Bold();
                column.Item().Height(5);

                column.Item().Row(row =>
                {
                    row.RelativeItem().Text("Closing amount")
                        .FontSize(10).Bold();
                    // Unlike the cash drop receipt, the amount goes to MoneyText with its sign
                    // kept. PaymentMethod must not be null, because ToUpper is called on it. For
                    // example, "cash" with 40 prints "CASH: (", then the formatted 40, then ")".
                    row.ConstantItem(100).AlignRight().Text(
                        _report.PaymentMethod.ToUpper() + ": (" + MoneyText.Amount(_report.Amount) + ")")
                        .FontSize(9).Bold();
                });
            });
        });
    }
}
