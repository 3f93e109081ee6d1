namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A note or coin value of a payment method in a store.
/// </summary>
public class Denomination : ISyncEntity
{
    public string StoreId { get; set; } = string.Empty;

    public string PaymentMethodCode { get; set; } = string.Empty;

    public decimal PayValue { get; set; }

    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// 1 = note, 2 = coin.
    /// </summary>
    public int PayType { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
