namespace BRARATIA.App.Services.Sync;

using System.Text.Json.Serialization;


/// <summary>
/// One Items row from <c>/odata/Items</c>. Only the fields the POS needs for
/// sales entry are surfaced.
/// </summary>
public sealed record ItemDto : PullDtoBase
{
    /// <summary>
    /// Item number; item references point to it through ItemNo.
    /// </summary>
    [JsonPropertyName("No")]
    public string No { get; set; }

    [JsonPropertyName("Description")]
    public string Description { get; set; }

    [JsonPropertyName("Description_2")]
    public string? Description2 { get; set; }

    [JsonPropertyName("Base_Unit_of_Measure")]
    public string BaseUnitOfMeasure { get; set; }

    [JsonPropertyName("Unit_Price")]
    public decimal UnitPrice { get; set; }

    /// <summary>
    /// When true, UnitPrice already contains VAT and must not have it added again.
    /// </summary>
    [JsonPropertyName("Price_Includes_VAT")]
    public bool PriceIncludesVat { get; set; }

    /// <summary>
    /// Blocked and Sales_Blocked arrive as separate flags, so checking one says nothing about the
    /// other.
    /// </summary>
    [JsonPropertyName("Blocked")]
    public bool Blocked { get; set; }

    [JsonPropertyName("Sales_Blocked")]
    public bool SalesBlocked { get; set; }

    [JsonPropertyName("VAT_Prod_Posting_Group")]
    public string VatProdPostingGroup { get; set; }

    [JsonPropertyName("Item_Category_Code")]
    public string ItemCategoryCode { get; set; }

    /// <summary>
    /// Total stock as sent by the server, not limited to one location.
    /// </summary>
    [JsonPropertyName("Inventory")]
    public decimal Inventory { get; set; }

    /// <summary>
    /// Quantity under the DLCQtyByLocation wire name, kept apart from the overall Inventory figure.
    /// </summary>
    [JsonPropertyName("DLCQtyByLocation")]
    public decimal ZaldarexQtyByLocation { get; set; }

    /// <summary>
    /// Stock at the device location; <c>null</c> when unavailable.
    /// </summary>
    [JsonIgnore]
    public decimal? QtyAtLocation { get; set; }
}

/// <summary>
/// One item reference row — a barcode or other reference number mapped to
/// an item, variant and unit of measure.
/// </summary>
public sealed record ItemReferenceDto : PullDtoBase
{
    /// <summary>
    /// Matches ItemDto.No of the item this reference maps to.
    /// </summary>
    [JsonPropertyName("Item_No")]
    public string ItemNo { get; set; }

    [JsonPropertyName("Variant_Code")]
    public string VariantCode { get; set; }

    [JsonPropertyName("Unit_of_Measure")]
    public string UnitOfMeasure { get; set; }

    [JsonPropertyName("Reference_Type")]
    public string ReferenceType { get; set; }

    /// <summary>The barcode / reference itself.</summary>
    [JsonPropertyName("Reference_No")]
    public string ReferenceNo { get; set; }

    [JsonPropertyName("Description")]
    public string Description { get; set; }
}
