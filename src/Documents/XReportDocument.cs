/*
 * Renders a shift's X report as a QuestPDF document on a continuous thermal page whose width and
 * side margins come from ThermalPage, so rendering throws until the paper settings are configured.
 * Compose stacks a logo, a title and five bordered boxes: header, total amounts, statistics,
 * tender totals and one block per configured payment method. The static row helpers do all the
 * text layout. MoneyRow and ShortOverRow turn signed amounts into unsigned text with parentheses
 * or a label, and TotalAmountRows and TenderAmountRows fix which figures appear and in what order.
 */
using System.IO;
using BRARATIA.App.Services;
using BRARATIA.App.Services.Reports;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Documents;

public class XReportDocument : IDocument
{
    private readonly XReport report;
    /// <summary>
    /// Optional logo bytes; null or empty falls back to the bundled image.
    /// </summary>
    private readonly byte[]? _companyLogo;
    /// <summary>
    /// Raw settings, mapped through ReceiptFormatMapper when the header is built.
    /// </summary>
    private readonly string _receiptDateFormat;
    private readonly string _receiptTimeFormat;

    public XReportDocument(XReport report, string receiptDateFormat, string receiptTimeFormat, byte[]? companyLogo = null)
    {
        this.report = report;
        _companyLogo = companyLogo;
        _receiptDateFormat = receiptDateFormat;
        _receiptTimeFormat = receiptTimeFormat;
    }

    /// <summary>
    /// List order is print order in the total amounts box; being static over the report, it can be
    /// read without rendering.
    /// </summary>
    internal static IReadOnlyList<(string Label, decimal Amount)> TotalAmountRows(XReport report) =>
    [
        ("Gross Sales", report.TotalSales),
        ("Returns", report.TotalReturns),
        ("Tax", report.TotalTax),
        ("Discounts", report.Discounts),
        ("Rounded", report.Rounded),
        ("Income", report.Income),
        ("Expense", report.Expense)
    ];

    /// <summary>
    /// Per-method money rows in print order; Transactions is printed separately as a count.
    /// </summary>
    internal static IReadOnlyList<(string Label, decimal Amount)> TenderAmountRows(XTenderLine payment) =>
    [
        ("Collected", payment.Collected),
        ("Counted", payment.Counted),
        ("Added", payment.Added),
        ("Removed", payment.Removed)
    ];

    private static void ShortOverRow(IContainer container, decimal shortOverAmount)
    {
        // The sign picks the label and the amount prints unsigned: -5.25 gives Short 5.25, 3 gives
        // Over 3, and zero keeps the combined label.
        var label = shortOverAmount < 0 ? "Short" : shortOverAmount > 0 ? "Over" : "Short/Over";
        var displayValue = Math.Abs(shortOverAmount);
        container.Row(row =>
        {
            row.RelativeItem().Text(label).SemiBold();
            row.ConstantItem(60).AlignRight().Text(MoneyText.Amount(displayValue));
        });
    }

    public DocumentMetadata GetMetadata() => DocumentMetadata.Default;

    public void Compose(IDocumentContainer container)
    {
        container.Page(page =>
        {
            // Width is fixed in millimetres while height grows with content, so the whole report
            // prints as one strip.
            page.ContinuousSize(ThermalPage.WidthMm, Unit.Millimetre);
            // No unit is given, so QuestPDF uses points here, unlike the millimetre side margins.
            page.MarginVertical(10);
            page.MarginHorizontal(ThermalPage.SideMarginMm, Unit.Millimetre);

            page.DefaultTextStyle(x => x.FontSize(ThermalPage.BaseFontSize));

            page.Content().Column(column =>
            {
                column.Spacing(8);

                // Logo — use company logo if available, otherwise fall back to bundled asset
                var logo = column.Item().AlignCenter().Height(50);
                // The pattern requires a non-null, non-empty array; the fallback path is resolved
                // under the application base directory.
                if (_companyLogo is { Length: > 0 })
                    logo.Image(_companyLogo).FitHeight();
                else
                    logo.Image(Path.Combine(AppContext.BaseDirectory, "Assets", "img.jpg")).FitHeight();

                // Title
                column.Item().AlignCenter().Text("X REPORT").Bold().FontSize(12);

                // ================= BOX 1: HEADER =================
                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    box.Spacing(3);
                    HeaderRow(box.Item(), "Store ID", report.StoreId);
                    HeaderRow(box.Item(), "Store Name", report.StoreName);
                    // StaffId is not a string, so it is converted; the other header values are
                    // passed as strings.
                    HeaderRow(box.Item(), "Operator", report.StaffId.ToString());
                    HeaderRow(box.Item(), "Operator Name", report.StaffName);
                    HeaderRow(box.Item(), "Register", report.RegisterId);
                    HeaderRow(box.Item(), "Shift", report.ShiftId);
                    // Both formats are resolved once and reused for the start and print stamps, so
                    // both lines follow the same settings.
                    var receiptDate = ReceiptFormatMapper.GetDateFormat(_receiptDateFormat);
                    var receiptTime = ReceiptFormatMapper.GetTimeFormat(_receiptTimeFormat);
                    HeaderRow(box.Item(), "Start date", report.OpenTime.ToString(receiptDate));
                    HeaderRow(box.Item(), "Print Date", report.GeneratedAt.ToString(receiptDate));
                    HeaderRow(box.Item(), "Start time", report.OpenTime.ToString(receiptTime));
                    HeaderRow(box.Item(), "Print Time", report.GeneratedAt.ToString(receiptTime));
                });

                // ================= BOX 2: TOTAL AMOUNTS =================
                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    SectionHeader(box.Item(), "TOTAL AMOUNTS");

                    box.Item().PaddingTop(4).Column(body =>
                    {
                        body.Spacing(3);

                        // Each tuple becomes one money row, so a negative total prints in
                        // parentheses.
                        foreach (var (label, amount) in TotalAmountRows(report))
                            MoneyRow(body.Item(), label, amount);
                    });
                });

                // ================= BOX 3: STATISTICS =================
                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    SectionHeader(box.Item(), "STATISTICS");

                    box.Item().PaddingTop(8).Column(body =>
                    {
                        body.Spacing(8);
                        LabelValue(body.Item(), "Sales", report.SalesCount.ToString());
                        LabelValue(body.Item(), "Customer Sales", report.CustomerSalesCount.ToString());
                        LabelValue(body.Item(), "Voided Sales", report.VoidedTransactionCount.ToString());
                        LabelValue(body.Item(), "Return", report.ReturnCount.ToString());
                        LabelValue(body.Item(), "Suspended", report.SuspendedCount.ToString());
                    });
                });
                // ================= BOX 4: TENDER TOTALS =================
                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    SectionHeader(box.Item(), "TENDER TOTALS");

                    box.Item().PaddingTop(8).Column(body =>
                    {
                        body.Spacing(6);

                        MoneyRow(body.Item(), "Tendered", report.Tendered);
                        MoneyRow(body.Item(), "Change", report.Change);

                        // An empty padded item acts as a spacer, separating sale tender figures
                        // from drawer movements on top of the column spacing.
                        body.Item().PaddingTop(6);

                        MoneyRow(body.Item(), "Starting amount", report.StartingAmount);
                        MoneyRow(body.Item(), "Add to Drawer", report.Added);
                        MoneyRow(body.Item(), "Remove from Drawer", report.Removed);
                        MoneyRow(body.Item(), "Bank Drop", report.BankDrop);
                        MoneyRow(body.Item(), "Safe Drop", report.SafeDrop);
                        MoneyRow(body.Item(), "Expected Cash", report.ExpectedCash);
                        // A missing closing amount prints as zero rather than being omitted.
                        MoneyRow(body.Item(), "Counted", report.ClosingAmount ?? 0);
                        // A missing short/over value prints as the neutral Short/Over label with
                        // zero.
                        ShortOverRow(body.Item(), report.ShortOverAmount ?? 0);
                    });
                });

                // ================= BOX 5: PAYMENT METHODS =================
                column.Item().Border(1).BorderColor(Colors.Grey.Medium).Padding(8).Column(box =>
                {
                    SectionHeader(box.Item(), "PAYMENT METHODS");

                    box.Item().PaddingTop(4).Column(body =>
                    {
                        body.Spacing(6);

                        // Iterates the configured codes, not the recorded lines: every configured
                        // method prints, even with no activity, in configured order, and recorded
                        // lines whose code matches no configured code are not printed.
                        foreach (var method in report.ConfiguredPaymentMethodCodes)
                        {
                            // Matching ignores case and takes the first hit; with no match an
                            // all-zero line is built so the block still renders.
                            var payment = report.PaymentMethods.FirstOrDefault(x =>
                                x.PaymentMethod.Equals(method, StringComparison.OrdinalIgnoreCase))
                                ?? new XTenderLine
                                {
                                    PaymentMethod = method,
                                    Collected = 0,
                                    Counted = 0,
                                    Added = 0,
                                    Removed = 0,
                                    ShortOver = 0,
                                    Transactions = 0
                                };

                            body.Item().Column(methodBox =>
                            {
                                methodBox.Spacing(3);
                                // Shows the recorded line's spelling when matched, otherwise the
                                // configured code.
                                methodBox.Item().Text(payment.PaymentMethod).Bold().FontSize(9);

                                foreach (var (label, amount) in TenderAmountRows(payment))
                                    MoneyRow(methodBox.Item(), label, amount);

                                // The transaction count goes through LabelValue, so it prints as
                                // plain text, not money.
                                LabelValue(methodBox.Item(), "Transactions", payment.Transactions.ToString());
                            });
                        }
                    });
                });
            });
        });
    }

    // Helpers

    static void SectionHeader(IContainer container, string title)
    {
        // Section titles are slightly larger than the 8-point base text.
        container.Text(title)
            .Bold()
            .FontSize(9)
            .FontColor(Colors.Black);
    }

    /// <summary>
    /// The label fills the remaining width and the value sits in a 60-point right-aligned column,
    /// matching MoneyRow so counts and amounts line up.
    /// </summary>
    static void LabelValue(IContainer container, string label, string value)
    {
        container.Row(row =>
        {
            row.RelativeItem().Text(label).SemiBold();
            row.ConstantItem(60).AlignRight().Text(value);
        });
    }

    static void HeaderRow(IContainer container, string label, string value)
    {
        container.Row(row =>
        {
            // Fixed 70-point label column; the value takes the rest, leaving room for long names
            // and dates.
            row.ConstantItem(70).Text(label).SemiBold();
            row.RelativeItem().Text(value);
        });
    }

    static void MoneyRow(IContainer container, string label, decimal amount)
    {
        // Negatives print as the formatted absolute value in parentheses, so -12.5 becomes "(" +
        // MoneyText.Amount(12.5) + ")".
        var display = amount < 0
            ? "(" + MoneyText.Amount(Math.Abs(amount)) + ")"
            : MoneyText.Amount(amount);

        container.Row(row =>
        {
            row.RelativeItem().Text(label).SemiBold();
            row.ConstantItem(60).AlignRight().Text(display);
        });
    }
}
