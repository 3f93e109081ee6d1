namespace BRARATIA.App.Data.Entities;

/// <summary>
/// One row per currency per starting date, so a lookup must pick the latest StartingDate not after
/// today, not just any row for the code.
/// </summary>
public class CurrencyExchangeRate : ISyncEntity
{
    /// <summary>CurrencyExchangeRate.CurrencyCode — link to Currency.Code.</summary>
    public string CurrencyCode { get; set; } = string.Empty;
    /// <summary>CurrencyExchangeRate.StartingDate — rate validity date; use the most recent date ≤ today.</summary>
    public DateTime StartingDate { get; set; }
    /// <summary>CurrencyExchangeRate.ExchangeRate — how much 1 BC LCY costs in this currency.</summary>
    public decimal ExchangeRate { get; set; }

    /// <summary>
    /// Server identity and change stamp used by sync to decide whether the cached rate is stale.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
