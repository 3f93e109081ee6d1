namespace BRARATIA.App.Data.Entities;

/// <summary>Available stock snapshot for an item/variant at a location.</summary>
public class ItemStock
{
    /// <summary>
    /// Keyed by location, item and variant; VariantCode is empty when the item has no variants.
    /// </summary>
    public string LocationCode { get; set; } = string.Empty;
    public string ItemNo { get; set; } = string.Empty;
    public string VariantCode { get; set; } = string.Empty;
    /// <summary>
    /// Can be zero or negative when stock is oversold; SnapshotUtc gives the age of the figure.
    /// </summary>
    public decimal Available { get; set; }
    public DateTime SnapshotUtc { get; set; }
}
