using System.Text.Json;
using System.Text.Json.Serialization;
using BRARATIA.App.Configuration;
using Microsoft.Extensions.DependencyInjection;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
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

    /// <summary>
    /// Saves the customer form (the fields SearchCustomersAsync answers; <c>no</c> blank for a new
    /// customer) and returns at once with the customer's number on this till; the push to Business
    /// Central follows in the background, so a slow or offline BC never holds up the form.
    /// </summary>
    public async Task<string> SaveCustomerAsync(string customerJson, string? customerTemplateCode = null)
    {
        try
        {
            var form = JsonSerializer.Deserialize<BcCustomerDto>(customerJson, JsonOptions);
            if (form == null) return JsonSerializer.Serialize(new { success = false, error = "Invalid request" }, JsonOptions);
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var customer = await WritePendingCustomerToBcAsync(db, form, customerTemplateCode);
            var no = customer.No;
            StartPush(async sp =>
            {
                if (await sp.GetRequiredService<BraratiaDbContext>().Customers.FindAsync(no) is { } staged)
                    await sp.GetRequiredService<ICustomerPushService>().TryPushAsync(staged);
            });
            return JsonSerializer.Serialize(new { success = true, no, pendingOperation = customer.PendingOperation }, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
    }

    /// <summary>
    /// Saves a ship-to address of a customer (<c>customerNo</c> and <c>code</c> name it) and returns
    /// at once; the push follows in the background, and waits for a customer still pending create.
    /// </summary>
    public async Task<string> SaveShipToAddressAsync(string shipToJson)
    {
        try
        {
            var form = JsonSerializer.Deserialize<BcShipToAddressDto>(shipToJson, JsonOptions);
            if (form == null) return JsonSerializer.Serialize(new { success = false, error = "Invalid request" }, JsonOptions);
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var shipTo = await WritePendingShipToAsync(db, form);
            var id = shipTo.Id;
            StartPush(async sp =>
            {
                if (await sp.GetRequiredService<BraratiaDbContext>().ShipToAddresses.FindAsync(id) is { } staged)
                    await sp.GetRequiredService<IShipToPushService>().TryPushAsync(staged);
            });
            return JsonSerializer.Serialize(new { success = true, id, pendingOperation = shipTo.PendingOperation }, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
    }

    /// <summary>
    /// Stages the customer form for Business Central: a new customer gets a temporary No and its
    /// idempotency key and is marked Create; a known one is marked Update, unless its create is
    /// still pending, which then carries the edit.
    /// </summary>
    private static async Task<Customer> WritePendingCustomerToBcAsync(BraratiaDbContext db, BcCustomerDto form, string? customerTemplateCode)
    {
        var customer = await db.Customers.FindAsync(form.No);
        if (customer is null)
        {
            var key = Guid.NewGuid();
            customer = new Customer
            {
                No = "NEW-" + key.ToString("N")[..8].ToUpperInvariant(),
                IdempotencyKey = key.ToString(),
                PendingOperation = CustomerPushService.CreateOperation,
            };
            db.Customers.Add(customer);
        }
        else if (customer.PendingOperation != CustomerPushService.CreateOperation)
            customer.PendingOperation = CustomerPushService.UpdateOperation;

        customer.Name = form.Name;
        customer.Address = form.Address;
        customer.City = form.City;
        customer.PostCode = form.PostCode;
        customer.CountryRegion = form.CountryRegionCode;
        customer.PhoneNo = form.PhoneNo;
        customer.Email = form.Email;
        customer.VatRegistrationNo = form.VatRegistrationNo;
        customer.LocationCode = form.LocationCode;
        customer.CustomerTemplateCode = customerTemplateCode ?? customer.CustomerTemplateCode;
        customer.SystemModifiedAt = DateTime.UtcNow;
        await db.SaveChangesAsync();
        return customer;
    }

    /// <summary>
    /// Stages a ship-to address the same way: a new one is marked Create with its idempotency key,
    /// a known one Update unless its create is still pending.
    /// </summary>
    private static async Task<ShipToAddress> WritePendingShipToAsync(BraratiaDbContext db, BcShipToAddressDto form)
    {
        var shipTo = await db.ShipToAddresses.FirstOrDefaultAsync(a => a.CustomerNo == form.CustomerNo && a.Code == form.Code);
        if (shipTo is null)
        {
            shipTo = new ShipToAddress
            {
                CustomerNo = form.CustomerNo,
                Code = form.Code,
                PendingOperation = "Create",
                IdempotencyKey = Guid.NewGuid().ToString(),
            };
            db.ShipToAddresses.Add(shipTo);
        }
        else if (shipTo.PendingOperation != "Create")
            shipTo.PendingOperation = "Update";

        shipTo.Name = form.Name;
        shipTo.Address = form.Address;
        shipTo.City = form.City;
        shipTo.PostCode = form.PostCode;
        shipTo.CountryRegion = form.CountryRegionCode;
        shipTo.PhoneNo = form.PhoneNo;
        await db.SaveChangesAsync();
        return shipTo;
    }

    /// <summary>
    /// The push straight after a save: not awaited, in its own scope because the request's is
    /// disposed as soon as the save returns; the push leaves the record pending when it cannot go.
    /// </summary>
    private void StartPush(Func<IServiceProvider, Task> push)
    {
        _ = Task.Run(async () =>
        {
            try
            {
                using var scope = _scopeFactory.CreateScope();
                await push(scope.ServiceProvider);
            }
            catch { }
        });
    }

    public Task<string> CreateCustomerOrderAsync(string requestJson) => CustomerOrderCallAsync(s => s.CreateCustomerOrderAsync(requestJson));

    public Task<string> GetCustomerOrdersAsync(string storeId, int staffId, string searchQuery) =>
        CustomerOrderCallAsync(s => s.GetCustomerOrdersAsync(storeId, staffId, searchQuery));

    public Task<string> GetCustomerOrderDetailsAsync(string orderNo) => CustomerOrderCallAsync(s => s.GetCustomerOrderDetailsAsync(orderNo));

    public Task<string> SyncCustomerOrdersFromBcAsync(string storeId, int staffId = 0, string searchQuery = "") =>
        CustomerOrderCallAsync(s => s.SyncCustomerOrdersFromBcAsync(storeId, staffId, searchQuery));

    public Task<string> UpdateCustomerOrderAsync(string orderNo, string requestJson) => CustomerOrderCallAsync(s => s.UpdateCustomerOrderAsync(orderNo, requestJson));

    public Task<string> CancelCustomerOrderAsync(string orderNo) => CustomerOrderCallAsync(s => s.CancelCustomerOrderAsync(orderNo));

    public Task<string> AcceptCustomerOrderAsync(string orderNo) => CustomerOrderCallAsync(s => s.AcceptCustomerOrderAsync(orderNo));

    /// <summary>The lines are a JSON array of {lineNo, qtyToShip, qtyToInvoice}.</summary>
    public Task<string> ShipOrderLinesAsync(string orderNo, string linesJson) => CustomerOrderCallAsync(s => s.ShipOrderLinesAsync(orderNo, linesJson));

    public Task<string> InvoiceOrderLinesAsync(string orderNo, string linesJson) => CustomerOrderCallAsync(s => s.InvoiceOrderLinesAsync(orderNo, linesJson));

    public Task<string> ShipAndInvoiceOrderLinesAsync(string orderNo, string linesJson) =>
        CustomerOrderCallAsync(s => s.ShipAndInvoiceOrderLinesAsync(orderNo, linesJson));

    /// <summary>A deposit or installment on an order; shift, drawer and payment method as the payment page has them.</summary>
    public Task<string> PostInstallmentAsync(string orderNo, decimal amount, string? shiftId = null, string? drawerId = null, string? paymentMethodCode = null) =>
        CustomerOrderCallAsync(s => s.PostInstallmentAsync(orderNo, amount, shiftId ?? string.Empty, drawerId ?? string.Empty, paymentMethodCode));

    public Task<string> GetOpenInvoicesForOrderAsync(string orderNo) => CustomerOrderCallAsync(s => s.GetOpenInvoicesForOrderAsync(orderNo));

    public Task<string> PayCustomerOrderInvoiceAsync(string requestJson) => CustomerOrderCallAsync(s => s.PayCustomerOrderInvoiceAsync(requestJson));

    /// <summary>Whether the till refuses a payment of <paramref name="amount"/> ("Installment" or "Invoice Payment") before asking Business Central; error holds the refusal.</summary>
    public async Task<string> RefuseOrderPaymentAsync(string paymentKind, string documentNo, decimal amount)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var refusal = await scope.ServiceProvider.GetRequiredService<ICustomerOrderService>().RefuseOrderPaymentAsync(paymentKind, documentNo, amount);
            return JsonSerializer.Serialize(new { success = refusal is null, error = refusal }, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
    }

    /// <summary>
    /// One customer-order call in its own scope. The service answers the page's JSON itself; a
    /// failure it lets through comes back as success=false with the message.
    /// </summary>
    private async Task<string> CustomerOrderCallAsync(Func<ICustomerOrderService, Task<string>> call)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            return await call(scope.ServiceProvider.GetRequiredService<ICustomerOrderService>());
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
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
