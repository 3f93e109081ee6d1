/*
 * Mutable record extending PullDtoBase with four strings and one decimal.
 */
namespace BRARATIA.App.Services.Sync;
public sealed record VatSetupDto : PullDtoBase
{
    public string VatBusPostingGroup { get; set; }
    public string VatProdPostingGroup { get; set; }
    /// <summary>
    /// Decimal keeps the rate exact, free of floating-point rounding.
    /// </summary>
    public decimal VatPct { get; set; }

    public string VatCalculationType { get; set; }
    public string VatIdentifier { get; set; }
}
