namespace BRARATIA.App.Services;

/// <summary>The payment method codes that carry the cash and card functions for a store.</summary>
public sealed record TenderRoles(string CashCode, string CardCode)
{
    /// <summary>
    /// A blank code means the store has no method carrying that function.
    /// </summary>
    public bool HasCash => !string.IsNullOrWhiteSpace(CashCode);
    public bool HasCard => !string.IsNullOrWhiteSpace(CardCode);
}
