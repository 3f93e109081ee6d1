using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZXing;

namespace BRARATIA.App.Documents;

/// <summary>Draws a Code 128 barcode for the thermal receipt.</summary>
internal static class ReceiptBarcode
{
    /// <summary>The printed height.</summary>
    internal const float HeightMm = 15f;

    /// <summary>
    /// Converts between millimetres and dots: dots = mm × dpi / 25.4.
    /// </summary>
    private const float MillimetresPerInch = 25.4f;

    /// <summary>The blank space the paper needs on each side of a barcode.</summary>
    internal static float QuietZoneMm => ThermalPage.Paper.QuietZoneMm;

    /// <summary>The zeroes and ones Code 128 draws this number with.</summary>
    private static bool[] Pattern(string value) =>
        new ZXing.OneD.Code128Writer().encode(value);

    /// <summary>How many bars make up this number.</summary>
    internal static int ModuleCount(string value) => Pattern(value).Length;

    /// <summary>True when the number can carry a barcode on the available paper.</summary>
    internal static bool Fits(string value, int dpi) =>
        Fits(value, dpi, ThermalPage.Paper);

    /// <summary>
    /// Integer division gives whole dots per bar; a number fits only when every bar gets at least
    /// the paper's minimum dots. Empty or null never fits.
    /// </summary>
    internal static bool Fits(string value, int dpi, ReceiptPaper paper) =>
        !string.IsNullOrEmpty(value) &&
        AvailableDots(dpi, paper) / ModuleCount(value) >= paper.MinBarDots;

    /// <summary>
    /// The width of one bar at this printer's resolution.
    /// </summary>
    internal static int PixelsPerModule(string value, int dpi) =>
        PixelsPerModule(ModuleCount(value), dpi, ThermalPage.Paper);

    /// <summary>How wide the printed barcode comes to on the paper.</summary>
    internal static float WidthMm(string value, int dpi)
    {
        int modules = ModuleCount(value);
        // Uses whole dots per bar, so the width can fall short of the available space.
        return modules * PixelsPerModule(modules, dpi, ThermalPage.Paper) * MillimetresPerInch / dpi;
    }

    /// <summary>How wide one bar is, in millimetres.</summary>
    internal static float ModuleWidthMm(string value, int dpi) =>
        PixelsPerModule(value, dpi) * MillimetresPerInch / dpi;

    /// <summary>
    /// The barcode as a PNG image, drawn at this printer's resolution.
    /// </summary>
    /// <exception cref="InvalidOperationException">The number is too long to print.</exception>
    internal static byte[] Render(string value, int dpi)
    {
        // Checked first so the bar width below is never clamped up to the minimum, which would
        // push the image past the printable width.
        if (!Fits(value, dpi))
        {
            throw new InvalidOperationException(ReceiptBarcodeMessages.TooLong(value));
        }

        var pattern = Pattern(value);
        // For example 400 available dots and 100 modules give 4 dots per bar and a 400-dot-wide
        // image.
        int barWidth = PixelsPerModule(pattern.Length, dpi, ThermalPage.Paper);

        int width = pattern.Length * barWidth;
        // At 203 dpi, 15 mm comes to 120 rows.
        int height = (int)Math.Round(HeightMm * dpi / MillimetresPerInch);

        var line = new byte[width];
        for (int module = 0; module < pattern.Length; module++)
        {
            // In Gray8, 0 is black for a bar and 255 is white for a space.
            byte dot = pattern[module] ? (byte)0 : (byte)255;
            for (int offset = 0; offset < barWidth; offset++)
            {
                line[module * barWidth + offset] = dot;
            }
        }

        var pixels = new byte[width * height];
        for (int row = 0; row < height; row++)
        {
            // Every row is the same, so one built line is copied down the whole height.
            Array.Copy(line, 0, pixels, row * width, width);
        }

        // The stride equals the width because Gray8 uses one byte per pixel.
        var bitmap = BitmapSource.Create(width, height, dpi, dpi,
            PixelFormats.Gray8, null, pixels, width);

        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(bitmap));

        using var output = new MemoryStream();
        encoder.Save(output);

        return output.ToArray();
    }

    /// <summary>
    /// The printable width after both side margins and both quiet zones, rounded down to whole
    /// dots.
    /// </summary>
    private static int AvailableDots(int dpi, ReceiptPaper paper) =>
        (int)Math.Floor((paper.WidthMm - 2 * paper.SideMarginMm - 2 * paper.QuietZoneMm) * dpi / MillimetresPerInch);

    /// <summary>
    /// How wide one bar is, in whole dots, never below the paper's minimum.
    /// </summary>
    private static int PixelsPerModule(int modules, int dpi, ReceiptPaper paper) =>
        Math.Max(paper.MinBarDots, AvailableDots(dpi, paper) / modules);
}

/// <summary>The wording a receipt prints in place of a barcode it could not carry.</summary>
public static class ReceiptBarcodeMessages
{
    /// <summary>Printed as a receipt note when the barcode could not be printed.</summary>
    public const string NotPrintedNote =
        "The barcode could not be printed because this number is too long for the receipt paper.";

    public static string TooLong(string value) =>
        "Transaction number " + value + " is too long to print as a scannable barcode on " +
        "the receipt paper set up in Business Central. It was printed as text. Shorten " +
        "the Till Transaction No. Format or the Till Sequence Length on the Store card.";
}
