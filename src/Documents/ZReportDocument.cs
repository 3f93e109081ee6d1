/*
 * Renders a shift's Z report as a QuestPDF document laid out for a thermal receipt printer. The
 * constructor only stores the report, the receipt date and time format settings and an optional
 * logo. Compose does all layout in one pass, stacking a logo, a title, a shift header box and four
 * bordered sections for transactions, sales totals, cash drawer and payment methods. Most rows are
 * drawn by private helpers as a semibold label on the left and a value in a fixed 60-point
 * right-aligned column, so sections line up. TotalAmountRows and TenderAmountRows keep the
 * label-to-amount lists apart from the layout code that prints them.
 */
using BRARATIA.App.Services;
using BRARATIA.App.Services.Reports;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Documents;

public class ZReportDocument : IDocument
{
    private readonly ZReport report;
    /// <summary>
    /// Null and an empty array both make Compose fall back to the Assets/img.jpg file under
    /// AppContext.BaseDirectory.
    /// </summary>
    private readonly byte[]? _companyLogo;
    /// <summary>
    /// These two settings are not used as format strings directly; Compose passes each through
    /// ReceiptFormatMapper and uses the returned pattern for both the open and the close timestamp.
    /// </summary>
    private readonly string _receiptDateFormat;
    private readonly string _receiptTimeFormat;

    public ZReportDocument(ZReport report, string receiptDateFormat, string receiptTimeFormat, byte[]? companyLogo = null)
    {
        this.report = report;
        _companyLogo = companyLogo;
        _receiptDateFormat = receiptDateFormat;
        _receiptTimeFormat = receiptTimeFormat;
    }

    /// <summary>
    /// The amount lines shown under SALES TOTALS.
    /// </summary>
    internal static IReadOnlyList<(string Label, decimal Amount)> TotalAmountRows(ZReport report) => new[]
    {
        ("Gross Sales", report.TotalSales),
        ("Returns", report.TotalReturns),
        ("Tax", report.TotalTax),
        ("Discounts", report.Discounts),
        ("Rounded", report.Rounded),
        ("Tendered", report.Tendered),
        ("Surcharge", report.SurchargeAmount),
        ("Change", report.Change),
    };

    /// <summary>
    /// The amount lines shown under each payment method (Collected, Counted, Added, Removed).
    /// </summary>
    internal static IReadOnlyList<(string Label, decimal Amount)> TenderAmountRows(ZTenderLine payment) => new[]
    {
        ("Collected", payment.Collected),
        ("Counted", payment.Counted),
        ("Added", payment.Added),
        ("Removed", payment.Removed),
    };

    /// <summary>
    /// The sign picks the label and only the magnitude is printed, unlike MoneyRow's parentheses:
    /// -12.50 shows Short beside the formatted 12.50, 3 shows Over beside the formatted 3, and
    /// exactly zero shows Short/Over beside a formatted zero.
    /// </summary>
    private static void ShortOverRow(IContainer container, decimal shortOverAmount)
    {
        var label = shortOverAmount < 0m ? "Short" : shortOverAmount > 0m ? "Over" : "Short/Over";
        var displayValue = Math.Abs(shortOverAmount);
        container.Row(row =>
        {
            row.RelativeItem(1).Text(label).SemiBold();
            row.ConstantItem(60).AlignRight().Text(MoneyText.Amount(displayValue));
        });
    }

    public DocumentMetadata GetMetadata() => DocumentMetadata.Default;

    public void Compose(IDocumentContainer container)
    {
        // ContinuousSize fixes the width but lets the page grow to fit its content, so the whole
        // report comes out as one strip rather than being split across pages.
        container.Page(page =>
        {
            // Receipt width and side margins come from ThermalPage.
            page.ContinuousSize(ThermalPage.WidthMm, Unit.Millimetre);
            page.MarginVertical(10);
            page.MarginHorizontal(ThermalPage.SideMarginMm, Unit.Millimetre);

            // Body text defaults to 8 point; the title, section headers and payment method names
            // override it with larger sizes.
            page.DefaultTextStyle(x => x.FontSize(8));
            page.Content().Column(column =>
            {
                column.Spacing(8);

                // The logo slot is reserved at 50 points high whichever image is used, and
                // FitHeight scales the image to that height, so the layout below does not shift
                // between the custom and fallback logos.
                var zReportLogo = column.Item().AlignCenter().Height(50);
                if (_companyLogo != null && _companyLogo.Length > 0)
                    zReportLogo.Image(_companyLogo).FitHeight();
                else
                    zReportLogo.Image(Path.Combine(AppContext.BaseDirectory, "Assets", "img.jpg")).FitHeight();

                column.Item().AlignCenter().Text("Z REPORT").FontSize(12).Bold();

                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    box.Spacing(3);
                    TwoColumnRow(box.Item(), "Store", report.StoreId, "Register", report.RegisterId);
                    TwoColumnRow(box.Item(), "Operator", report.StaffId.ToString(), "Shift", report.ShiftId);
                    var dateFormat = BRARATIA.App.Services.ReceiptFormatMapper.GetDateFormat(_receiptDateFormat);
                    var timeFormat = BRARATIA.App.Services.ReceiptFormatMapper.GetTimeFormat(_receiptTimeFormat);
                    TwoColumnRow(box.Item(), "Start date", report.OpenTime.ToString(dateFormat), "End date", report.CloseTime.ToString(dateFormat));
                    TwoColumnRow(box.Item(), "Start time", report.OpenTime.ToString(timeFormat), "End time", report.CloseTime.ToString(timeFormat));
                });

                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    SectionHeader(box.Item(), "TRANSACTIONS");
                    box.Item().PaddingTop(4).Column(body =>
                    {
                        body.Spacing(3);
                        LabelValue(body.Item(), "Total Transactions", report.TotalTransactions.ToString());
                        LabelValue(body.Item(), "Sales", report.SalesCount.ToString());
                        LabelValue(body.Item(), "Returns", report.ReturnCount.ToString());
                    });
                });

                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    SectionHeader(box.Item(), "SALES TOTALS");
                    box.Item().PaddingTop(4).Column(body =>
                    {
                        body.Spacing(3);
                        // Rows print in the order TotalAmountRows lists them, and negative amounts
                        // appear in parentheses through MoneyRow.
                        foreach (var (label, amount) in TotalAmountRows(report))
                            MoneyRow(body.Item(), label, amount);
                    });
                });

                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    SectionHeader(box.Item(), "CASH DRAWER");
                    box.Item().PaddingTop(4).Column(body =>
                    {
                        body.Spacing(3);
                        MoneyRow(body.Item(), "Starting Amount", report.StartingAmount);
                        MoneyRow(body.Item(), "Added", report.Added);
                        MoneyRow(body.Item(), "Removed", report.Removed);
                        MoneyRow(body.Item(), "Expected Cash", report.ExpectedCash);
                        MoneyRow(body.Item(), "Closing Amount", report.ClosingAmount);
                        ShortOverRow(body.Item(), report.ShortOverAmount);
                    });
                });

                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    SectionHeader(box.Item(), "PAYMENT METHODS");
                    box.Item().PaddingTop(4).Column(body =>
                    {
                        body.Spacing(6);
                        // Loops over the configured codes rather than PaymentMethods, so each
                        // configured method is printed even with no activity, using a zero-filled
                        // line built only for drawing. A tender line whose method is not in the
                        // configured list is not printed. Matching ignores case and takes the
                        // first match if several lines share a method.
                        foreach (var method in report.ConfiguredPaymentMethodCodes)
                        {
                            var payment = report.PaymentMethods.FirstOrDefault(x => x.PaymentMethod.Equals(method, StringComparison.OrdinalIgnoreCase))
                                          ?? new ZTenderLine
                                          {
                                              PaymentMethod = method,
                                              Collected = 0m,
                                              Counted = 0m,
                                              Added = 0m,
                                              Removed = 0m,
                                              ShortOver = 0m,
                                              Transactions = 0
                                          };
                            body.Item().Column(methodBox =>
                            {
                                methodBox.Spacing(3);
                                // For a matched line this prints the stored method name, which may
                                // differ in case from the configured code.
                                methodBox.Item().Text(payment.PaymentMethod).FontSize(9).Bold();
                                foreach (var (label, amount) in TenderAmountRows(payment))
                                    MoneyRow(methodBox.Item(), label, amount);
                                LabelValue(methodBox.Item(), "Transactions", payment.Transactions.ToString());
                            });
                        }
                    });
                });
            });
        });
    }

    private static void SectionHeader(IContainer container, string title)
    {
        container.Text(title).FontSize(9).Bold().FontColor(Colors.Black);
    }

    /// <summary>
    /// Uses the same layout as MoneyRow but takes text the caller has already formatted, such as
    /// counts.
    /// </summary>
    private static void LabelValue(IContainer container, string label, string value)
    {
        container.Row(row =>
        {
            row.RelativeItem(1).Text(label).SemiBold();
            row.ConstantItem(60).AlignRight().Text(value);
        });
    }

    /// <summary>
    /// Splits the row into two equal halves, each holding a fixed-width label followed by its
    /// value.
    /// </summary>
    private static void TwoColumnRow(IContainer container, string label1, string value1, string? label2 = null, string? value2 = null)
    {
        container.Row(row =>
        {
            row.RelativeItem(1).Row(inner =>
            {
                inner.ConstantItem(50).Text(label1).SemiBold();
                inner.RelativeItem(1).Text(value1);
            });
            if (label2 != null)
            {
                row.RelativeItem(1).Row(inner =>
                {
                    inner.ConstantItem(45).Text(label2).SemiBold();
                    inner.RelativeItem(1).Text(value2);
                });
            }
            else
            {
                // The empty item still takes half the width, so a single pair stays in the left
                // half instead of spreading across the row.
                row.RelativeItem(1);
            }
        });
    }

    /// <summary>
    /// Negative amounts print in parentheses around the formatted magnitude, so -4.20 becomes
    /// MoneyText.Amount(4.20) wrapped in brackets; zero and positive amounts print as
    /// MoneyText.Amount formats them.
    /// </summary>
    private static void MoneyRow(IContainer container, string label, decimal amount)
    {
        var display = amount < 0m ? $"({MoneyText.Amount(Math.Abs(amount))})" : MoneyText.Amount(amount);
        container.Row(row =>
        {
            row.RelativeItem(1).Text(label).SemiBold();
            row.ConstantItem(60).AlignRight().Text(display);
        });
    }
}
