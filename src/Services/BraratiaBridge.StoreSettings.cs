/*
 * Reads per-store settings from the database and returns each result as a JSON string built with
 * the shared JsonOptions. Each method opens its own DI scope to resolve a BraratiaDbContext, so
 * calls share no tracked state. The reconciliation method combines the first config row, the
 * store's enrollment, discrepancy reasons and counted payment methods into one object.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Services;

public partial class BraratiaBridge
{
    public async Task<string> GetEmailReceiptSettingsAsync(string storeId)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        var main = await db.SalesProfiles.FirstOrDefaultAsync(p => p.Store == storeId);
        var store = await db.Stores.FirstOrDefaultAsync(s => s.Id == storeId);
        // A missing sales profile or store yields false rather than an error.
        bool main_enabled = main?.EmailReceipt ?? false;
        bool template_exists = !string.IsNullOrWhiteSpace(store?.EmailTemplateCode);
        return JsonSerializer.Serialize(new { main_enabled, template_exists }, JsonOptions);
    }

    public async Task<string> GetReconciliationContextAsync(string storeId)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();

        // The normalized id is used only to match discrepancy reasons; enrollment and payment
        // methods compare the raw storeId.
        var normalizedStoreId = NormalizeCode(storeId);
        // No ordering is applied, so any single config row is taken; a null config gives not
        // enrolled, zero tolerance and false flags.
        var config = await db.ReconciliationConfigs.FirstOrDefaultAsync();
        // Because of short-circuiting, the enrollment query runs only when a config exists and
        // enables day-end reconciliation.
        var enrolled = config != null && config.EnableDayEndReconciliation &&
            await db.ReconciliationStoreEnrollments.AnyAsync(s => s.StoreId == storeId);

        // enrolled is part of the filter, so an unenrolled store gets an empty list; reasons with
        // an empty StoreId apply to every store.
        var reasons = await db.CashDiscrepancyReasons
            .Where(r => enrolled && !r.Blocked && (r.StoreId == string.Empty || r.StoreId == normalizedStoreId))
            .OrderBy(r => r.Code)
            .Select(r => new { code = r.Code, description = r.Description, appliesTo = r.AppliesTo })
            .ToListAsync();

        // When not enrolled, the payment-method query is skipped entirely.
        var methods = enrolled
            ? await db.StorePaymentMethods
                .AsNoTracking()
                .Where(m => m.StoreId == storeId && m.CountingRequired)
                .OrderBy(m => m.PaymentMethodCode)
                .ToListAsync()
            : new List<StorePaymentMethod>();

        var methodList = methods.Select(m => new
        {
            code = m.PaymentMethodCode,
            description = m.Description,
            isCash = TenderRoleService.Matches(m.DefaultFunction, "Cash")
        }).ToList();

        return JsonSerializer.Serialize(new
        {
            enrolled,
            overShortTolerance = config?.OverShortTolerance ?? 0m,
            discrepancyReasonCodeMandatory = config?.DiscrepancyReasonCodeMandatory ?? false,
            blockCloseOnDiscrepancy = config?.BlockCloseOnDiscrepancy ?? false,
            reasons,
            methods = methodList
        }, JsonOptions);
    }

    public async Task<string> GetNavlConfigAsync(string storeId)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var locations = await db.StoreFulfillmentLocations
                .Where(l => l.StoreId == storeId)
                .OrderBy(l => l.LocationCode)
                .Select(l => new { code = l.LocationCode, name = l.LocationName })
                .ToListAsync();
            return JsonSerializer.Serialize(locations, JsonOptions);
        }
        catch (Exception)
        {
            // Any exception, including one from scope creation, returns an empty JSON array, so a
            // failure looks the same as a store with no locations.
            return JsonSerializer.Serialize(Array.Empty<object>(), JsonOptions);
        }
    }
}
