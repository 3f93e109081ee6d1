namespace BRARATIA.App.Services.Sync;

/// <summary>The stored values of <c>Store.CustomerOrderDefaultDelivery</c>.</summary>
public static class CustomerOrderDelivery
{
    public const int Ship = 0;
    public const int Pickup = 1;
}
