namespace BRARATIA.App.Services;

/// <summary>Result of resolving tender (channel) discounts for one payment line.</summary>
public readonly record struct ResolvedTenderDiscount(
    decimal Amount,
    decimal Percentage,
    decimal StoreFundedAmount = 0m)
{
    /// <summary>
    /// Zero amount, zero percentage and nothing store-funded, returned whenever no tender discount
    /// applies.
    /// </summary>
    public static readonly ResolvedTenderDiscount None = new(0m, 0m, 0m);
}
