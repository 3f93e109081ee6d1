namespace BRARATIA.App.Data.Entities;

/// <summary>PriceGroupDiscount.PriceGroup + DiscountName — composite primary key.</summary>
public class PriceGroupDiscount : ISyncEntity
{
    /// <summary>PriceGroupDiscount.PriceGroup — link to Customer.CustomerPriceGroup (part of PK).</summary>
    public string PriceGroup { get; set; } = string.Empty;
    /// <summary>PriceGroupDiscount.DiscountName — link to Discount.Name (part of PK).</summary>
    public string DiscountName { get; set; } = string.Empty;
    /// <summary>PriceGroupDiscount.Name — discount display name (denormalised from Discount.Name).</summary>
    public string Name { get; set; } = string.Empty;
    /// <summary>PriceGroupDiscount.PricingPriority — denormalised from AllPricingPriority for ordering.</summary>
    public int PricingPriority { get; set; }

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
