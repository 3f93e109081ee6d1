using System.Text.Json;
using System.Text.Json.Serialization;
using BRARATIA.App.Configuration;
using Microsoft.Extensions.DependencyInjection;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Web.WebView2.Wpf;

namespace BRARATIA.App.Services;

public partial class BraratiaBridge
{
    /// <summary>Search customers in the local customer table with a LIKE filter. No BC API call.</summary>
    public async Task<string> SearchCustomersAsync(string? filterField, string? filterValue)
    {
        // Any failure is turned into a Success=false payload with an empty Data array, so the web
        // page always gets parseable JSON.
        try
        {
            // Null and whitespace-only input return an empty list without opening the database.
            var q = (filterValue ?? string.Empty).Trim();
            if (q.Length == 0)
                return JsonSerializer.Serialize(new { Success = true, Data = Array.Empty<object>() }, JsonOptions);
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();

            // Escape LIKE wildcards so user input is literal; pattern is %value%
            var escaped = q.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
            // For input "a_b" the pattern is "%a\_b%", a substring match where the underscore is
            // literal.
            var likePattern = "%" + escaped + "%";

            // Unknown or null field names fall back to matching on Name.
            var query = filterField switch
            {
                "no" => db.Customers.Where(c => EF.Functions.Like(c.No, likePattern, "\\")),
                "email" => db.Customers.Where(c => c.Email != null && EF.Functions.Like(c.Email!, likePattern, "\\")),
                "phoneNo" => db.Customers.Where(c => c.PhoneNo != null && EF.Functions.Like(c.PhoneNo!, likePattern, "\\")),
                _ => db.Customers.Where(c => EF.Functions.Like(c.Name, likePattern, "\\"))
            };

            // Every match is returned; no row limit is applied.
            var list = await query
                .OrderBy(c => c.Name)
                .Select(c => new
                {
                    systemId = c.SystemId,
                    no = c.No,
                    name = c.Name,
                    address = c.Address,
                    city = c.City,
                    postCode = c.PostCode,
                    countryRegionCode = c.CountryRegion,
                    phoneNo = c.PhoneNo,
                    email = c.Email,
                    vatRegistrationNo = c.VatRegistrationNo
                })
                .ToListAsync();

            return JsonSerializer.Serialize(new { Success = true, Data = list }, JsonOptions);
        }
        catch (Exception ex)
        {
            // Only the exception message reaches the page.
            return JsonSerializer.Serialize(new { Success = false, Error = ex.Message, Data = Array.Empty<object>() }, JsonOptions);
        }
    }

    /// <summary>Store the chosen BC company in local settings and config, together with its currency code and environment name.</summary>
    public async Task<string> SetSelectedCompanyAsync(string companyId, string companyName)
    {
        // Company id and name are stored before the currency lookup, so they persist even if that
        // lookup fails.
        using var scope = _scopeFactory.CreateScope();
        var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
        await settings.SetAsync("bc.selectedCompanyId", companyId);
        await settings.SetAsync("bc.selectedCompanyName", companyName);

        var bc = scope.ServiceProvider.GetRequiredService<IBcApiClient>();
        // A failed or empty currency lookup leaves any earlier stored currency code in place and
        // does not stop the save.
        try
        {
            var currency = await bc.GetCompanyCurrencyAsync(companyId);
            if (currency.Success && !string.IsNullOrWhiteSpace(currency.Data))
                await settings.SetAsync("bc.companyCurrencyCode", currency.Data);
        }
        catch
        {
        }

        var current = _configService.GetCurrentOrDefault();
        // The record is copied with only CompanyId and CompanyName replaced; other settings are
        // kept.
        var updated = current with
        {
            BusinessCentral = current.BusinessCentral with { CompanyId = companyId, CompanyName = companyName }
        };
        await _configService.SaveAsync(updated);
        // The environment name is taken from the config just saved, keeping settings and config in
        // step.
        await settings.SetAsync("bc.environmentName", updated.BusinessCentral.EnvironmentName);

        return JsonSerializer.Serialize(new { Success = true }, JsonOptions);
    }
}
