namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Item master row; it is sellable only when both Blocked and SalesBlocked are false.
/// </summary>
public class Item : ISyncEntity
{
    /// <summary>Item.No — primary key (BC no-rerouting policy).</summary>
    public string No { get; set; } = string.Empty;
    /// <summary>Item.Description.</summary>
    public string Description { get; set; } = string.Empty;
    /// <summary>Item.Description 2.</summary>
    public string? Description2 { get; set; }
    /// <summary>Item.Base Unit of Measure.</summary>
    public string BaseUnitOfMeasure { get; set; } = string.Empty;
    /// <summary>Item.Unit Price — base price (fallback when POS Pricing Line returns 0).</summary>
    public decimal UnitPrice { get; set; }
    /// <summary>Item.Price Includes VAT — when true, UnitPrice already includes VAT.</summary>
    public bool PriceIncludesVat { get; set; }
    /// <summary>Item.Tax — VAT % derived from VAT Posting Setup. Used to compute VAT-inclusive price when PriceIncludesVat = false.</summary>
    public decimal TaxRate { get; set; }
    /// <summary>Item.Tax Group Code.</summary>
    public string TaxGroupCode { get; set; } = string.Empty;
    /// <summary>Item.Item Category Code — links to ItemCategory for grouping in BC reports.</summary>
    public string? ItemCategoryCode { get; set; }
    /// <summary>Item.Blocked — true if the item is fully blocked.</summary>
    public bool Blocked { get; set; }
    /// <summary>Item.Sales Blocked — true if the item is blocked for sales.</summary>
    public bool SalesBlocked { get; set; }
    /// <summary>Item.Inventory — current total inventory across all locations.</summary>
    public decimal Inventory { get; set; }
    /// <summary>Item.ZALDAREX Qty By Location — POS-filtered inventory reflecting only POS-enabled locations.</summary>
    public decimal ZaldarexQtyByLocation { get; set; }

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
