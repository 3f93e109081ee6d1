namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Who funds a tender discount: the bank or the store.
/// </summary>
public static class TenderDiscountFunding
{
    /// <summary>
    /// Stored funding values; any other text is read as bank funded.
    /// </summary>
    public const string BankFunded = "BankFunded";

    public const string StoreFunded = "StoreFunded";

    /// <summary>
    /// Case-insensitive, so "storefunded" also counts; null gives false.
    /// </summary>
    public static bool IsStoreFunded(string? funding)
        => string.Equals(funding, StoreFunded, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Maps every input to one of the two constants, so null or unknown becomes BankFunded.
    /// </summary>
    public static string Normalize(string? funding)
        => IsStoreFunded(funding) ? StoreFunded : BankFunded;
}
