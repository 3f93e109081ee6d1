namespace BRARATIA.App.Services;

/// <summary>Wording shown when an item has no price, so it cannot be sold.</summary>
public static class ItemPriceMessages
{
    /// <summary>
    /// The description is inserted as given, so an empty description leaves the sentence with no
    /// subject.
    /// </summary>
    public static string NoPrice(string itemDescription)
        => $"{itemDescription} has no price, so it cannot be sold. Ask the back office to set a price.";
}
