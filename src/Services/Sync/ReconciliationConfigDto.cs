/*
 * Holds one pulled reconciliation and receipt printing configuration as a sealed record of
 * settable properties with no logic. No value is checked or related to another here, so ranges and
 * combinations rest with the code that reads it.
 */
namespace BRARATIA.App.Services.Sync;

public sealed record ReconciliationConfigDto : PullDtoBase
{
    public int     No                                  { get; set; }
    public bool    EnableDayEndReconciliation          { get; set; }
    public bool    BlockCloseOnDiscrepancy             { get; set; }
    public bool    DiscrepancyReasonCodeMandatory      { get; set; }
    /// <summary>
    /// A decimal with no range check, so zero or a negative value passes through as received.
    /// </summary>
    public decimal OverShortTolerance                  { get; set; }
    public decimal AmountRoundingPrecision             { get; set; }
    public decimal UnitAmountRoundingPrecision         { get; set; }
    public bool    SubscriptionValid                   { get; set; }
    public string  SubscriptionInvalidReason           { get; set; }
    public string  LicenceToken                        { get; set; }
    /// <summary>
    /// Nullable, so a record with no subscription identifier keeps null here.
    /// </summary>
    public Guid?   SubscriptionGuid                    { get; set; }
    public string  TimeZone                            { get; set; }

    // Printing / receipt formatting settings.
    public decimal ReceiptPaperWidthMm                 { get; set; }
    public decimal ReceiptSideMarginMm                 { get; set; }
    public decimal BarcodeQuietZoneMm                  { get; set; }
    /// <summary>
    /// Dots per inch, while the receipt and barcode widths above are in millimetres; nothing here
    /// converts between the two.
    /// </summary>
    public int     ReceiptPrinterDpi                   { get; set; }
    public int     MinBarcodeBarDots                   { get; set; }
}
