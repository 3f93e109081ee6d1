/*
 * Keeps the receipt paper settings in one static slot shared by all callers, and derives page
 * width, margins and raster resolution from it. Configure must store valid settings first, because
 * every derived property reads Paper, which throws with PaperNotReceivedMessage while the slot is
 * empty.
 */
namespace BRARATIA.App.Documents;

public sealed record ReceiptPaper(
    float WidthMm,
    float SideMarginMm,
    float QuietZoneMm,
    int Dpi,
    int MinBarDots)
{
    /// <summary>
    /// Printable width must stay positive: 80 mm less 2×3 mm margins and 2×2 mm quiet zones leaves
    /// 70 mm.
    /// </summary>
    public bool IsComplete => WidthMm > 0
        && SideMarginMm >= 0
        && QuietZoneMm >= 0
        && Dpi > 0
        && MinBarDots > 0
        && (WidthMm - 2 * SideMarginMm - 2 * QuietZoneMm) > 0;
}
public static class ThermalPage
{
    public const string PaperNotReceivedMessage =
        "The receipt paper settings have not been received from Business Central. Sync the till, then print again.";

    private static ReceiptPaper? _paper;

    public static void Configure(ReceiptPaper paper)
    {
        // Incomplete settings are dropped silently, keeping any earlier value.
        if (paper.IsComplete)
            _paper = paper;
    }

    public static bool IsConfigured => _paper is not null;

    public static ReceiptPaper Paper => _paper
        ?? throw new InvalidOperationException(PaperNotReceivedMessage);

    /// <summary>Paper width in mm.</summary>
    public static float WidthMm => Paper.WidthMm;
    public static float SideMarginMm => Paper.SideMarginMm;
    public static float ContentWidthMm => WidthMm - 2 * SideMarginMm;

    public const float BaseFontSize = 8f;
    /// <summary>
    /// Clamp ceiling: with Dpi 203, 600 becomes 300, but with Dpi 400 every input becomes 400.
    /// </summary>
    public const int MaxRasterDpi = 300;

    /// <summary>Default bitmap resolution for this printer's paper.</summary>
    public static int DefaultRasterDpi => Paper.Dpi;

    /// <summary>Lowest allowed resolution for this printer's paper.</summary>
    public static int MinRasterDpi => Paper.Dpi;

    /// <summary>Clamps a resolution to the printer's paper floor..300 DPI range.</summary>
    public static int ClampRasterDpi(int dpi) =>
        Math.Clamp(dpi, MinRasterDpi, Math.Max(MinRasterDpi, MaxRasterDpi));

    public static int Resolve(int dpi) => dpi > 0 ? dpi : DefaultRasterDpi;
}
