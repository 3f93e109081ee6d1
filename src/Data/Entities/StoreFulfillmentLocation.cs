namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Pickup locations a store offers for customer orders.
/// </summary>
public class StoreFulfillmentLocation : ISyncEntity
{
    /// <summary>
    /// Store and location code together identify a row; one store can list many locations.
    /// </summary>
    public string StoreId { get; set; } = string.Empty;

    public string LocationCode { get; set; } = string.Empty;

    public string LocationName { get; set; } = string.Empty;

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
