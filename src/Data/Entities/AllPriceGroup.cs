namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Price group row mirrored from the business system; the local copy is refreshed by sync through
/// the ISyncEntity members below.
/// </summary>
public class AllPriceGroup : ISyncEntity
{
    /// <summary>AllPriceGroup.PriceGroup — link to PriceGroup.Code.</summary>
    public string PriceGroup { get; set; } = string.Empty;
    /// <summary>AllPriceGroup.Name — display label.</summary>
    public string Name { get; set; } = string.Empty;
    /// <summary>AllPriceGroup.PricingPriority — denormalised from AllPricingPriority for ordering.</summary>
    public int PricingPriority { get; set; }

    /// <summary>
    /// Null until the row carries a server SystemId; SystemModifiedAt is the server change stamp,
    /// not a local edit time.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
