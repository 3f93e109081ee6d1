using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Reads a decimal sent as a JSON number or as a string holding a number or a currency amount
/// ("12.50", "€ 1,234.50", "USD -3"); null or an empty string reads as 0.
/// </summary>
public sealed class DecimalOrCurrencyConverter : JsonConverter<decimal>
{
    public override decimal Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.Number:
                return reader.GetDecimal();
            case JsonTokenType.Null:
                return 0m;
            case JsonTokenType.String:
                var text = reader.GetString();
                if (string.IsNullOrWhiteSpace(text)) return 0m;
                // Only digits, the sign and the separators count; symbols, codes and spaces go.
                var kept = new string(text.Where(c => char.IsDigit(c) || c is '-' or '.' or ',').ToArray());
                if (decimal.TryParse(kept, NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
                    return value;
                throw new JsonException($"'{text}' is not an amount.");
            default:
                throw new JsonException($"Unexpected {reader.TokenType} for an amount.");
        }
    }

    public override void Write(Utf8JsonWriter writer, decimal value, JsonSerializerOptions options)
        => writer.WriteNumberValue(value);
}
