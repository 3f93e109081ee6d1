using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// One entry per exchange-rate leg of a Store's Multi Currency. The FROM
/// side is the Store's LCY (the one currency); the TO side is a payment
/// currency the cashier may tender.
/// </summary>
public sealed record StoreCurrencyOption(
    string FromCurrency,
    string ToCurrency,
    decimal ExchangeRateLcy,
    decimal ExchangeRateAmount,
    decimal ExchangeRate,
    decimal AmountRoundingPrecision,
    bool IsDefault);

public static class StoreCurrencies
{
    /// <summary>Payment method DefaultFunction value that grants a currency.</summary>
    public const string CurrencyFunction = "Currency";

    /// <summary>
    /// Multi Currency rows for a Store — the Store's own LCY is always the
    /// FROM currency — plus the tender-currency flag carried on the Store's
    /// Payment Method. IsDefault marks the tender currency; it flags an
    /// entry only when such a leg exists on the Multi Currency page.
    /// </summary>
    public static async Task<IReadOnlyList<StoreCurrencyOption>> ForStoreAsync(
        BraratiaDbContext db, string storeId, CancellationToken ct = default)
    {
        // Store ids are compared upper-cased and trimmed on both sides, so the lookup ignores case
        // and surrounding spaces.
        var store = (storeId ?? string.Empty).Trim().ToUpperInvariant();
        // A blank store id returns an empty list without querying.
        if (store.Length == 0) return Array.Empty<StoreCurrencyOption>();

        var rows = await db.StoreMultiCurrencies
            .Where(s => s.StoreId.ToUpper() == store && s.ToCurrency != "")
            .ToListAsync(ct);

        // Only the first payment method whose DefaultFunction matches 'Currency' sets the tender
        // currency. If none matches, the empty string matches no leg, because legs with an empty
        // ToCurrency are filtered out.
        var defaultCurrency = (await db.StorePaymentMethods
                .Where(m => m.StoreId.ToUpper() == store)
                .Select(m => new { m.DefaultFunction, m.Currency })
                .ToListAsync(ct))
            .Where(m => TenderRoleService.Matches(m.DefaultFunction, CurrencyFunction))
            .Select(m => m.Currency ?? string.Empty)
            .FirstOrDefault() ?? string.Empty;

        // Legs with a zero or negative rate are dropped so the division below never divides by
        // zero. ExchangeRate is amount per one LCY unit, e.g. LCY 2 and amount 3 give 1.5.
        return rows
            .Where(s => s.ExchangeRateLcy > 0 && s.ExchangeRateAmount > 0)
            .OrderBy(s => s.ToCurrency, StringComparer.Ordinal)
            .Select(s => new StoreCurrencyOption(
                s.FromCurrency,
                s.ToCurrency,
                s.ExchangeRateLcy,
                s.ExchangeRateAmount,
                s.ExchangeRateAmount / s.ExchangeRateLcy,
                s.AmountRoundingPrecision,
                string.Equals(s.ToCurrency, defaultCurrency, StringComparison.OrdinalIgnoreCase)))
            .ToList();
    }

    /// <summary>
    /// True when the Store's Payment Method carries DefaultFunction
    /// 'Currency' on any method — i.e. at least one payment currency can be
    /// tendered.
    /// </summary>
    public static async Task<bool> HasPayCurrencyMethodAsync(
        BraratiaDbContext db, string storeId, CancellationToken ct = default)
    {
        // A blank id is still queried here, and yields false when no method has an empty StoreId.
        var store = (storeId ?? string.Empty).Trim().ToUpperInvariant();
        var functions = await db.StorePaymentMethods
            .Where(m => m.StoreId.ToUpper() == store)
            .Select(m => m.DefaultFunction)
            .ToListAsync(ct);

        // The 'Currency' check runs in memory through TenderRoleService.Matches, after the query,
        // instead of being translated to SQL.
        return functions.Any(f => TenderRoleService.Matches(f, CurrencyFunction));
    }
}
