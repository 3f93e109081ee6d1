/*
 * Formats decimal amounts as fixed en-US text, with two decimals or none, and can put an
 * upper-cased currency code in front.
 */
namespace BRARATIA.App.Services;

public static class MoneyText
{
    public const string NumberLocale = "en-US";

    public static readonly global::System.Globalization.CultureInfo Culture =
        global::System.Globalization.CultureInfo.GetCultureInfo(NumberLocale);

    /// <summary>
    /// N2 groups thousands and rounds to two decimals, so 1234.5m becomes "1,234.50".
    /// </summary>
    public const string AmountFormat = "N2";
    public const string WholeFormat = "N0";

    public static string Amount(decimal amount) => amount.ToString(AmountFormat, Culture);

    public static string Whole(decimal value) => value.ToString(WholeFormat, Culture);

    public static string WithCode(string? currencyCode, decimal amount)
    {
        var code = (currencyCode ?? string.Empty).Trim().ToUpperInvariant();
        // A null or blank code gives the bare amount, while " usd " with 1234.5m gives "USD
        // 1,234.50".
        return code.Length == 0 ? Amount(amount) : $"{code} {Amount(amount)}";
    }
}
