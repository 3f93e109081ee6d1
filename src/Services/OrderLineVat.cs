using System.Text.Json;

namespace BRARATIA.App.Services;

/// <summary>
/// Example: 10.00 excluding VAT at 20% gives 10.00 × 1.20 = 12.00, which is then rounded to the
/// given precision.
/// </summary>
public static class OrderLineVat
{
    public const string UnitPriceInclVatKey = "unitPriceInclVAT";
    public const string AmountInclVatKey    = "amountIncludingVAT";

    /// <summary>
    /// Returns null when the key is absent or its value is not a JSON number. A quoted "12.50" is
    /// not parsed and also gives null.
    /// </summary>
    public static decimal? Read(JsonElement line, string key)
    {
        if (!line.TryGetProperty(key, out var value) || value.ValueKind != JsonValueKind.Number)
            return null;

        return value.GetDecimal();
    }

    /// <summary>Unit price excl VAT grossed up by the VAT percentage, rounded to the precision.</summary>
    public static decimal UnitPriceInclVat(decimal unitPriceExclVat, decimal vatPercent, decimal precision)
        => PosRounding.Round(unitPriceExclVat * (1m + vatPercent / 100m), precision);
}
