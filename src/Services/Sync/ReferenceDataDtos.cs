/*
 * Defines the shape of the single backoffice configuration row for System.Text.Json to fill. Each
 * init-only property binds to the camelCase wire name in its JsonPropertyName attribute, and the
 * row version and deletion flag come from PullDtoBase. No logic runs here: a JSON member that is
 * absent leaves its property at the initialiser or type default, so non-nullable strings read as
 * empty, booleans as false and numbers as zero.
 */
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// POS-relevant store configuration. Pulled from BRARATIAConnect's
/// /v1.0/pos/companies/:c/backoffice-configs endpoint — returns
/// the singleton BackofficeConfig row for the store's site. The
/// field selection covers the data the POS Terminal uses to
/// configure receipts, payment options, and operational defaults
/// (default customer, staff allocation).
/// </summary>
public sealed record BackofficeConfigDto : PullDtoBase
{
    [JsonPropertyName("primaryKey")]
    public string PrimaryKey { get; init; } = "";

    /// <summary>
    /// Nullable, unlike PrimaryKey, so an absent or null customer number stays null instead of
    /// becoming an empty string, and readers must check for null.
    /// </summary>
    [JsonPropertyName("defaultCustomerNo")]
    public string? DefaultCustomerNo { get; init; }

    /// <summary>
    /// Binding goes by the attribute string, not the C# name, so the attribute must keep exactly
    /// this spelling even if the property is renamed. Under default serializer options, a wire
    /// member matching no attribute is skipped without error and the property keeps its empty
    /// default.
    /// </summary>
    [JsonPropertyName("prefererdOpenPosProfile")]
    public string PrefererdOpenPosProfile { get; init; } = "";

    [JsonPropertyName("gridviewItemsOnReceipt")]
    public int GridviewItemsOnReceipt { get; init; }

    [JsonPropertyName("eod1HideDrawerInsights")]
    public bool Eod1HideDrawerInsights { get; init; }

    [JsonPropertyName("eod2FinishEodAfterCommit")]
    public bool Eod2FinishEodAfterCommit { get; init; }

    [JsonPropertyName("eod5EndOfDayensInactivity")]
    public bool Eod5EndOfDayensInactivity { get; init; }

    [JsonPropertyName("posAllowManualEntryCard")]
    public bool PosAllowManualEntryCard { get; init; }

    [JsonPropertyName("quantityPosInfluenceOpenDialogBox")]
    public bool QuantityPosInfluenceOpenDialogBox { get; init; }

    [JsonPropertyName("discountPosInfluenceOpenDialogBox")]
    public bool DiscountPosInfluenceOpenDialogBox { get; init; }

    [JsonPropertyName("correctionPrintReceipt")]
    public bool CorrectionPrintReceipt { get; init; }

    [JsonPropertyName("cashPaymentPosInfluenceOpenDialogBox")]
    public bool CashPaymentPosInfluenceOpenDialogBox { get; init; }

    /// <summary>
    /// Held as a raw int; nothing here maps the number to a meaning, so a value outside the
    /// expected set deserialises without complaint.
    /// </summary>
    [JsonPropertyName("posInfluenceDialogBoxButtonType")]
    public int PosInfluenceDialogBoxButtonType { get; init; }

    [JsonPropertyName("posInfluenceDialogBoxControlType")]
    public int PosInfluenceDialogBoxControlType { get; init; }

    [JsonPropertyName("hideTabsOnOpenposMainPage")]
    public bool HideTabsOnOpenposMainPage { get; init; }

    [JsonPropertyName("noSalesPosInfluenceOpenDialogBox")]
    public bool NoSalesPosInfluenceOpenDialogBox { get; init; }

    [JsonPropertyName("disablePclHandler")]
    public bool DisablePclHandler { get; init; }

    [JsonPropertyName("enableApiHandsGetMessages")]
    public bool EnableApiHandsGetMessages { get; init; }

    [JsonPropertyName("apiHandsRecipient")]
    public string? ApiHandsRecipient { get; init; }

    [JsonPropertyName("disablePosprofileInsights")]
    public bool DisablePosprofileInsights { get; init; }

    [JsonPropertyName("hideItemModifyAmount")]
    public bool HideItemModifyAmount { get; init; }

    [JsonPropertyName("hideItemModifyDiscount")]
    public bool HideItemModifyDiscount { get; init; }

    [JsonPropertyName("requireSalesDocumentRegistration")]
    public bool RequireSalesDocumentRegistration { get; init; }

    [JsonPropertyName("showServicesToPos")]
    public bool ShowServicesToPos { get; init; }

    [JsonPropertyName("billingMethod")]
    public int BillingMethod { get; init; }

    /// <summary>
    /// Uses decimal, so a JSON number such as 48.5 binds exactly; under default options a quoted or
    /// non-numeric value makes deserialisation throw rather than fall back to zero.
    /// </summary>
    [JsonPropertyName("receiptLogoMaxWidthMm")]
    public decimal ReceiptLogoMaxWidthMm { get; init; }

    [JsonPropertyName("receiptLogoMaxHeightMm")]
    public decimal ReceiptLogoMaxHeightMm { get; init; }

    /// <summary>
    /// Nullable string: absent means null, which differs from the empty string that a non-nullable
    /// field here would hold.
    /// </summary>
    [JsonPropertyName("showOfferingTypes")]
    public string? ShowOfferingTypes { get; init; }

    [JsonPropertyName("receiptAttributes")]
    public int ReceiptAttributes { get; init; }
}
