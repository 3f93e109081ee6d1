namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Currencies a given outlet may take, with their exchange rates and rounding precision.
/// </summary>
public class StoreMultiCurrency : ISyncEntity
{
    /// <summary>
    /// One row per currency pair per store.
    /// </summary>
    public string StoreId { get; set; } = string.Empty;

    public string FromCurrency { get; set; } = string.Empty;

    public string ToCurrency { get; set; } = string.Empty;

    /// <summary>
    /// Rate pair; an amount converts as amount * ExchangeRateLcy / ExchangeRateAmount, e.g. 10 at
    /// 3.75 / 1 gives 37.50.
    /// </summary>
    public decimal ExchangeRateLcy { get; set; }

    public decimal ExchangeRateAmount { get; set; }

    /// <summary>
    /// The precision amounts in this currency are rounded to.
    /// </summary>
    public decimal AmountRoundingPrecision { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
