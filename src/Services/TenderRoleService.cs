/*
 * Finds which payment method codes carry the cash and card default functions for one store, and
 * answers whether a given code is that store's cash code. ResolveAsync loads the store's methods
 * and takes the first whose trimmed DefaultFunction matches each role, ignoring case;
 * CashCodeAsync and IsCashAsync go through it, so each call queries again.
 */
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// Resolves the payment methods that carry a given function for a store from
/// the synced StorePaymentMethod mirror.
/// </summary>
public sealed class TenderRoleService : ITenderRoleService
{
    public const string CashFunction     = "Cash";
    public const string CardFunction     = "Card";
    public const string CustomerFunction = "Customer";

    private readonly BraratiaDbContext _db;

    public TenderRoleService(BraratiaDbContext db) => _db = db;

    public async Task<TenderRoles> ResolveAsync(string? storeId, CancellationToken ct = default)
    {
        var methods = await _db.StorePaymentMethods
            .Where(m => m.StoreId == storeId)
            .Select(m => new { m.PaymentMethodCode, m.DefaultFunction })
            .ToListAsync(ct);

        // No matching method gives an empty code, which TenderRoles reports as HasCash or HasCard
        // being false.
        var cash = methods.FirstOrDefault(m => Matches(m.DefaultFunction, CashFunction))?.PaymentMethodCode ?? string.Empty;
        var card = methods.FirstOrDefault(m => Matches(m.DefaultFunction, CardFunction))?.PaymentMethodCode ?? string.Empty;

        return new TenderRoles(cash, card);
    }

    public async Task<string> CashCodeAsync(string? storeId, CancellationToken ct = default)
        => (await ResolveAsync(storeId, ct)).CashCode;

    public async Task<bool> IsCashAsync(string? storeId, string? paymentMethodCode, CancellationToken ct = default)
    {
        // A blank code is never cash, and a store without a cash method makes every code non-cash.
        if (string.IsNullOrWhiteSpace(paymentMethodCode)) return false;
        var cash = await CashCodeAsync(storeId, ct);
        return !string.IsNullOrWhiteSpace(cash) &&
               string.Equals(cash, paymentMethodCode, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Example: " cash " matches CashFunction after trimming; null or whitespace matches no role.
    /// </summary>
    public static bool Matches(string? defaultFunction, string role)
        => !string.IsNullOrWhiteSpace(defaultFunction) &&
           string.Equals(defaultFunction.Trim(), role, StringComparison.OrdinalIgnoreCase);
}
