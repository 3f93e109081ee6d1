using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BRARATIA.App.Configuration;
using BRARATIA.App.Data;
using BRARATIA.App.Services;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using QuestPDF.Infrastructure;
using Serilog;

namespace BRARATIA.App;

public partial class App : Application
{
    private IHost? _host;

    // Multi-instance scoping: this instance's guard (first-instance owner, or held until
    // the environment-probe duplicate check clears) and its claimed environment slot. Both are
    // released on shutdown. Null under unit tests, which never run OnStartup.
    private SingleInstanceGuard? _singleInstanceGuard;
    private EnvironmentInstanceSlot? _instanceSlot;

    /// <summary>
    /// async void: awaits after base.OnStartup continue on the UI thread, but an exception that
    /// escapes would not reach the caller. That is why the whole body sits inside the try below.
    /// The steps run in a fixed order: gate, migrate, log, slot, host build, schema bootstrap,
    /// startup work in scopes, host start, then window.
    /// </summary>
    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        // Set before any service can build a QuestPDF document. It is also outside the try, so it
        // happens even when startup later fails.
        QuestPDF.Settings.License = LicenseType.Community;

        try
        {
        Directory.CreateDirectory(AppDataLayout.SharedRoot);
        AppLogging.EnsureRoot();
        var startupLoggerFactory = LoggerFactory.Create(builder => builder.AddSerilog());
        var configService = new ConfigService(
            startupLoggerFactory.CreateLogger<ConfigService>());
        await configService.LoadAsync();

        // Per-environment install root (prod / dev). Read once at startup — the user restarts to switch,
        // which the environment switcher (admin utility) hands off. Under that root:
        // LocalSettings.json, Working.db, sync_state.db, Brand\, DeliveryNotes\, Logs\.
        var appRoot = configService.LocalAppRoot;
        // Only the last path segment is used, so the single-instance gate and the environment slot
        // are both keyed by folder name. Two install roots that share a final folder name would
        // therefore share one gate.
        var envKey = Path.GetFileName(appRoot);

        // Gate FIRST (before any lock): if another instance already holds this environment, hand off to
        // it (focus) and exit — never prompt for the operator's password.
        _singleInstanceGuard = SingleInstanceGuard.Acquire(envKey);
        // A second instance must not take the database or logging locks, so it returns before
        // MigrateLegacyLayoutAsync or the log configuration runs. Shutdown() here leaves exit code
        // 0, because a hand-off to the running instance is not a failure.
        if (!_singleInstanceGuard.IsFirstInstance)
        {
            _singleInstanceGuard.NotifyExistingInstance();
            // Disposed and nulled before Shutdown so that OnExit, which also disposes
            // _singleInstanceGuard, cannot release it a second time.
            _singleInstanceGuard.Dispose();
            _singleInstanceGuard = null;
            Shutdown();
            return;
        }

        // Migrate the legacy flat layout into the prod/ subfolder BEFORE resolving the db path
        // (also releases a legacy lock under the install root), then create the root.
        await configService.MigrateLegacyLayoutAsync();
        // Created after the legacy migration, which may move files into this root. Creating it
        // first could leave an empty target ahead of the move.
        Directory.CreateDirectory(appRoot);

        // File-only logging, rooted under this environment's install root.
        AppLogging.ConfigureForEnvironment(appRoot);

        var dbPath = configService.DatabasePath;
        // Built before the host so the same factory instance can be shared by DI and by the
        // DatabaseBootstrapper below.
        var dbFactory = new EnvironmentDbContextFactory(dbPath);

        // Multi-instance scoping: second line of defence correlating each open data file
        // with this instance's claimed environment slot. Acquired immediately so the bootstrap and
        // everything after it run with the slot already claimed.
        var instanceSlot = new EnvironmentInstanceSlot(_singleInstanceGuard!, envKey);
        _instanceSlot = instanceSlot;
        // Cleared so OnExit and the catch path do not dispose the guard separately. From here on
        // the slot owns the guard's lifetime and releases it in its own Dispose.
        _singleInstanceGuard = null;   // ownership moved into the slot

        _host = Host.CreateDefaultBuilder()
            .UseSerilog()
            .ConfigureServices((context, services) =>
            {
                AppServices.Configure(services, dbFactory, configService, instanceSlot);
                // Shared WPF receipt-paper device — one core serves Z/X, sale receipts
                // and returns. Singleton so a print and a live status poll share one queue.
                services.AddSingleton<IReceiptPrintDevice, WpfReceiptPrintDevice>();
                services.AddSingleton<MainWindow>();
            })
            .Build();

        // Bootstrap before host start so the first request sees a current schema:
        // detect on-disk schema vs migrations; back up + migrate if behind.
        var bootstrapper = new DatabaseBootstrapper(
            dbPath, dbFactory.ActiveOptions,
            _host.Services.GetRequiredService<ILoggerFactory>().CreateLogger<DatabaseBootstrapper>(),
            backupDirectory: Path.Combine(appRoot, "backups"));
        // Runs after Build() because it needs the host's logger factory, and before StartAsync so
        // no hosted service touches an old schema. An exception here aborts startup through the
        // outer catch.
        await bootstrapper.RunAsync();

        // Data sync relocated to ConnectivityBackgroundService so sync runs only when
        // online, the Sync-now button works after a dead-internet start, and going offline
        // stops the loop. The schema bootstrap above stays unconditional startup work.
        //
        // Backfill any pre-open-gate download state (entities already holding data but with no
        // completed download trigger) BEFORE the opening gate evaluates — else an upgrading
        // device would gate open on a freshly selected cycle and a no-connectivity upgrade
        // could never trade within a cycle. Failure is benign: the next open-gate evaluation
        // and hourly sweep re-attempt.
        try { await _host.Services.GetRequiredService<IInitialSyncService>().BackfillOpenGateAsync(); }
        catch (Exception ex) { Log.Warning(ex, "First-download state backfill failed; it will be retried on the next start"); }

        // Resolve services that need scoped DI lifetime.
        using (var startupScope = _host.Services.CreateScope())
        {
        // This context is scoped to startupScope, so DevSeed and the suspend sweep share it, and
        // it is disposed when the block ends.
        var startupDb = startupScope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        var startupLogger = startupScope.ServiceProvider.GetRequiredService<ILoggerFactory>().CreateLogger("DevSeed");

        // Dev mode: seed minimal demo data so the POS works before an item sync exists.
        // Live (BC online): skip — data comes authoritatively from the first sync.
        if (configService.IsDevMode)
            await DevSeed.SeedAsync(startupDb, startupLogger);
        else
            startupLogger.LogInformation("Connected to BC — DevSeed skipped; data comes from sync");

        // Convert Suspended rows whose ExpiresAt has passed to 'Expired'.
        // Runs before any Home tile is driven, so the Suspended count is correct — no
        // background timer needed.
        try
        {
            // A failed sweep only logs a warning, so startup goes on with the stale Suspended rows
            // rather than blocking the till.
            await startupScope.ServiceProvider
                .GetRequiredService<ISuspendService>()
                .ExpireOldSuspendsAsync();
        }
        catch (Exception ex)
        {
            startupLogger.LogWarning(ex, "Failed to sweep expired suspended sales on startup");
        }
        }

        // Startup hygiene: prove MSAL can silent-refresh (operator just logs in), then make sure this
        // device's `Devices` identity row exists — a no-op once cached and approved.
        if (!configService.IsDevMode)
        {
            var silentAuth = await _host.Services.GetRequiredService<IBcAuthService>().TrySilentSignInAsync();
            var hygieneLogger = _host.Services.GetRequiredService<ILoggerFactory>().CreateLogger("Startup");
            // The result is only logged and both branches continue, so a failed silent sign-in
            // never stops startup.
            if (silentAuth.Success)
                hygieneLogger.LogInformation("Startup silent sign-in succeeded for {User}", silentAuth.User?.UserEmail);
            else
                // The probe proves MSAL released the token cache without a popup. The signed-in
                // user comes from the cached account, so this is NOT an authentication failure.
                hygieneLogger.LogInformation(
                    "Startup silent sign-in got no token: {Reason}. Signed-in user from the cache: {User}",
                    silentAuth.ErrorMessage, silentAuth.User?.UserEmail ?? "none");

            // The scope is disposed in finally, so the scoped registration service and its
            // DbContext are released even if EnsureRegisteredAsync throws. That exception is not
            // caught here, so it still aborts startup.
            var deviceScope = _host.Services.CreateScope();
            try
            {
                var reg = await deviceScope.ServiceProvider.GetRequiredService<IDeviceRegistrationService>().EnsureRegisteredAsync();
                hygieneLogger.LogInformation("Device registration: known={Known} registered={Registered} approved={Approved} status={Status} {Detail}",
                    reg.Known, reg.Registered, reg.Approved, reg.ApprovalStatus, reg.Detail);
            }
            finally { deviceScope.Dispose(); }
        }

        // Apply the configured receipt paper width at boot (BraratiaConfig Receipt:PaperWidth) — the
        // settings page changes it live afterwards via ReceiptPrinterService.SetSetting.
        using (var paperScope = _host.Services.CreateScope())
            await ReceiptPaperSettings.ApplyAsync(
                paperScope.ServiceProvider.GetRequiredService<BraratiaDbContext>(), CancellationToken.None);

        // Hosted services (connectivity polling, the drain loops, the control runner) begin only
        // now, after the schema, seed, suspend sweep, sign-in probe and paper width are settled.
        await _host.StartAsync();
        var mainWindow = _host.Services.GetRequiredService<MainWindow>();
        // Registered before Show so an activation request from a later duplicate launch has a
        // window to focus. The null-conditional is defensive, because _instanceSlot is always set
        // on this path.
        _instanceSlot?.ListenForActivation(mainWindow);
        mainWindow.Show();
        }
        catch (Exception ex)
        {
            // Log is the static Serilog logger, so this still records when the failure happens
            // before the host or the per-environment logging exists. Any step that throws lands
            // here, and the process exits with code 1 after the operator dismisses the dialog.
            Log.Fatal(ex, "BRARATIA failed to start");
            MessageBox.Show(
                $"BRARATIA failed to start:\n\n{ex.Message}",
                "BRARATIA Startup Error",
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            Shutdown(1);
        }
    }

    /// <summary>
    /// Synchronous, so WPF waits for the host to stop before the process ends. The guard and slot
    /// disposals and the log flush happen only after StopAsync completes. If StopAsync throws, those later steps are
    /// skipped.
    /// </summary>
    protected override void OnExit(ExitEventArgs e)
    {
        if (_host is not null)
        {
            Task.Run(() => _host.StopAsync()).GetAwaiter().GetResult();
            _host.Dispose();
        }
        // Non-null only if startup failed between Acquire and the hand-off into the slot.
        // Otherwise one of the two fields is already null.
        _singleInstanceGuard?.Dispose();
        _singleInstanceGuard = null;
        _instanceSlot?.Dispose();
        _instanceSlot = null;
        // Flushed last so that messages logged while hosted services stop still reach the file.
        Log.CloseAndFlush();
        base.OnExit(e);
    }
}
