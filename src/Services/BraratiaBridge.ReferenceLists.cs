/*
 * Reads three reference lists from the database (card types, customer templates and country
 * regions) and returns each one as a JSON array string. Every method opens its own service scope
 * to resolve a BraratiaDbContext and projects the rows into anonymous objects. It then serializes
 * them with the shared JsonOptions.
 */
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Services;

public partial class BraratiaBridge
{
    /// <summary>
    /// Returns only active card types for one store and payment method, ordered by code. If nothing
    /// matches, the result is an empty JSON array.
    /// </summary>
    public async Task<string> GetCardTypesAsync(string storeId, string paymentMethodCode)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        // Both inputs pass through NormalizeCode before the comparison, so rows match only when
        // their stored value equals the normalized form.
        var normalizedStoreId = NormalizeCode(storeId);
        var normalizedPaymentMethodCode = NormalizeCode(paymentMethodCode);

        var list = await db.CardTypes.AsNoTracking()
            .Where(c => c.StoreId == normalizedStoreId && c.PaymentMethodCode == normalizedPaymentMethodCode && c.IsActive)
            .OrderBy(c => c.Code)
            .Select(c => new { code = c.Code, description = c.Description })
            .ToListAsync();

        return JsonSerializer.Serialize(list, JsonOptions);
    }

    /// <summary>
    /// Get customer templates (for customer type selection).
    /// </summary>
    public async Task<string> GetCustomerTemplatesAsync()
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();

        // Unlike card types, no IsActive filter or store filter applies here, so every template is
        // returned, sorted by description.
        var list = await db.CustomerTemplates
            .OrderBy(t => t.Description)
            .Select(t => new
            {
                code = t.Code,
                description = t.Description,
                taxRegistrationIdMandatory = t.TaxRegistrationIdMandatory
            })
            .ToListAsync();

        return JsonSerializer.Serialize(list, JsonOptions);
    }

    public async Task<string> GetCountryRegionsAsync()
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();

        // Every region is returned, sorted by name rather than code.
        var list = await db.CountryRegions
            .OrderBy(c => c.Name)
            .Select(c => new { code = c.Code, name = c.Name })
            .ToListAsync();

        return JsonSerializer.Serialize(list, JsonOptions);
    }
}
