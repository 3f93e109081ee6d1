using BRARATIA.App.Documents;

namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Device-level settings row: day-end reconciliation rules, rounding precisions,
/// subscription state and the receipt printer profile.
/// </summary>
public class ReconciliationConfig : ISyncEntity
{
    /// <summary>
    /// Row identity every read and write targets.
    /// </summary>
    public int No { get; set; }

    /// <summary>
    /// Licence token stored for the register; empty by default until one is written.
    /// </summary>
    public string LicenceToken { get; set; } = string.Empty;

    /// <summary>
    /// Time zone name kept as text; empty by default.
    /// </summary>
    public string TimeZone { get; set; } = string.Empty;

    /// <summary>
    /// When off, the register makes ordinary sales without day-end reconciliation.
    /// </summary>
    public bool EnableDayEndReconciliation { get; set; }

    /// <summary>
    /// Whether the shift end procedure blocks on a discrepancy or only records it.
    /// </summary>
    public bool BlockCloseOnDiscrepancy { get; set; }

    /// <summary>
    /// Whether a discrepancy must carry a reason code.
    /// </summary>
    public bool DiscrepancyReasonCodeMandatory { get; set; }

    /// <summary>
    /// The largest absolute difference a shift end accepts without reacting.
    /// </summary>
    public decimal OverShortTolerance { get; set; }

    /// <summary>
    /// The precision amounts are rounded to.
    /// </summary>
    public decimal AmountRoundingPrecision { get; set; }

    /// <summary>
    /// The precision unit amounts are rounded to.
    /// </summary>
    public decimal UnitAmountRoundingPrecision { get; set; }

    /// <summary>
    /// Whether the subscription check has left this register usable.
    /// </summary>
    public bool SubscriptionValid { get; set; }

    /// <summary>
    /// Why the register is unusable; empty while <see cref="SubscriptionValid"/> holds.
    /// </summary>
    public string SubscriptionInvalidReason { get; set; } = string.Empty;

    /// <summary>
    /// The server's holder identifier; null until a reply arrives.
    /// </summary>
    public Guid? SubscriptionGuid { get; set; }

    // ----- Receipt printer profile -----

    /// <summary>
    /// The roll width the receipt is printed on, in millimetres.
    /// </summary>
    public decimal ReceiptPaperWidthMm { get; set; }

    /// <summary>
    /// The side margin, in millimetres.
    /// </summary>
    public decimal ReceiptSideMarginMm { get; set; }

    /// <summary>
    /// The quiet zone, in millimetres, kept clear either side of a barcode.
    /// </summary>
    public decimal BarcodeQuietZoneMm { get; set; }

    /// <summary>
    /// The resolution the printer prints at, in dots per inch.
    /// </summary>
    public int ReceiptPrinterDpi { get; set; }

    /// <summary>
    /// The height of one bar, in dots.
    /// </summary>
    public int MinBarcodeBarDots { get; set; }

    /// <summary>
    /// The profile assembled from the columns above; computed rather than stored.
    /// </summary>
    public ReceiptPaper ReceiptPaper
        => new(
            (float)ReceiptPaperWidthMm,
            (float)ReceiptSideMarginMm,
            (float)BarcodeQuietZoneMm,
            ReceiptPrinterDpi,
            MinBarcodeBarDots);

    /// <summary>
    /// Server row identifier and last modified time used by sync; null until the row has come from
    /// or gone to the server.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
