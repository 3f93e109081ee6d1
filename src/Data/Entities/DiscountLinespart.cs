namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Target line of a discount: either a single item or a product group, chosen by LineType; only the
/// field for that type is filled.
/// </summary>
public class DiscountLinespart : ISyncEntity
{
    /// <summary>DiscountLinespart.Discount2Type — link to Discount.Discount2Type (primary key).</summary>
    public string Discount2Type { get; set; } = string.Empty;
    /// <summary>DiscountLinespart.DiscountName — link to Discount.Name.</summary>
    public string DiscountName { get; set; } = string.Empty;
    /// <summary>DiscountLinespart.Itemno — for Item lines: Item.No.</summary>
    public string Itemno { get; set; } = string.Empty;
    /// <summary>DiscountLinespart.Code — for CodeCode lines: Product Group Code.</summary>
    public string Code { get; set; } = string.Empty;
    /// <summary>DiscountLinespart.ItemName — display label from BC.</summary>
    public string ItemName { get; set; } = string.Empty;
    /// <summary>DiscountLinespart.Description — for CodeCode lines: Product Group description.</summary>
    public string Description { get; set; } = string.Empty;
    /// <summary>Line type: "Item" or "CodeCode".</summary>
    public string LineType { get; set; } = string.Empty;

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
