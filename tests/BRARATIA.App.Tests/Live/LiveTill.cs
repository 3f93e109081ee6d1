using BRARATIA.App.Services;
using BRARATIA.App.Services.Sync;
using BRARATIA.App.Tests.Support;
using BRARATIA.Stubs.SignIn;
using ErpStandIn;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Tests.Live;

/// <summary>
/// A till in Live mode against the ERP stand-in started on Live/erp-data.json: the till's own
/// config.json points BusinessCentral.BaseUrl at the stand-in, the sign-in stand-in replaces
/// BcAuthService, the company and the device are chosen as setup chooses them, and the first
/// download has run (unless firstDownload is false).
/// </summary>
internal sealed class LiveTill : IAsyncDisposable
{
    public const string CompanyId = "5d1c0a3e-2f4b-4c7e-9a61-0b7d3c2e8f10";
    public const string TenantId = "7a3f5c2e-1b4d-4e6f-8a9b-0c1d2e3f4a5b";
    public const string UserEmail = "anna.berger@cronus.example";
    public const string DeviceId = "T1";

    private LiveTill(ErpServer erp, TestApp app)
    {
        Erp = erp;
        App = app;
    }

    public ErpServer Erp { get; }
    public TestApp App { get; }
    public InitialSyncOutcome FirstDownload { get; private set; } = null!;

    /// <param name="token">The bearer token the sign-in hands out; the one the ERP accepts when null.</param>
    public static async Task<LiveTill> StartAsync(bool firstDownload = true, string? token = null)
    {
        var erp = ErpServer.Start(Path.Combine(AppContext.BaseDirectory, "Live", "erp-data.json"));
        var signIn = new SignInStandIn(token ?? erp.AcceptedToken, new BcSignedInUser(UserEmail, "Anna Berger", TenantId));
        var app = await TestApp.StartAsync(dev: false,
            config: c => c with
            {
                AzureAd = c.AzureAd with { TenantId = TenantId, ClientId = "0f4e8d2c-6b1a-4c3e-9d7f-2a5b8c1e4d6f" },
                BusinessCentral = c.BusinessCentral with { BaseUrl = erp.BaseUrl, EnvironmentName = "Production", CompanyId = CompanyId, CompanyName = "CRONUS AT" },
            },
            replace: services => services.AddSingleton<IBcAuthService>(signIn));
        var till = new LiveTill(erp, app);

        await app.InScopeAsync(async sp =>
        {
            var settings = sp.GetRequiredService<ILocalSettingsService>();
            await settings.SetAsync("bc.selectedCompanyId", CompanyId);
            await settings.SetAsync("bc.signedInUserEmail", UserEmail);
            await settings.SetAsync("pos.deviceId", DeviceId);
        });
        await app.Services.GetRequiredService<IConnectivityService>().CheckNowAsync();
        if (firstDownload) till.FirstDownload = await app.Services.GetRequiredService<IInitialSyncService>().RunAsync();
        return till;
    }

    public T Get<T>() where T : notnull => App.Services.GetRequiredService<T>();

    /// <summary>
    /// Waits until <paramref name="done"/> holds, up to 60 s: a drain's run pulls every due list
    /// (the master data in pages of two) before it uploads, which takes long while the whole suite runs.
    /// </summary>
    public static async Task<bool> EventuallyAsync(Func<Task<bool>> done)
    {
        for (var waited = 0; waited < 60_000; waited += 100)
        {
            if (await done()) return true;
            await Task.Delay(100);
        }
        return false;
    }

    public async ValueTask DisposeAsync()
    {
        await App.DisposeAsync();
        Erp.Dispose();
    }
}
