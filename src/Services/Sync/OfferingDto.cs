using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// One sellable offering, as serialised by BRARATIAConnect's
/// OfferingResponse. Field names + types mirror the DTO exactly so
/// JsonSerializer.Deserialize succeeds without per-property name
/// overrides — every C# property already matches the camelCase
/// wire name. Properties stays as a JSON string even though the v1.0.1
/// API embeds it as JSON; the App parses it on demand via the
/// OpenPosProfileParser. This keeps the DTO mechanical and lets us
/// adopt new shapes inside Properties without an App-side
/// deserialiser change.
/// Image bytes are intentionally NOT in this DTO — they live on
/// Offering Photo records (one-to-many) and will be served by
/// a separate image-fetch endpoint in v1.0.4. The v1.0.1
/// imageContentAvailable flag is the cue: when it's true, fetch
/// the photo metadata + bytes via the new endpoint.
/// </summary>
public sealed record OfferingDto : PullDtoBase
{
    /// <summary>
    /// An absent "no" leaves this as an empty string rather than null, so callers may see "" for a
    /// missing key. An explicit JSON null still overwrites the default with null.
    /// </summary>
    [JsonPropertyName("no")]
    public string No { get; init; } = "";

    [JsonPropertyName("type")]
    public string Type { get; init; } = "";

    [JsonPropertyName("description")]
    public string Description { get; init; } = "";

    [JsonPropertyName("barcode")]
    public string Barcode { get; init; } = "";

    [JsonPropertyName("icNo")]
    public string IcNo { get; init; } = "";

    /// <summary>
    /// Missing numeric fields deserialise to 0, so 0 here cannot be told apart from an omitted
    /// value.
    /// </summary>
    [JsonPropertyName("serviceYears")]
    public int ServiceYears { get; init; }

    /// <summary>
    /// Prices and costs are decimal so JSON amounts such as 19.99 bind exactly rather than as
    /// binary floating point.
    /// </summary>
    [JsonPropertyName("basePrice")]
    public decimal BasePrice { get; init; }

    [JsonPropertyName("selectableInServicePlanner")]
    public bool SelectableInServicePlanner { get; init; }

    [JsonPropertyName("selectableInServiceRenewal")]
    public bool SelectableInServiceRenewal { get; init; }

    /// <summary>
    /// The wire name "addToCalenderCategories" must match the payload exactly, including its
    /// spelling.
    /// </summary>
    [JsonPropertyName("addToCalenderCategories")]
    public string AddToCalenderCategories { get; init; } = "";

    [JsonPropertyName("profile")]
    public string Profile { get; init; } = "";

    [JsonPropertyName("unitOfMeasureCode")]
    public string UnitOfMeasureCode { get; init; } = "";

    [JsonPropertyName("cost")]
    public decimal Cost { get; init; }

    [JsonPropertyName("costIncludingVat")]
    public decimal CostIncludingVat { get; init; }

    [JsonPropertyName("tags")]
    public string Tags { get; init; } = "";

    [JsonPropertyName("blocked")]
    public bool Blocked { get; init; }

    /// <summary>
    /// The wire name is spelled "additonalInformation" and must stay that way so the value binds;
    /// only the C# property name is spelled differently.
    /// </summary>
    [JsonPropertyName("additonalInformation")]
    public string AdditionalInformation { get; init; } = "";

    [JsonPropertyName("produceStaff")]
    public bool ProduceStaff { get; init; }

    [JsonPropertyName("referralPercentage")]
    public decimal ReferralPercentage { get; init; }

    /// <summary>
    /// Carried as an int on the wire even though the name reads like a flag; keep the type matching
    /// the payload, since a JSON number will not bind to bool.
    /// </summary>
    [JsonPropertyName("useCommission")]
    public int UseCommission { get; init; }

    /// <summary>
    /// Numeric status from the source's Status property field.
    /// What each value means is profile-specific (e.g. for service
    /// lines: 0 = active; 2 = cancelled).
    /// </summary>
    [JsonPropertyName("status")]
    public int Status { get; init; }

    [JsonPropertyName("pictureId")]
    public string PictureId { get; init; } = "";

    /// <summary>
    /// This is the only nullable string on the offering. An absent or null value stays null here,
    /// while every other string defaults to "".
    /// </summary>
    [JsonPropertyName("vatProductPostingGroup")]
    public string? VatProductPostingGroup { get; init; }

    /// <summary>
    /// Freeform JSON object as a raw string, e.g.
    /// "{\"ICYClosingDays\":0,\"ICYClosingModifiedBasePrice\":false}".
    /// The App parses it via OpenPosProfileParser when it needs to
    /// know things like ICYClosingDays; otherwise ignores it.
    /// </summary>
    [JsonPropertyName("offeringProperties")]
    public string OfferingProperties { get; init; } = "";

    [JsonPropertyName("isService")]
    public bool IsService { get; init; }

    [JsonPropertyName("vatRegistrationNo")]
    public string VatRegistrationNo { get; init; } = "";

    [JsonPropertyName("excludeFromVat")]
    public bool ExcludeFromVat { get; init; }

    /// <summary>
    /// Cross-reference identifier the store uses for the master
    /// catalogue — usually the master's Offering No. (which BRARATIA
    /// uses as our Payload.MasterItemNo). On a master-server pull
    /// this field is blank; on a store-server pull it carries the
    /// master's identifier so the App can resolve the master catalog
    /// row even when our local No. differs (e.g. our item ID is
    /// "SHO-0004" but the master's No. is "1074064"; SourceItemNo
    /// holds the latter).
    /// </summary>
    [JsonPropertyName("sourceItemNo")]
    public string SourceItemNo { get; init; } = "";

    /// <summary>
    /// Count (0 or 1) of related Related_Item rows where this
    /// offering is the Source. Used to compute the per-item stock
    /// lookup key for non-service offerings.
    /// </summary>
    [JsonPropertyName("hasRelatedItems")]
    public int HasRelatedItems { get; init; }

    /// <summary>
    /// (Transfer-Data-Flag mirror) — present on master-server pulls
    /// only; ignored by the App today but stored on the local image.
    /// </summary>
    [JsonPropertyName("transferDataFlag")]
    public int TransferDataFlag { get; init; }

    /// <summary>
    /// True if the master has picture bytes for this item, OR if bytes
    /// have already been pulled to the store. The App fetches the
    /// actual bytes lazily via the image endpoint when the cashier's
    /// view of the item first hits the screen — keeps the buffering
    /// visible to the user inside the app's image-loader.
    /// </summary>
    [JsonPropertyName("imageContentAvailable")]
    public bool ImageContentAvailable { get; init; }
}
