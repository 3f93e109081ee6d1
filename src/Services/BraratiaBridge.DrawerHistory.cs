/*
 * Builds a store's drawer history as a JSON string for the WebView2 frontend.
 * GetDrawerHistoryAsync first resolves the cash tender code. In one short-lived scope it then
 * reads shifts, payment method descriptions, local drawer entries and completed transactions. It
 * adds sales derived from those transactions to the local entries and, when a company is selected,
 * fetches BC drawer history through the API client. Both sources are merged by
 * DrawerHistoryMerger, with local data filtered by the local shift key and BC data by the BC shift
 * code.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Services;

/// <summary>
/// Brücke zwischen dem WebView2-Frontend (ui/) und den nativen Services.
///
/// Aufruf im Frontend: window.braratia.<Methode>(...)
/// COM-Sichtbarkeit ist Voraussetzung für WebView2.AddHostObjectToScript.
/// Nur JSON-serialisierbare Rückgabewerte verwenden (keine Entity-Navigationseigenschaften).
/// </summary>
public partial class BraratiaBridge
{
    public async Task<string> ResolveCashCodeAsync(string storeId)
    {
        // A fresh scope gives this entry point its own DbContext, while the internal overload lets
        // callers reuse a context they already hold.
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        return await ResolveCashCodeAsync(db, storeId);
    }

    /// <summary>
    /// The store's cash tender: the first of its payment methods whose default function is Cash,
    /// or "" when it has none.
    /// </summary>
    internal static Task<string> ResolveCashCodeAsync(BraratiaDbContext db, string storeId)
        => StoreDenominations.CashCodeAsync(db, storeId);

    /// <summary>
    /// Schichthistorie: BC-Zeilen (DrawerHistory) kombiniert mit lokalen Schubladen-Ein-/Auszahlungen
    /// (LocalDrawerEntries).
    /// </summary>
    public async Task<string> GetDrawerHistoryAsync(string storeId, string shiftId, string drawerId)
    {
        var cashCode = await ResolveCashCodeAsync(storeId);

        // Both keys start as the raw input, so a shift id matching no stored shift still filters
        // local and BC data by the value sent.
        string localShiftId = shiftId;
        string bcShiftCode = shiftId;

        string? companyId;
        Dictionary<string, Shift> shiftsByLocalId;
        Dictionary<string, string> paymentMethods;
        List<LocalDrawerEntry> localDrawerEntries;
        List<RetailTransaction> transactions;
        using (var scope = _scopeFactory.CreateScope())
        {
            var localSettings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            companyId = await localSettings.GetAsync("bc.selectedCompanyId");
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();

            shiftsByLocalId = await db.Shifts.Where(s => s.StoreId == storeId)
                .ToDictionaryAsync(s => s.ShiftId);
            if (!string.IsNullOrWhiteSpace(shiftId))
            {
                // Frontend sendet entweder den Lokal-Schlüssel (Guid) oder den BC-ShiftCode
                var currentShift = shiftsByLocalId.Values.FirstOrDefault(s => s.ShiftId == shiftId || s.BcShiftCode == shiftId);
                if (currentShift != null)
                {
                    localShiftId = currentShift.ShiftId; // immer der lokale Schlüssel
                    // Falls back to the local key when the shift has no BC code; for example,
                    // shift "abc" with an empty BcShiftCode filters BC rows by "abc".
                    bcShiftCode = !string.IsNullOrWhiteSpace(currentShift.BcShiftCode) ? currentShift.BcShiftCode : currentShift.ShiftId;
                }
            }

            var methodNames = await db.StorePaymentMethods.Where(m => m.StoreId == storeId)
                .Select(m => new { m.PaymentMethodCode, m.Description })
                .ToListAsync();
            // Grouping case-insensitively keeps the first description per code, so codes like
            // "CASH" and "cash" do not make ToDictionary throw on a duplicate key.
            paymentMethods = methodNames.GroupBy(m => m.PaymentMethodCode, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First().Description ?? string.Empty, StringComparer.OrdinalIgnoreCase);

            var drawerQuery = db.LocalDrawerEntries
                .Where(e => e.StoreId == storeId)
                .Where(e => string.IsNullOrEmpty(drawerId) || e.DrawerId == drawerId || e.DrawerId == storeId);
            // Without a shift id, entries from all shifts of the store are returned.
            if (!string.IsNullOrEmpty(shiftId))
            {
                drawerQuery = drawerQuery.Where(e => e.ShiftNo == localShiftId);
            }
            localDrawerEntries = await drawerQuery.OrderByDescending(e => e.CreatedAt).ToListAsync();

            var txQuery = db.RetailTransactions
                .Include(t => t.Payments)
                .Where(t => t.StoreId == storeId && t.PosStatus == PosStatus.Completed);
            if (!string.IsNullOrEmpty(shiftId))
            {
                txQuery = txQuery.Where(t => t.ShiftId == localShiftId);
            }
            transactions = await txQuery.ToListAsync();
        }

        // This runs after the scope is disposed and works only on the lists already loaded.
        localDrawerEntries = DrawerHistoryMerger.WithSalesFromTransactions(localDrawerEntries, transactions, cashCode, drawerId);

        IReadOnlyList<BcDrawerHistoryDto>? apiEntries = null;
        // Without a selected company, or when the API call fails, apiEntries stays null and the
        // history comes only from local data.
        if (!string.IsNullOrEmpty(companyId))
        {
            using var s2 = _scopeFactory.CreateScope();
            var api = s2.ServiceProvider.GetRequiredService<IBcApiClient>();
            var apiResult = await api.GetDrawerHistoryAsync(companyId, storeId, drawerId, bcShiftCode, default);
            if (apiResult.Success && apiResult.Data != null)
            {
                // The result is narrowed to the BC shift code case-insensitively, even though that
                // code was already passed to the API.
                apiEntries = string.IsNullOrEmpty(shiftId)
                    ? apiResult.Data
                    : apiResult.Data.Where(e => string.Equals(e.ShiftNo, bcShiftCode, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        // The delegate maps a local shift key to its BC shift code, returns the key unchanged when
        // it is unknown or lacks a BC code, and returns null for null.
        var merged = DrawerHistoryMerger.Merge(localDrawerEntries, apiEntries, transactions, paymentMethods,
            shiftKey => shiftKey != null && shiftsByLocalId.TryGetValue(shiftKey, out var shift) && !string.IsNullOrWhiteSpace(shift.BcShiftCode)
                ? shift.BcShiftCode
                : shiftKey);
        return JsonSerializer.Serialize(merged, JsonOptions);
    }
}
