namespace BRARATIA.App.Data.Entities;

/// <summary>
/// An amount tier with the discount that applies from that amount on.
/// </summary>
public class ThresholdTier : ISyncEntity
{
    public int Id { get; set; }

    /// <summary>
    /// Whole-number amount the tier starts from.
    /// </summary>
    public int Amount { get; set; }

    /// <summary>
    /// Tiers apply by amount, so the highest tier not above the sale total is the one meant.
    /// </summary>
    public string DiscountName { get; set; } = string.Empty;

    /// <summary>
    /// How <see cref="DiscountValue"/> is applied.
    /// </summary>
    public string CalculationType { get; set; } = string.Empty;

    public decimal DiscountValue { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
