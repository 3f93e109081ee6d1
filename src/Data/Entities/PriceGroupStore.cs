namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Links a price group to a store, with its pricing priority there.
/// </summary>
public class PriceGroupStore : ISyncEntity
{
    public string PriceGroup { get; set; } = string.Empty;

    public string StoreId { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public int PricingPriority { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
