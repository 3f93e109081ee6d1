/*
 * Provides two UI bridge calls: one ends the Business Central session and clears the stored
 * company and connection state, the other reads one store's payment methods from the local
 * database and returns them as JSON. Both open a short-lived DI scope to reach the local settings
 * service or the database context, and the scope is disposed when the method returns. SignOut runs
 * its steps strictly in sequence and lets any exception propagate. GetPaymentMethodsForStore
 * catches every error instead.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

using BRARATIA.App.Configuration;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Services;

/// <summary>
/// Bridge exposed to the WebView2 UI.
/// All return values are JSON-serialized strings; the JS side JSON.parses them.
/// </summary>
public partial class BraratiaBridge
{
    /// <summary>Sign the user out of Dynamics 365 BC, clear the persisted company selection,
    /// and wipe the bc.* connection keys from local settings. Returns "{ ok: true }" on success.</summary>
    public async Task<string> SignOut()
    {
        await _authService.SignOutAsync();
        var current = _configService.GetCurrentOrDefault();
        // A non-destructive `with` copy nulls only the company id and name and keeps every other
        // BusinessCentral and config value.
        var cleared = current with { BusinessCentral = current.BusinessCentral with { CompanyId = null, CompanyName = null } };
        await _configService.SaveAsync(cleared);
        using var scope = _scopeFactory.CreateScope();
        var local = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
        // Keys are removed one at a time, so an exception here leaves this key and all later keys
        // in place.
        await local.RemoveAsync("bc.environmentName");
        await local.RemoveAsync("bc.selectedCompanyId");
        await local.RemoveAsync("bc.selectedCompanyName");
        await local.RemoveAsync("bc.companyCurrencyCode");
        await local.RemoveAsync("bc.signedInUserEmail");
        await local.RemoveAsync("bc.signedInUserName");
        await local.RemoveAsync("bc.lastConnectedAt");
        await local.RemoveAsync("bc.initialized");
        return JsonSerializer.Serialize(new { ok = true }, JsonOptions);
    }

    /// <summary>Payment methods for a store from the local cache.</summary>
    public async Task<string> GetPaymentMethodsForStore(string storeId)
    {
        // Any failure, including scope or query errors, returns an empty array. The UI therefore
        // sees the same result for an error as for a store with no methods.
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var local = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            // A blank storeId falls back to the currently resolved store. Otherwise the given id
            // passes through NormalizeCode.
            var currentStoreId = string.IsNullOrWhiteSpace(storeId) ? await ResolveCurrentStoreIdAsync(db, local) : NormalizeCode(storeId);
            // When no store can be resolved, the result is an empty JSON array rather than an
            // error.
            if (string.IsNullOrWhiteSpace(currentStoreId)) return JsonSerializer.Serialize(Array.Empty<object>(), JsonOptions);
            // The stored StoreId is upper-cased before the comparison. A row saved as "s01"
            // matches only when currentStoreId is "S01". The read-only query is ordered by code
            // and projected into the property names the JS side reads. RequireComment is exposed
            // as requireCommentOnPayment.
            var list = await db.StorePaymentMethods.AsNoTracking().Where(m => m.StoreId.ToUpper() == currentStoreId)
                .OrderBy(m => m.PaymentMethodCode).Select(m => new
                {
                    code = m.PaymentMethodCode,
                    description = m.Description,
                    overtender = m.Overtender,
                    maximumOvertender = m.MaximumOvertender,
                    changeTenderCode = m.ChangeTenderCode,
                    openCashDrawer = m.OpenCashDrawer,
                    storeCredit = m.StoreCredit,
                    surchargePct = m.SurchargePct,
                    balAccType = m.BalAccType,
                    balAccNo = m.BalAccNo,
                    allowReturn = m.AllowReturn,
                    defaultFunction = m.DefaultFunction,
                    requireCommentOnPayment = m.RequireComment,
                    commentPromptCaption = m.CommentPromptCaption,
                    allowForTenderDiscount = m.AllowForTenderDiscount,
                    currency = m.Currency,
                    enableSafeDrop = m.EnableSafeDrop,
                    enableBankDrop = m.EnableBankDrop,
                    allowForStartingAmount = m.AllowForStartingAmount,
                    allowForAddToDrawer = m.AllowForAddToDrawer,
                    allowForRemoveFromDrawer = m.AllowForRemoveFromDrawer,
                    allowForClosingAmount = m.AllowForClosingAmount,
                    countingRequired = m.CountingRequired
                }).ToListAsync();
            return JsonSerializer.Serialize(list, JsonOptions);
        }
        catch { return JsonSerializer.Serialize(Array.Empty<object>(), JsonOptions); }
    }
}
