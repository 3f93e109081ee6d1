using System.Text.Json;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Live;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>
/// Connecting a till to the ERP as the setup page drives it through BraratiaBridge: connect
/// with a tenant, choose a company, Sync now, choose a device, Sync now; on a Live till against the
/// ERP stand-in with the sign-in stand-in.
/// </summary>
public class ErpConnectTests
{
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    private static Task<string?> SettingAsync(LiveTill till, string key)
        => till.App.InScopeAsync(sp => sp.GetRequiredService<ILocalSettingsService>().GetAsync(key));

    /// <summary>The setup page's steps after the till has lost its connection; answers the last Sync now.</summary>
    private static async Task<JsonElement> SetUpAsync(BraratiaBridge bridge)
    {
        var connected = Json(await bridge.ConnectToBcAsync(LiveTill.TenantId, "Production"));
        Assert.True(connected.GetProperty("success").GetBoolean(), connected.ToString());
        var company = Assert.Single(connected.GetProperty("companies").EnumerateArray());
        Assert.Equal(LiveTill.CompanyId, company.GetProperty("id").GetString());
        await bridge.SetSelectedCompanyAsync(LiveTill.CompanyId, company.GetProperty("name").GetString()!);

        // The first Sync now downloads the device lists and stops for the device to be chosen.
        var first = Json(await bridge.RunSyncAsync());
        Assert.True(first.GetProperty("success").GetBoolean(), first.ToString());
        Assert.Contains(LiveTill.DeviceId, await bridge.GetPosDevicesAsync());
        Assert.True(Json(await bridge.SetSelectedDeviceAsync(LiveTill.DeviceId)).GetProperty("ok").GetBoolean());
        return Json(await bridge.RunSyncAsync());
    }

    private static async Task AssertSetUpAsync(LiveTill till, JsonElement sync)
    {
        Assert.True(sync.GetProperty("success").GetBoolean(), sync.ToString());
        var readiness = Json(await till.Get<BraratiaBridge>().GetSetupReadinessAsync());
        Assert.True(readiness.GetProperty("deviceBound").GetBoolean() && readiness.GetProperty("companySelected").GetBoolean()
            && readiness.GetProperty("firstSyncComplete").GetBoolean(), readiness.ToString());
    }

    [Fact]
    public async Task SignedOutTill_Connects_ListsTheCompanies_AndIsSetUp_AnEmptyOrOtherTenantIsRefused()
    {
        await using var till = await LiveTill.StartAsync(firstDownload: false);
        var bridge = till.Get<BraratiaBridge>();
        // No device chosen yet on this till.
        await till.App.InScopeAsync(sp => sp.GetRequiredService<ILocalSettingsService>().RemoveAsync("pos.deviceId"));
        await bridge.SignOut();
        // The connection poll now finds the signed-out till offline.
        Assert.False(await till.Get<IConnectivityService>().CheckNowAsync() is BcConnectionStatus.Connected);

        Assert.Equal(BraratiaBridge.TenantRequiredError, Json(await bridge.ConnectToBcAsync(" ", "Production")).GetProperty("error").GetString());
        Assert.Equal(BraratiaBridge.InvalidTenantError, Json(await bridge.ConnectToBcAsync("cronus.example", "Production")).GetProperty("error").GetString());
        Assert.Null(till.Get<IBcAuthService>().CurrentUser);

        await AssertSetUpAsync(till, await SetUpAsync(bridge));
        Assert.Equal(LiveTill.UserEmail, await SettingAsync(till, "bc.signedInUserEmail"));
        Assert.Equal(LiveTill.TenantId, await SettingAsync(till, "bc.tenantId"));
        Assert.NotNull(await SettingAsync(till, "bc.lastConnectedAt"));
    }

    [Fact]
    public async Task AnotherEnvironment_IsSwitchedTo_UnlessAnotherTillHoldsIt()
    {
        await using var till = await LiveTill.StartAsync(firstDownload: false);
        var bridge = till.Get<BraratiaBridge>();
        var held = "Held-" + Guid.NewGuid().ToString("N");
        using (SingleInstanceGuard.Acquire(ConfigService.EnvironmentSlug(held)))
            Assert.Equal(BraratiaBridge.EnvironmentInUseError,
                Json(await bridge.ConnectToBcAsync(LiveTill.TenantId, held)).GetProperty("error").GetString());
        Assert.Equal("production", till.App.Slot.CurrentSlug);

        var sandbox = "Sandbox-" + Guid.NewGuid().ToString("N");
        var reply = Json(await bridge.ConnectToBcAsync(LiveTill.TenantId, sandbox));

        Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
        Assert.Equal(ConfigService.EnvironmentSlug(sandbox), till.App.Slot.CurrentSlug);
        Assert.Equal(sandbox, till.App.Config.GetCurrentOrDefault().BusinessCentral.EnvironmentName);
        // The sign-in is recorded in the new environment's own database.
        Assert.Equal(LiveTill.TenantId, await SettingAsync(till, "bc.tenantId"));
    }

    [Fact]
    public async Task AfterRestartSetup_TheTillIsSetUpAgain()
    {
        await using var till = await LiveTill.StartAsync();
        var bridge = till.Get<BraratiaBridge>();
        Assert.True(Json(await bridge.RestartSetupAsync()).GetProperty("success").GetBoolean());

        await AssertSetUpAsync(till, await SetUpAsync(bridge));
    }
}
