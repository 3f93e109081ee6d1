/*
 * Builds a QuestPDF receipt for one retail transaction, either a sale or a return, on a
 * thermal-paper page. The constructors turn the settings into readonly fields, replacing blanks
 * with defaults. Compose then lays out one continuous column from top to bottom: logo, title and
 * number, posting time, the store block, the item table, totals from ReceiptTotalsCalculator, the
 * payment rows from PaymentRows, a barcode and the footer. Most amounts pass through Math.Abs, so
 * a return's negative values print as positive and only the labels show it is a refund.
 */
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace BRARATIA.App.Documents;

public class ReceiptDocument : IDocument
{
    private readonly RetailTransaction transaction;
    private readonly string storeName;
    private readonly string storeAddress;
    /// <summary>
    /// Set once in the constructor from DocumentType. It swaps titles and total labels, and it
    /// stops negative applied amounts from being labelled CHANGE.
    /// </summary>
    private readonly bool isReturn;
    private readonly string footerNote;
    private readonly string currencyCode;
    private readonly string receiptDateFormat;
    private readonly string receiptTimeFormat;
    /// <summary>
    /// Empty when no default customer is given, which keeps IsStoreDefaultCustomer false so any
    /// named customer prints.
    /// </summary>
    private readonly string defaultCustomerNo;
    private readonly byte[]? companyLogo;
    /// <summary>
    /// Already passed through ThermalPage.Resolve. Both the barcode fit check and the barcode
    /// rendering use it.
    /// </summary>
    private readonly int rasterDpi;

    /// <summary>
    /// The number printed on this receipt.
    /// </summary>
    internal string ReceiptNumber => transaction.ReceiptNo;
    /// <summary>
    /// True only when a non-blank default number is set and equals the transaction's customer,
    /// ignoring case. For example, a default of "CASH" hides the name for customer "cash".
    /// </summary>
    private bool IsStoreDefaultCustomer =>
        !string.IsNullOrWhiteSpace(defaultCustomerNo)
        && string.Equals(transaction.CustomerNo, defaultCustomerNo, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Init-only and empty by default. Each payment line passes it to PaymentMethodNames.LineLabel
    /// to get its name.
    /// </summary>
    public IReadOnlyDictionary<string, string> PaymentMethodLabels { get; init; } = new Dictionary<string, string>();

    /// <summary>
    /// Utc values are converted to local time and Local values are kept. Unspecified values are
    /// treated as UTC, so 14:00 Unspecified prints as 16:00 on a machine at UTC+2.
    /// </summary>
    private static DateTime ToLocalDisplay(DateTime dt) => dt.Kind switch
    {
        DateTimeKind.Utc => dt.ToLocalTime(),
        DateTimeKind.Local => dt,
        _ => DateTime.SpecifyKind(dt, DateTimeKind.Utc).ToLocalTime()
    };

    /// <summary>
    /// Uses the formats "dd/MM/yyyy" and "h:mm tt", with no default customer, no logo and a DPI of
    /// 0.
    /// </summary>
    public ReceiptDocument(RetailTransaction transaction, string storeName, string storeAddress, string footerNote, string currencyCode)
        : this(transaction, storeName, storeAddress, footerNote, currencyCode, "dd/MM/yyyy", "h:mm tt")
    {
    }

    /// <summary>
    /// Uses the same two formats as above but passes a default customer and a logo on.
    /// </summary>
    public ReceiptDocument(RetailTransaction transaction, string storeName, string storeAddress, string footerNote, string currencyCode, string defaultCustomerNo, byte[]? companyLogo)
        : this(transaction, storeName, storeAddress, footerNote, currencyCode, "dd/MM/yyyy", "h:mm tt", defaultCustomerNo, companyLogo)
    {
    }

    /// <summary>
    /// The shorter constructors pass a DPI of 0. Whatever ThermalPage.Resolve returns for it is the
    /// value the barcode checks use.
    /// </summary>
    public ReceiptDocument(RetailTransaction transaction, string storeName, string storeAddress, string footerNote, string currencyCode, string receiptDateFormat, string receiptTimeFormat, string? defaultCustomerNo = null, byte[]? companyLogo = null, int rasterDpi = 0)
    {
        this.rasterDpi = ThermalPage.Resolve(rasterDpi);
        this.companyLogo = companyLogo;
        this.transaction = transaction;
        this.storeName = storeName;
        this.storeAddress = storeAddress;
        // A blank footer prints "Thank You".
        this.footerNote = string.IsNullOrWhiteSpace(footerNote) ? "Thank You" : footerNote;
        // Trimmed and upper-cased, so " usd " becomes "USD". A blank code stays empty, which also
        // suppresses the exchange-rate line in PaymentRows.
        this.currencyCode = string.IsNullOrWhiteSpace(currencyCode) ? string.Empty : currencyCode.Trim().ToUpper();
        // These are keys read through ReceiptFormatMapper at compose time, not passed straight to
        // ToString.
        this.receiptDateFormat = string.IsNullOrWhiteSpace(receiptDateFormat) ? "dd/MM/yyyy" : receiptDateFormat;
        this.receiptTimeFormat = string.IsNullOrWhiteSpace(receiptTimeFormat) ? "h:mm tt" : receiptTimeFormat;
        this.defaultCustomerNo = defaultCustomerNo ?? string.Empty;
        isReturn = transaction.DocumentType == DocumentType.Return;
    }

    public DocumentMetadata GetMetadata() => DocumentMetadata.Default;

    public void Compose(IDocumentContainer container)
    {
        container.Page(page =>
        {
            // The width is fixed and the height grows with the content, so a long receipt stays
            // one strip instead of breaking into pages.
            page.ContinuousSize(ThermalPage.WidthMm, Unit.Millimetre);
            page.MarginVertical(10);
            page.MarginHorizontal(ThermalPage.SideMarginMm, Unit.Millimetre);
            page.DefaultTextStyle(x => x.FontSize(8).FontColor(Colors.Black).FontFamily("Courier"));

            page.Content().Column(column =>
            {
                column.Spacing(5);
                // A non-empty byte array wins. Otherwise the image is loaded from Assets/img.jpg
                // under the application's base directory.
                if (companyLogo is { Length: > 0 })
                {
                    column.Item().AlignCenter().Height(45).Image(companyLogo).FitHeight();
                }
                else
                {
                    var logoPath = Path.Combine(AppContext.BaseDirectory, "Assets", "img.jpg");
                    column.Item().AlignCenter().Height(45).Image(logoPath).FitHeight();
                }
                // Fixed-height empty items like this one act as vertical spacers between blocks.
                column.Item().Height(8);
                column.Item().Text(isReturn ? "Return Receipt" : "Receipt").Bold().FontSize(12);
                column.Item().PaddingTop(2).Text(ReceiptNumber).Bold().FontSize(11);
                var postingDateTime = ToLocalDisplay(transaction.PostingDateTime);
                var dateFormat = ReceiptFormatMapper.GetDateFormat(receiptDateFormat);
                var timeFormat = ReceiptFormatMapper.GetTimeFormat(receiptTimeFormat);
                column.Item().PaddingTop(2).Text($"{postingDateTime.ToString(dateFormat)} {postingDateTime.ToString(timeFormat)}").Bold().FontSize(10);
                column.Item().Height(10);

                // The empty RelativeItem takes the leftover width and pushes the 160-point block
                // to the right edge.
                column.Item().Row(a =>
                {
                    a.RelativeItem();
                    a.ConstantItem(160).Column(right =>
                    {
                        right.Item().AlignRight().Text(storeName).Bold().FontSize(11);
                        right.Item().AlignRight().Text($"Staff: {transaction.StaffId}").FontSize(10);
                        // The customer line appears only for a non-blank name that is not the
                        // store's default customer.
                        if (!string.IsNullOrWhiteSpace(transaction.CustomerName) && !IsStoreDefaultCustomer)
                        {
                            right.Item().AlignRight().Text($"Customer: {transaction.CustomerName}").FontSize(10);
                        }
                    });
                });

                column.Item().PaddingTop(8);
                Separator(column);
                // The header widths 18, 20, 40 and 41 must match the ConstantItem widths in the
                // item rows below, or the columns misalign.
                column.Item().Row(j =>
                {
                    j.RelativeItem().Text("Item").Bold();
                    j.ConstantItem(18).AlignCenter().Text("QTY").Bold();
                    j.ConstantItem(20).AlignCenter().Text("UOM").Bold();
                    j.ConstantItem(40).AlignRight().Text("Rate").Bold();
                    j.ConstantItem(41).AlignRight().Text("Amount").Bold();
                });
                column.Item().PaddingTop(3);
                Separator(column);

                // Voided lines are skipped and the rest print in LineNo order. The Count total
                // below uses the same filter.
                foreach (var line in transaction.Lines.Where(l => !l.Voided).OrderBy(l => l.LineNo))
                {
                    column.Item().Row(m =>
                    {
                        m.RelativeItem().AlignTop().Text(text =>
                        {
                            text.Span(line.Description);
                            if (!string.IsNullOrWhiteSpace(line.VariantCode))
                            {
                                text.Span($" {line.VariantCode}");
                            }
                        });
                        // Print counts in their whole form — a trailing ".0000" on a box or bottle
                        // count tells the customer nothing, and it reads as if it could be a weight.
                        m.ConstantItem(18).AlignCenter().AlignTop().Text(MoneyText.Whole(Math.Abs(line.Quantity)));
                        m.ConstantItem(20).AlignCenter().AlignTop().Text(line.UnitOfMeasure);
                        // Price and amount print as absolute values, so the lines of a return show
                        // as positive.
                        m.ConstantItem(40).AlignRight().AlignTop().Text(Money(Math.Abs(line.UnitPriceExclTax)));
                        m.ConstantItem(41).AlignRight().AlignTop().Text(Money(Math.Abs(line.LineAmountExclTax)));
                    });
                    column.Item().PaddingBottom(3);
                }

                Separator(column);
                // The count is summed here and not taken from the totals. It adds the absolute
                // quantities of non-voided lines, so 2 boxes plus 0.5 kg gives 2.5.
                var totals = ReceiptTotalsCalculator.Compute(transaction);
                var count = transaction.Lines.Where(l => !l.Voided).Sum(l => Math.Abs(l.Quantity));
                CountRow(column, "Count", count);
                MoneyRow(column, "Subtotal", Math.Abs(totals.Subtotal));
                // Discount always prints, even at zero, while the before-tax discount row below
                // appears only when it is non-zero.
                MoneyRow(column, isReturn ? "Refund Discount" : "Discount", Math.Abs(totals.Discount));
                if (totals.DiscountBeforeTax != 0)
                {
                    MoneyRow(column, "Incl. tender discount before tax", Math.Abs(totals.DiscountBeforeTax));
                }
                MoneyRow(column, "Tax", Math.Abs(totals.Tax));
                MoneyRow(column, "Charges", Math.Abs(totals.Charges));
                Separator(column);
                column.Item().Row(n =>
                {
                    n.RelativeItem().Text(isReturn ? "Refund Amount" : "Total").Bold();
                    n.ConstantItem(80).AlignRight().Text(Money(Math.Abs(totals.Total))).Bold();
                });
                // Unlike the other totals, Rounding keeps its sign and prints only when it is
                // non-zero.
                if (totals.Rounding != 0)
                {
                    MoneyRow(column, "Rounding", totals.Rounding);
                }
                Separator(column);
                foreach (var pay in PaymentRows())
                {
                    // Foreign-currency payments get 2 points of padding above and below, which
                    // sets off their extra rate line.
                    column.Item().PaddingVertical(pay.Foreign ? 2 : 0).Column(payCol =>
                    {
                        payCol.Item().Row(r =>
                        {
                            r.RelativeItem().Text(pay.Label).SemiBold();
                            r.ConstantItem(120).AlignRight().Text(pay.Amount);
                        });
                        if (pay.Rate is not null)
                        {
                            payCol.Item().Row(r => r.RelativeItem().Text(pay.Rate));
                        }
                        if (pay.Change is not null)
                        {
                            payCol.Item().Row(r =>
                            {
                                r.RelativeItem().Text("CHANGE").SemiBold();
                                r.ConstantItem(120).AlignRight().Text(pay.Change);
                            });
                        }
                    });
                }
                Separator(column);
                // The barcode encodes transaction.No, not the ReceiptNo printed at the top.
                var barcodeValue = transaction.No;
                // When the value fits at rasterDpi, the image is drawn at its computed width, 15
                // mm tall, with quiet-zone padding on both sides.
                if (ReceiptBarcode.Fits(barcodeValue, rasterDpi))
                {
                    column.Item().AlignCenter().PaddingHorizontal(ReceiptBarcode.QuietZoneMm, Unit.Millimetre).Width(ReceiptBarcode.WidthMm(barcodeValue, rasterDpi), Unit.Millimetre).Height(15, Unit.Millimetre).Image(ReceiptBarcode.Render(barcodeValue, rasterDpi));
                    column.Item().AlignCenter().Text(transaction.No).FontSize(7);
                }
                else
                {
                    // A value this long does not fit the paper, and printing it as an
                    // unscannable smudge would only look like a defective receipt.
                    column.Item().AlignCenter().Text("The barcode could not be printed because this number is too long for the receipt paper.").FontSize(7);
                    column.Item().AlignCenter().Text(transaction.No).SemiBold();
                }
                column.Item().AlignCenter().MinHeight(20).Text(footerNote).Bold();
            });
        });
    }

    /// <summary>
    /// Draws a 1-point horizontal rule across the column.
    /// </summary>
    private static void Separator(ColumnDescriptor column) => column.Item().LineHorizontal(1);

    /// <summary>
    /// The decimal overload formats through Money, so the receipt's currency code is added.
    /// </summary>
    private void MoneyRow(ColumnDescriptor column, string label, decimal amount)
        => column.Item().Row(row =>
        {
            row.RelativeItem().Text(label);
            row.ConstantItem(80).AlignRight().Text(Money(amount));
        });

    /// <summary>
    /// The int overload prints the bare integer with no currency code.
    /// </summary>
    private static void MoneyRow(ColumnDescriptor column, string label, int value)
        => column.Item().Row(row =>
        {
            row.RelativeItem().Text(label);
            row.ConstantItem(80).AlignRight().Text(value.ToString());
        });

    /// <summary>
    /// A whole value such as 3.0000 prints as "3". A fractional one such as 2.5 goes through
    /// MoneyText.Amount to keep its decimals.
    /// </summary>
    private static void CountRow(ColumnDescriptor column, string label, decimal value)
        => column.Item().Row(row =>
        {
            row.RelativeItem().Text(label);
            // A count is a number of items, so whole values print with no decimals.
            // A weighed item counts in fractions and keeps its precision.
            row.ConstantItem(80).AlignRight().Text(value % 1 == 0
                ? ((int)value).ToString(MoneyText.Culture)
                : MoneyText.Amount(value));
        });

    /// <summary>
    /// A non-empty override currency replaces the receipt's own code.
    /// </summary>
    private string Money(decimal amount, string? overrideCurrency = null)
        => MoneyText.WithCode(string.IsNullOrEmpty(overrideCurrency) ? currencyCode : overrideCurrency, amount);

    /// <summary>
    /// Label, Amount, Rate and Change hold finished text. A null Rate or Change adds no extra line,
    /// and Foreign only adds padding.
    /// </summary>
    internal sealed record ReceiptPaymentRow(string Label, string Amount, string? Rate, string? Change, bool Foreign);

    /// <summary>
    /// Builds one row per payment in LineNo order. Foreign-currency payments and local payments are
    /// labelled and formatted differently.
    /// </summary>
    internal IReadOnlyList<ReceiptPaymentRow> PaymentRows()
    {
        var rows = new List<ReceiptPaymentRow>();
        foreach (var payment in transaction.Payments.OrderBy(p => p.LineNo))
        {
            if (!string.IsNullOrEmpty(payment.PaymentCurrency))
            {
                var foreignCode = payment.PaymentCurrency;
                // Uses ExchangeRateAmount when positive, otherwise the reciprocal of a positive
                // ExchangeRate, otherwise 0, which omits the rate line. An ExchangeRate of 0.25
                // gives 4, printed as "1 {receipt code} = 4 {foreign code}".
                var rate = payment.ExchangeRateAmount > 0
                    ? payment.ExchangeRateAmount
                    : payment.ExchangeRate > 0 ? 1m / payment.ExchangeRate : 0m;
                // The foreign amount uses an invariant pattern, so 1234.5 prints as "1,234.50" and
                // 1.23456 as "1.2346". Change is printed in the receipt currency.
                rows.Add(new ReceiptPaymentRow(
                    PaymentMethodNames.LineLabel(PaymentMethodLabels, payment.PaymentMethodCode, foreignCode, currencyCode, null),
                    $"{foreignCode} {Math.Abs(payment.AmountTendered).ToString("#,##0.00##", System.Globalization.CultureInfo.InvariantCulture)}",
                    rate > 0 && !string.IsNullOrEmpty(currencyCode) ? $"1 {currencyCode} = {FormatRate(rate)} {foreignCode}" : null,
                    Math.Abs(payment.ChangeGiven) > 0 ? Money(Math.Abs(payment.ChangeGiven)) : null,
                    true));
                // Skips the local branch, so a foreign payment is never relabelled CHANGE.
                continue;
            }
            // On a sale, a negative applied amount marks a change line. On a return the negative
            // amount is the refund itself and keeps its method label.
            var isChange = !isReturn && payment.AmountApplied < 0;
            // The amount shown is tendered plus surcharge, as an absolute value: 50 tendered with
            // a 1.50 surcharge prints 51.50.
            rows.Add(new ReceiptPaymentRow(
                isChange ? "CHANGE" : PaymentMethodNames.LineLabel(PaymentMethodLabels, payment.PaymentMethodCode, null, currencyCode, payment.CardTypeCode),
                Money(Math.Abs(payment.AmountTendered + payment.SurchargeAmount)),
                null,
                payment.ChangeGiven != 0 ? Money(Math.Abs(payment.ChangeGiven)) : null,
                false));
        }
        return rows;
    }

    /// <summary>
    /// Prints up to ten decimals with trailing zeros dropped, in invariant culture: 0.125 stays
    /// "0.125" and 4 prints "4".
    /// </summary>
    private static string FormatRate(decimal rate)
        => rate.ToString("0.##########", System.Globalization.CultureInfo.InvariantCulture);
}
