/*
 * Tests setup flows end to end through BraratiaBridge on a LiveTill. Each test starts a till,
 * calls bridge methods that answer with JSON strings, and checks the reply together with local
 * settings, configuration, the local database and the rows the test ERP holds. The helpers parse
 * replies, read single settings in a fresh service scope and reduce readiness to a tuple. The
 * tests cover choosing a company and disconnecting, restarting setup, and binding the till to a
 * device that the ERP lists, including its registration.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Live;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>
/// The ERP connection and the device setup, as the setup screen drives them through
/// BraratiaBridge, on a Live till against the ERP stand-in with the sign-in stand-in signed in.
/// </summary>
public class ConnectionAndDeviceTests
{
    /// <summary>
    /// The parsed root element is returned without disposing its JsonDocument, so the element stays
    /// readable for the whole test.
    /// </summary>
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    /// <summary>
    /// Resolves the settings service in a new scope on each call, so it reads the stored value at
    /// that moment. Null means the key is absent.
    /// </summary>
    private static Task<string?> SettingAsync(LiveTill till, string key)
        => till.App.InScopeAsync(sp => sp.GetRequiredService<ILocalSettingsService>().GetAsync(key));

    /// <summary>
    /// Reduces the readiness reply to (device bound, company selected, first sync complete), in
    /// that order, so tests can compare it with tuple literals.
    /// </summary>
    private static async Task<(bool Device, bool Company, bool FirstSync)> ReadinessAsync(BraratiaBridge bridge)
    {
        var r = Json(await bridge.GetSetupReadinessAsync());
        return (r.GetProperty("deviceBound").GetBoolean(), r.GetProperty("companySelected").GetBoolean(),
            r.GetProperty("firstSyncComplete").GetBoolean());
    }

    [Fact]
    public async Task ChosenCompany_IsKeptWithItsCurrency_AndDisconnect_SignsOutAndForgetsIt()
    {
        // Started without the first download, so choosing a company is the first step.
        await using var till = await LiveTill.StartAsync(firstDownload: false);
        var bridge = till.Get<BraratiaBridge>();

        // Choosing a company also stores its name and, from the ERP, its currency code and
        // environment, and writes its id into the configuration.
        var chosen = Json(await bridge.SetSelectedCompanyAsync(LiveTill.CompanyId, "CRONUS AT"));
        Assert.True(chosen.GetProperty("success").GetBoolean());
        Assert.Equal("CRONUS AT", await SettingAsync(till, "bc.selectedCompanyName"));
        Assert.Equal("EUR", await SettingAsync(till, "bc.companyCurrencyCode"));
        Assert.Equal("Production", await SettingAsync(till, "bc.environmentName"));
        Assert.Equal(LiveTill.CompanyId, till.App.Config.GetCurrentOrDefault().BusinessCentral.CompanyId);

        // Disconnecting signs out and clears the company and signed-in user settings and the
        // configured CompanyId, but keeps BaseUrl pointing at the same ERP.
        var disconnected = Json(await bridge.DisconnectFromBcAsync());

        Assert.True(disconnected.GetProperty("success").GetBoolean());
        Assert.Null(till.Get<IBcAuthService>().CurrentUser);
        Assert.Null(await SettingAsync(till, "bc.selectedCompanyId"));
        Assert.Null(await SettingAsync(till, "bc.signedInUserEmail"));
        var bc = till.App.Config.GetCurrentOrDefault().BusinessCentral;
        Assert.Null(bc.CompanyId);
        Assert.Equal(till.Erp.BaseUrl, bc.BaseUrl);
        // Company readiness follows the cleared selection.
        Assert.False((await ReadinessAsync(bridge)).Company);
        // Signed out, the till no longer reaches the ERP.
        var companies = await till.App.InScopeAsync(sp => sp.GetRequiredService<IBcApiClient>().GetCompaniesAsync());
        Assert.False(companies.Success);
    }

    [Fact]
    public async Task RestartSetup_ClearsTheDownloadAndTheBinding_ThenDisconnects()
    {
        // The default start downloads and binds, so all three readiness flags begin true.
        await using var till = await LiveTill.StartAsync();
        var bridge = till.Get<BraratiaBridge>();
        Assert.Equal((true, true, true), await ReadinessAsync(bridge));

        var reply = Json(await bridge.RestartSetupAsync());

        // The reply is passed as the assertion message, so a failure shows what the bridge said.
        Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
        Assert.Equal((false, false, false), await ReadinessAsync(bridge));
        Assert.Null(till.Get<IBcAuthService>().CurrentUser);
        // Besides signing out, the restart empties the downloaded stores, items and devices from
        // the local database.
        await till.App.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            Assert.False(await db.Stores.AnyAsync());
            Assert.False(await db.Items.AnyAsync());
            Assert.False(await db.PosDevices.AnyAsync());
        });
    }

    [Fact]
    public async Task BindingAListedDevice_BindsTheTill_AndRegistersItWithTheErp()
    {
        await using var till = await LiveTill.StartAsync();
        var bridge = till.Get<BraratiaBridge>();
        // A till that has downloaded but not yet been bound.
        await till.App.InScopeAsync(sp => sp.GetRequiredService<ILocalSettingsService>().RemoveAsync("pos.deviceId"));

        // The device list from the downloaded data, each entry reduced to its id and store name;
        // their order is part of the check.
        var devices = Json(await bridge.GetPosDevicesAsync()).EnumerateArray()
            .Select(d => (d.GetProperty("deviceId").GetString(), d.GetProperty("storeName").GetString())).ToList();
        Assert.Equal(new[] { ("T1", "Graz Main Street"), ("T2", "Linz Harbour") }, devices);
        Assert.False((await ReadinessAsync(bridge)).Device);
        // With no device bound, the registration state is not known.
        Assert.False(Json(await bridge.GetDeviceRegistrationStateAsync()).GetProperty("known").GetBoolean());

        // An id the ERP does not list is refused and binds nothing.
        Assert.False(Json(await bridge.SetSelectedDeviceAsync("T9")).GetProperty("ok").GetBoolean());
        Assert.False((await ReadinessAsync(bridge)).Device);

        // A device the ERP's registry lacks registers itself, pending approval.
        Assert.True(Json(await bridge.SetSelectedDeviceAsync("T2")).GetProperty("ok").GetBoolean());
        Assert.Equal("T2", await SettingAsync(till, "pos.deviceId"));
        Assert.True((await ReadinessAsync(bridge)).Device);
        // Exactly one registry row for T2, created with Pending approval.
        var registered = Assert.Single(till.Erp.Data.Rows("deviceRegisters"), r => (string?)r["deviceId"] == "T2");
        Assert.Equal("Pending", (string?)registered["approvalStatus"]);
        var pending = Json(await bridge.GetDeviceRegistrationStateAsync());
        // Known and registered, but not yet approved.
        Assert.True(pending.GetProperty("known").GetBoolean() && pending.GetProperty("registered").GetBoolean());
        Assert.False(pending.GetProperty("approved").GetBoolean());

        // A device already in the registry checks in and takes its approval from there.
        Assert.True(Json(await bridge.SetSelectedDeviceAsync("T1")).GetProperty("ok").GetBoolean());
        var approved = Json(await bridge.GetDeviceRegistrationStateAsync());
        Assert.True(approved.GetProperty("approved").GetBoolean());
        Assert.Equal("Approved", approved.GetProperty("approvalStatus").GetString());
        // Choosing T1 adds no row: the count stays at two, T1's existing row plus T2's. T1's
        // lastSeenDateTime is set, showing the check-in updated that existing row.
        Assert.Equal(2, till.Erp.Data.Rows("deviceRegisters").Count);
        Assert.NotNull(till.Erp.Data.Rows("deviceRegisters").Single(r => (string?)r["deviceId"] == "T1")["lastSeenDateTime"]);
    }
}
