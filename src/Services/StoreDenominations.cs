using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// A store's tenders as the synced mirror holds them: the stored code of a tender, its notes and
/// coins, and the store's cash tender.
/// </summary>
public static class StoreDenominations
{
    /// <summary>The tender's notes and coins in this store, smallest value first.</summary>
    public static async Task<List<DenominationOption>> ForTenderAsync(
        BraratiaDbContext db, string storeId, string tenderCode, CancellationToken ct = default)
    {
        var code = await TenderCodeAsync(db, storeId, tenderCode, ct);
        var rows = await db.Denominations.AsNoTracking()
            .Where(d => d.StoreId == storeId && d.PaymentMethodCode == code)
            .Select(d => new DenominationOption(d.PayValue, d.Description))
            .ToListAsync(ct);
        // SQLite cannot order by a decimal column, so the values are ordered here.
        return rows.OrderBy(d => d.PayValue).ToList();
    }

    /// <summary>
    /// The code as the store's payment method stores it; the sent code is matched ignoring case and
    /// surrounding spaces, and comes back trimmed when the store has no such method.
    /// </summary>
    public static async Task<string> TenderCodeAsync(
        BraratiaDbContext db, string storeId, string code, CancellationToken ct = default)
    {
        var trimmed = (code ?? string.Empty).Trim();
        var upper = trimmed.ToUpperInvariant();
        var stored = await db.StorePaymentMethods.AsNoTracking()
            .Where(m => m.StoreId == storeId && m.PaymentMethodCode.ToUpper() == upper)
            .Select(m => m.PaymentMethodCode)
            .FirstOrDefaultAsync(ct);
        return stored ?? trimmed;
    }

    /// <summary>The store's cash tender code, or "" when none of its methods has the Cash function.</summary>
    public static Task<string> CashCodeAsync(BraratiaDbContext db, string? storeId, CancellationToken ct = default)
        => new TenderRoleService(db).CashCodeAsync(storeId, ct);
}
