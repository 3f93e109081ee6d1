/*
 * Follows one new customer through the bridge on a LiveTill. The customer is saved with a pending
 * Create and pushed in the background until the till's search shows the ERP's number. A ship-to
 * address is then saved and reaches the ERP with the till's SystemId. Finally a rename is saved as
 * a pending Update and is checked in the ERP. Because pushes run in the background, the checks
 * poll with LiveTill.EventuallyAsync.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Live;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>Customers through the bridge on a Live till against the ERP stand-in.</summary>
public class CustomerTests
{
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    [Fact]
    public async Task NewCustomer_IsSavedPushedAndTakesTheErpNumber_WithItsShipTo_ThenAnUpdateLandsInTheErp()
    {
        await using var till = await LiveTill.StartAsync();
        var bridge = till.Get<BraratiaBridge>();
        // Customer members without braces, so the same text can be wrapped alone for the create or
        // after a "no" member for the update.
        const string form = """ "name":"Lena Gruber","address":"Herrengasse 1","city":"Graz","postCode":"8010","countryRegionCode":"AT","email":"lena@example.com" """;

        // "RETAIL" is the customer template, and it shows up as customerTemplateCode on the ERP
        // row.
        var saved = Json(await bridge.SaveCustomerAsync("{" + form + "}", "RETAIL"));
        Assert.Equal("Create", saved.GetProperty("pendingOperation").GetString());
        // The form has the till's own number at once; the push in the background renumbers it with the ERP's.
        string ErpNo() => till.Erp.Data.Rows("posCustomers").SingleOrDefault()?["no"]?.GetValue<string>() ?? "-";
        async Task<string?> TillNo() => Json(await bridge.SearchCustomersAsync("name", "Lena")).GetProperty("data")
            .EnumerateArray().Select(c => c.GetProperty("no").GetString()).SingleOrDefault();
        Assert.True(await LiveTill.EventuallyAsync(async () => await TillNo() == ErpNo()));
        var erp = Assert.Single(till.Erp.Data.Rows("posCustomers"));
        // The number the save returned differs from the ERP's, which shows the renumbering.
        Assert.NotEqual(saved.GetProperty("no").GetString(), ErpNo());
        Assert.Equal(("Lena Gruber", "Graz", "RETAIL"), ((string?)erp["name"], (string?)erp["city"], (string?)erp["customerTemplateCode"]));

        // The ship-to address is keyed to the ERP's number, with code HOME.
        Json(await bridge.SaveShipToAddressAsync($$"""{"customerNo":"{{ErpNo()}}","code":"HOME","name":"Lena Gruber","address":"Sporgasse 5","city":"Graz","postCode":"8010","countryRegionCode":"AT"}"""));
        Guid? shipToId = null;
        Assert.True(await LiveTill.EventuallyAsync(async () =>
        {
            await till.App.InScopeAsync(async sp => shipToId = (await sp.GetRequiredService<BraratiaDbContext>().ShipToAddresses.SingleAsync()).SystemId);
            return shipToId is not null;
        }));
        var erpShipTo = Assert.Single(till.Erp.Data.Rows("posCustomerShipTo"));
        // The ERP's systemId equals the SystemId of the local ship-to row.
        Assert.Equal((ErpNo(), "HOME", "Sporgasse 5", shipToId.ToString()),
            ((string?)erpShipTo["customerNo"], (string?)erpShipTo["code"], (string?)erpShipTo["address"], (string?)erpShipTo["systemId"]));

        // The update names the ERP's number and changes the surname through Replace on the shared
        // form text.
        var updated = Json(await bridge.SaveCustomerAsync("{\"no\":\"" + ErpNo() + "\"," + form.Replace("Gruber", "Huber") + "}"));
        Assert.Equal("Update", updated.GetProperty("pendingOperation").GetString());
        Assert.True(await LiveTill.EventuallyAsync(() => Task.FromResult((string?)till.Erp.Data.Rows("posCustomers").Single()["name"] == "Lena Huber")));
    }
}
