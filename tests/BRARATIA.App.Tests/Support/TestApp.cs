using BRARATIA.App;
using BRARATIA.App.Configuration;
using BRARATIA.App.Data;
using BRARATIA.App.Services;
using BRARATIA.App.Services.Sync;
using BRARATIA.Stubs.PrintDevice;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Serilog;

namespace BRARATIA.App.Tests.Support;

/// <summary>
/// The program as App.OnStartup joins it, on a fresh temp folder: a ConfigService rooted there
/// (appsettings "BcEnvironment" Dev or Live), the instance guard and slot, the host built through
/// <see cref="AppServices.Configure"/> with the folder print device from stubs/ in place of the WPF
/// one, then the database bootstrap, the first-download backfill, DevSeed (Dev only), the expired
/// suspend sweep and the receipt paper settings. The host is built but not started (no hosted
/// service runs); call <c>Host.StartAsync()</c> for that.
/// </summary>
public sealed class TestApp : IAsyncDisposable
{
    private TestApp(string root, ConfigService config, EnvironmentInstanceSlot slot, IHost host, FolderReceiptPrintDevice printer)
    {
        Root = root;
        Config = config;
        Slot = slot;
        Host = host;
        Printer = printer;
    }

    /// <summary>The temp folder standing in for the shared root (%LOCALAPPDATA%\BRARATIA).</summary>
    public string Root { get; }
    public ConfigService Config { get; }
    public EnvironmentInstanceSlot Slot { get; }
    public IHost Host { get; }
    public IServiceProvider Services => Host.Services;
    /// <summary>Receives every printed page as a PNG in <c>Printer.Folder</c>.</summary>
    public FolderReceiptPrintDevice Printer { get; }

    /// <param name="dev">appsettings "BcEnvironment": "Dev" (offline, DevSeed) or "Live".</param>
    /// <param name="config">Changes the default config before the start reads it (e.g. the ERP stand-in's BaseUrl).</param>
    /// <param name="validate">Builds the host with ValidateOnBuild and ValidateScopes.</param>
    /// <param name="replace">Registers stand-ins over the program's services (e.g. the sign-in stand-in for IBcAuthService).</param>
    public static async Task<TestApp> StartAsync(bool dev = true, Func<BraratiaConfig, BraratiaConfig>? config = null, bool validate = false,
        Action<IServiceCollection>? replace = null)
    {
        var root = Path.Combine(Path.GetTempPath(), "braratia-tests", Guid.NewGuid().ToString("N"));
        var configService = await NewConfigServiceAsync(root, dev, config);

        var appRoot = configService.LocalAppRoot;
        var envKey = Path.GetFileName(appRoot);
        var guard = SingleInstanceGuard.Acquire(envKey);
        await configService.MigrateLegacyLayoutAsync();
        Directory.CreateDirectory(appRoot);

        var dbPath = configService.DatabasePath;
        var dbFactory = new EnvironmentDbContextFactory(dbPath);
        var instanceSlot = new EnvironmentInstanceSlot(guard, envKey);
        var printer = new FolderReceiptPrintDevice(Path.Combine(root, "printer"));

        var host = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder()
            // Many hosts run side by side in a test run: no file watcher each.
            .ConfigureHostConfiguration(c => c.AddInMemoryCollection([new("hostBuilder:reloadConfigOnChange", "false")]))
            .UseSerilog()
            .UseDefaultServiceProvider(o =>
            {
                o.ValidateOnBuild = validate;
                o.ValidateScopes = validate;
            })
            .ConfigureServices((context, services) =>
            {
                AppServices.Configure(services, dbFactory, configService, instanceSlot);
                services.AddSingleton<IReceiptPrintDevice>(printer);
                replace?.Invoke(services);
            })
            .Build();
        var app = new TestApp(root, configService, instanceSlot, host, printer);

        await new DatabaseBootstrapper(dbPath, dbFactory.ActiveOptions,
            host.Services.GetRequiredService<ILoggerFactory>().CreateLogger<DatabaseBootstrapper>(),
            backupDirectory: Path.Combine(appRoot, "backups")).RunAsync();
        try { await host.Services.GetRequiredService<IInitialSyncService>().BackfillOpenGateAsync(); }
        catch (Exception) { /* App only logs this too */ }

        await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            if (configService.IsDevMode)
                await DevSeed.SeedAsync(db, NullLogger.Instance);
            try { await sp.GetRequiredService<ISuspendService>().ExpireOldSuspendsAsync(); }
            catch (Exception) { /* App only logs this too */ }
            await ReceiptPaperSettings.ApplyAsync(db, CancellationToken.None);
        });
        return app;
    }

    /// <summary>A ConfigService rooted at <paramref name="root"/> with its own appsettings.json, config optionally saved first.</summary>
    public static async Task<ConfigService> NewConfigServiceAsync(string root, bool dev, Func<BraratiaConfig, BraratiaConfig>? config = null)
    {
        var appDir = Directory.CreateDirectory(Path.Combine(root, "program")).FullName;
        await File.WriteAllTextAsync(Path.Combine(appDir, ConfigService.AppSettingsFileName),
            $$"""{ "BcEnvironment": "{{(dev ? "Dev" : "Live")}}", "ConfigFile": "config.json" }""");
        var configService = new ConfigService(NullLogger<ConfigService>.Instance, appDir, root);
        if (config is not null)
            await configService.SaveAsync(config(configService.GetCurrentOrDefault()));
        await configService.LoadAsync();
        return configService;
    }

    public async Task InScopeAsync(Func<IServiceProvider, Task> work)
    {
        await using var scope = Services.CreateAsyncScope();
        await work(scope.ServiceProvider);
    }

    public async Task<T> InScopeAsync<T>(Func<IServiceProvider, Task<T>> work)
    {
        await using var scope = Services.CreateAsyncScope();
        return await work(scope.ServiceProvider);
    }

    public async ValueTask DisposeAsync()
    {
        try { await Host.StopAsync(); } catch (Exception) { /* never started, or already stopped */ }
        Host.Dispose();
        Slot.Dispose();
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(Root, recursive: true); } catch (IOException) { }
    }
}
