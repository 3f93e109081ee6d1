using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// A payment-method code → its operator-facing description, read from the store's table
/// (<see cref="StorePaymentMethod"/>), with the code as the fallback when a method has no
/// description.
/// </summary>
public static class PaymentMethodNames
{
    /// <summary>payment_method_code → description for one store, matched case-insensitively.</summary>
    public static async Task<IReadOnlyDictionary<string, string>> ForStoreAsync(BraratiaDbContext db, string storeId, CancellationToken ct = default)
    {
        // A null store id becomes empty. The key is trimmed and upper-cased to match the
        // upper-cased column, but the column value is not trimmed.
        var store = (storeId ?? string.Empty).Trim().ToUpperInvariant();

        var rows = await db.StorePaymentMethods
            .Where(m => m.StoreId.ToUpper() == store)
            .Select(m => new { m.PaymentMethodCode, m.Description })
            .ToListAsync(ct);

        var names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var row in rows)
        {
            // Codes that differ only in case share one key. The first row the query returns wins,
            // and that order is not fixed.
            if (!names.ContainsKey(row.PaymentMethodCode))
                names[row.PaymentMethodCode] = string.IsNullOrWhiteSpace(row.Description)
                    ? row.PaymentMethodCode
                    : row.Description;
        }

        return names;
    }

    /// <summary>The displayed label of one payment line — its method name (with the card type
    /// when the line carried one) plus its currency in brackets, falling back to the local
    /// currency when the line has none.</summary>
    public static string LineLabel(
        IReadOnlyDictionary<string, string> names,
        string paymentMethodCode,
        string? paymentCurrency,
        string localCurrency,
        string? cardTypeCode = null)
    {
        // An unknown code or a blank description falls back to the raw code. A null code yields an
        // empty name.
        var name = names.TryGetValue(paymentMethodCode ?? string.Empty, out var described) && !string.IsNullOrWhiteSpace(described)
            ? described
            : paymentMethodCode ?? string.Empty;

        if (!string.IsNullOrWhiteSpace(cardTypeCode))
            name = $"{name} {cardTypeCode}";

        var currency = string.IsNullOrWhiteSpace(paymentCurrency) ? localCurrency : paymentCurrency;
        // Example: "Card VISA (GBP)". If both the line currency and the local currency are blank,
        // no brackets are added.
        return string.IsNullOrWhiteSpace(currency) ? name : $"{name} ({currency})";
    }
}
