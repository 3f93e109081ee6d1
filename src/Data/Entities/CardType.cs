namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A card type accepted under a payment method in a store.
/// </summary>
public class CardType : ISyncEntity
{
    public string StoreId { get; set; } = string.Empty;

    public string PaymentMethodCode { get; set; } = string.Empty;

    public string Code { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    public bool IsActive { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
