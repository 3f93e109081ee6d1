namespace BRARATIA.App.Services;

/// <summary>Result of resolving the automatic line discount for one cart line.</summary>
public readonly record struct ResolvedLineDiscount(decimal Pct, decimal Amount)
{
    /// <summary>No discount applies.</summary>
    public static readonly ResolvedLineDiscount None = new(0m, 0m);
}
