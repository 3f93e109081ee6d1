/*
 * Builds a one-page QuestPDF thermal slip from an AddToDrawerReport. It stacks the logo, the date
 * and time, the store block, the staff name, a header row pairing the tender with the amount, and
 * the reason and comment lines. The two stored format settings are turned into format strings only
 * inside Compose.
 */
using BRARATIA.App.Services;
using BRARATIA.App.Services.Reports;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Documents;

/// <summary>QuestPDF thermal slip for Add to Drawer action.</summary>
public class AddToDrawerDocument : IDocument
{
    /// <summary>
    /// Layout for the slip printed when cash is put into the drawer, showing tender, amount and
    /// reason.
    /// </summary>
    private readonly AddToDrawerReport _report;
    /// <summary>
    /// Optional logo bytes; when null or empty, the slip shows the bundled image from the program
    /// folder instead.
    /// </summary>
    private readonly byte[]? _companyLogo;
    private readonly string _receiptDateFormat;
    private readonly string _receiptTimeFormat;

    public AddToDrawerDocument(
        AddToDrawerReport report,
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
            // ContinuousSize fixes only the width, so the page height grows with the content and
            // the slip is always a single page of whatever length it needs.
            page.ContinuousSize(ThermalPage.WidthMm, Unit.Millimetre);
            page.MarginVertical(10);
            page.MarginHorizontal(ThermalPage.SideMarginMm, Unit.Millimetre);
            // Courier at size 8 is the default for every text item, and most items below override
            // the size to 9 or 10.
            page.DefaultTextStyle(x => x.FontSize(8).FontFamily("Courier"));

            page.Content()
                .Column(column =>
                {
                    column.Spacing(3);

                    column.Item().AlignCenter().Height(45).Element(e =>
                    {
                        // The logo box is fixed at 45 high, and FitHeight scales the image to that
                        // height; the fallback path is Assets/img.jpg under
                        // AppContext.BaseDirectory.
                        if (_companyLogo is { Length: > 0 })
                            e.Image(_companyLogo).FitHeight();
                        else
                            e.Image(Path.Combine(AppContext.BaseDirectory, "Assets", "img.jpg")).FitHeight();
                    });

                    // Empty fixed-height items add extra vertical gaps on top of the column's
                    // Spacing(3) between items.
                    column.Item().Height(8);

                    // Date and Time
                    var dateFmt = ReceiptFormatMapper.GetDateFormat(_receiptDateFormat);
                    var timeFmt = ReceiptFormatMapper.GetTimeFormat(_receiptTimeFormat);
                    // The date and the time are formatted separately and joined with one space, so
                    // each setting controls only its own half of the line.
                    column.Item().Text($"{_report.RecordedAt.ToString(dateFmt)} {_report.RecordedAt.ToString(timeFmt)}")
                        .FontSize(9)
                        .Bold();

                    column.Item().Height(10);

                    // Store details section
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

                    // Employee Info
                    column.Item().Text(_report.StaffName).FontSize(9).Bold();

                    column.Item().Height(5);

                    // Add to Drawer Header
                    column.Item().Row(row =>
                    {
                        row.RelativeItem().Text("Add to Drawer").FontSize(10).Bold();
                        // Math.Abs drops the sign, so a recorded -50 prints the same as 50, and
                        // the tender is upper-cased, as in "cash" becoming "CASH: " before the
                        // amount text; the right column is fixed at 100 points wide.
                        row.ConstantItem(100).AlignRight().Text($"{_report.PaymentMethod.ToUpper()}: {MoneyText.Amount(Math.Abs(_report.Amount))}").FontSize(9).Bold();
                    });

                    column.Item().Height(8);

                    // Reason Code
                    column.Item().Text(text =>
                    {
                        // The bold label and the plain value are two spans in one text item, so
                        // they share a line and wrap together.
                        text.Span("Reason Code: ").FontSize(9).Bold();
                        text.Span(_report.ReasonDescription).FontSize(9);
                    });

                    column.Item().Height(4);

                    // Comments
                    column.Item().Text(text =>
                    {
                        text.Span("Comments: ").FontSize(9).Bold();
                        // When Comments is empty, only the bold label prints.
                        text.Span(_report.Comments).FontSize(9);
                    });
                });
        });
    }
}
