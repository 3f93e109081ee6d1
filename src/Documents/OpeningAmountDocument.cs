/*
 * Lays out a thermal receipt for an opening cash amount with QuestPDF, showing a logo, the
 * recorded time, store and staff details, and the payment method with its amount. The constructor
 * only stores the report, the two format keys and the optional logo. Compose reads them when the
 * document is generated, converting the time to Pakistan Standard Time through GetLocalDateTime.
 */
using BRARATIA.App.Services;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Documents;

public class OpeningAmountDocument : IDocument
{
    private readonly OpeningAmountReport _report;
    private readonly byte[]? _companyLogo;

    private readonly string _receiptDateFormat;
    private readonly string _receiptTimeFormat;    

    public OpeningAmountDocument(
        OpeningAmountReport report,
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

    /// <summary>
    /// Local or Unspecified values are relabelled as UTC without shifting the clock value, so
    /// RecordedAt is treated as UTC. The conversion then adds the zone offset, for example 10:00
    /// becomes 15:00 at UTC+5.
    /// </summary>
    private static DateTime GetLocalDateTime(DateTime dateTime)
    {
        return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(
            dateTime.Kind == DateTimeKind.Utc ? dateTime : DateTime.SpecifyKind(dateTime, DateTimeKind.Utc),
            "Pakistan Standard Time");        
    }

    public void Compose(IDocumentContainer container)
    {
        container.Page(page =>
        {
            // ContinuousSize fixes only the width, so the page grows in height with its content
            // and prints as one continuous strip.
            page.ContinuousSize(ThermalPage.WidthMm, Unit.Millimetre);
            page.MarginVertical(10, Unit.Point);
            page.MarginHorizontal(ThermalPage.SideMarginMm, Unit.Millimetre);
            page.DefaultTextStyle(x => x.FontSize(8).FontFamily("Courier"));

            page.Content().Column(column =>
            {
                column.Spacing(3f, Unit.Point);
                var logo = column.Item().AlignCenter().Height(45, Unit.Point);

                // An empty byte array counts as no logo and falls back to the image in the Assets
                // folder under the application's base directory.
                if (_companyLogo != null && _companyLogo.Length > 0)
                {
                    logo.Image(_companyLogo)
                        .FitHeight();
                }
                else
                {
                    var logoPath = Path.Combine(AppContext.BaseDirectory, "Assets", "img.jpg");

                    logo.Image(logoPath)
                        .FitHeight();
                }
                 
                column.Item().Height(8, Unit.Point); 

                var localTime = GetLocalDateTime(_report.RecordedAt);

                // The stored keys are passed through ReceiptFormatMapper, and its results, not the
                // keys themselves, are used as format strings.
                string receiptDateFormat =
                    ReceiptFormatMapper.GetDateFormat(_receiptDateFormat);

                string receiptTimeFormat =
                    ReceiptFormatMapper.GetTimeFormat(_receiptTimeFormat);

                var receiptNumber =
                    localTime.ToString(receiptDateFormat) +
                    " " +
                    localTime.ToString(receiptTimeFormat);

                column.Item().Text(receiptNumber).FontSize(9).Bold();

                // Both items only add vertical gap, and the column's 3-point spacing adds more
                // around each one.
                column.Item().Height(10, Unit.Point);
                column.Item().PaddingTop(10, Unit.Point);
                column.Item().Column(store =>
                {
                    store.Spacing(4, Unit.Point);
                    store.Item().Text(_report.StoreName).FontSize(9).Bold();
                    store.Item().Text(_report.StoreId).FontSize(9).Bold();
                    store.Item().Text(_report.City).FontSize(9);
                    store.Item().Text(_report.Zip).FontSize(9);
                });

                column.Item().Height(20, Unit.Point);

                column.Item().Text(_report.StaffName).FontSize(9).Bold();

                column.Item().Height(5, Unit.Point);

                column.Item().Row(row =>
                {
                    row.RelativeItem(1).Text("Starting amount").FontSize(10).Bold();
                    // The amount cell is a fixed 100 points wide and the label takes the rest. A
                    // method of "cash" prints as "CASH: " followed by MoneyText's form of the
                    // amount.
                    row.ConstantItem(100).AlignRight().Text(_report.PaymentMethod.ToUpper() + ": " + MoneyText.Amount(_report.Amount)).FontSize(9).Bold();
                });
            });
        });
    }
}
