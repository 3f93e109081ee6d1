namespace BRARATIA.App.Services.Sync;
using System.Text.Json.Serialization;


/// <summary>
/// One SalesProfile row from <c>/odata/SalesProfiles</c>. Tells the POS how
/// to behave after a transaction is posted.
/// </summary>
public sealed record SalesProfileDto : PullDtoBase
{
    /// <summary>Business identifier; can have multiple sales profiles per store.</summary>
    [JsonPropertyName("Profile_ID")]
    public string ProfileId { get; set; }

    /// <summary>Profile description.</summary>
    [JsonPropertyName("Description")]
    public string Description { get; set; }

    /// <summary>
    /// Store code the profile is tied to; several profiles can share one store.
    /// </summary>
    [JsonPropertyName("Store")]
    public string Store { get; set; }

    /// <summary>
    /// True to print a confirmation slip automatically after the transaction.
    /// </summary>
    [JsonPropertyName("Print_Slip_Automatically")]
    public bool PrintSlipAutomatically { get; set; }

    /// <summary>How the slip is printed.</summary>
    [JsonPropertyName("Slip_Printing_Method")]
    public string SlipPrintingMethod { get; set; }

    /// <summary>When the cash drawer opens.</summary>
    [JsonPropertyName("Drawer")]
    public string Drawer { get; set; }

    /// <summary>
    /// True to send the receipt by e-mail after the transaction.
    /// </summary>
    [JsonPropertyName("Email_Receipt")]
    public bool EmailReceipt { get; set; }
}

/// <summary>
/// One POS drawer row from <c>/odata/POSDrawers</c>. Cash drawer tied to a store.
/// </summary>
public sealed record DrawerDto : PullDtoBase
{
    [JsonPropertyName("Drawer_ID")]
    public string DrawerId { get; set; }

    [JsonPropertyName("Description")]
    public string Description { get; set; }

    /// <summary>
    /// Monetary amount held against the drawer, as sent by the server.
    /// </summary>
    [JsonPropertyName("Amount")]
    public decimal Amount { get; set; }

    /// <summary>True if the drawer is blocked (unavailable).</summary>
    [JsonPropertyName("Blocked")]
    public bool Blocked { get; set; }

    /// <summary>Store this drawer belongs to.</summary>
    [JsonPropertyName("Store")]
    public string Store { get; set; }
}

/// <summary>
/// One reason-code row from <c>/odata/ReasonCodes</c>.
/// </summary>
public sealed record ReasonCodeDto : PullDtoBase
{
    [JsonPropertyName("Code")]
    public string Code { get; set; }

    [JsonPropertyName("Description")]
    public string Description { get; set; }

    /// <summary>Where the reason applies.</summary>
    [JsonPropertyName("Reason_Purpose")]
    public string ReasonPurpose { get; set; }

    /// <summary>
    /// Only one of these four store fields may be populated on a given row, so read
    /// EffectiveStoreId rather than any single field.
    /// </summary>
    [JsonPropertyName("Store_ID")]
    public string StoreId { get; set; }

    /// <summary>Alias that may carry the same store code as <see cref="StoreId"/>.</summary>
    [JsonPropertyName("Store")]
    public string Store { get; set; }

    [JsonPropertyName("Store_Code")]
    public string StoreCode { get; set; }

    [JsonPropertyName("Store_No")]
    public string StoreNo { get; set; }

    /// <summary>Canonical store code: the first non-blank store field, trimmed and upper-cased.</summary>
    [JsonIgnore]
    public string EffectiveStoreId
    {
        get
        {
            // Precedence is Store_ID, then Store, then Store_Code, then Store_No; the first three
            // are skipped when null, empty or whitespace, while Store_No is taken as it stands and
            // falls back to an empty string only when null.
            var raw = !string.IsNullOrWhiteSpace(StoreId)
                ? StoreId
                : !string.IsNullOrWhiteSpace(Store)
                    ? Store
                    : !string.IsNullOrWhiteSpace(StoreCode)
                        ? StoreCode
                        : StoreNo ?? string.Empty;
            // Trimming and invariant upper-casing make " s01 " and "S01" compare equal, so callers
            // can match on this value without further normalising; a row with no store field
            // yields an empty string.
            return raw.Trim().ToUpperInvariant();
        }
    }
}
