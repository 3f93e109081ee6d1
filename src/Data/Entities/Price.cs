namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Price list line; it applies only when its source, variant, unit of measure, quantity and date
/// window match the sale.
/// </summary>
public class Price : ISyncEntity
{
    /// <summary>Price.Price List Code — links to AllPrice.CodePriceList.</summary>
    public string PriceListCode { get; set; } = string.Empty;
    /// <summary>Price.LineNo — unique line identifier.</summary>
    public int LineNo { get; set; }
    /// <summary>Price.Price Type — "Sale" or "Purchase".</summary>
    public string PriceType { get; set; } = string.Empty;
    /// <summary>Price.Asset Type — "ItemNumber" or "ItemDiscountGroup".</summary>
    public string AssetType { get; set; } = string.Empty;
    /// <summary>Price.Asset No. — item number or discount group code.</summary>
    public string AssetNo { get; set; } = string.Empty;
    /// <summary>Price.Source Type — "CustomerPriceGroup", "Customer", etc.</summary>
    public string? SourceType { get; set; } = string.Empty;
    /// <summary>Price.Source No. — source code.</summary>
    public string? SourceNo { get; set; }
    /// <summary>Price.Unit of Measure Code — optional UOM specific pricing.</summary>
    public string? UnitOfMeasureCode { get; set; }
    /// <summary>Price.Variant Code — optional variant specific pricing.</summary>
    public string? VariantCode { get; set; }
    /// <summary>Price.Currency Code.</summary>
    public string? CurrencyCode { get; set; }
    /// <summary>Price.Quantity — minimum quantity for this price.</summary>
    public decimal MinimumQuantity { get; set; }
    /// <summary>Price.Unit Price — the actual selling price.</summary>
    public decimal UnitPrice { get; set; }
    /// <summary>Price.Price Includes VAT — true if UnitPrice already includes VAT.</summary>
    public bool PriceIncludesVat { get; set; }
    /// <summary>Price.Status — "Active", "Blocked", "General".</summary>
    public string? Status { get; set; }
    /// <summary>Price.Starting_Date — effective start date.</summary>
    public DateTime? StartingDate { get; set; }
    /// <summary>Price.Ending_Date — effective end date.</summary>
    public DateTime? EndingDate { get; set; }

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
