using BRARATIA.App.Configuration;
using BRARATIA.App.Data;
using BRARATIA.App.Services.Sync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Moves the running process onto another environment's own database without a restart.
///
/// Each environment owns a slug-named instance slot (<see cref="IEnvironmentInstanceSlot"/>).
/// <see cref="TryClaim"/> moves the slot to the destination slug; <see cref="ActivateAsync"/> then:
///
/// 1. points logging at the destination environment's local-data root and bootstraps its database;
/// 2. repoints the EF factories at it (<see cref="EnvironmentDbContextFactory.Activate"/>);
/// 3. lets the control plane forget the old environment's scheduled runs;
/// 4. detaches the current sign-in so the next call resolves the identity again;
/// 5. backfills the first-download state (best effort) and reloads the receipt paper settings
///    from the new database.
/// </summary>
public sealed class EnvironmentSwitchService : IEnvironmentSwitchService
{
    private readonly IConfigService _config;
    private readonly IEnvironmentInstanceSlot _slot;
    private readonly IEnvironmentLogging _logging;
    private readonly IControlPlaneSyncService _controlPlane;
    private readonly IInitialSyncService _initialSync;
    private readonly IBcAuthService _auth;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly EnvironmentDbContextFactory _db;
    private readonly ILoggerFactory _loggerFactory;
    private readonly ILogger<EnvironmentSwitchService> _logger;

    public EnvironmentSwitchService(
        IConfigService config,
        EnvironmentDbContextFactory db,
        IEnvironmentInstanceSlot slot,
        IEnvironmentLogging logging,
        IControlPlaneSyncService controlPlane,
        IInitialSyncService initialSync,
        IBcAuthService auth,
        IServiceScopeFactory scopeFactory,
        ILoggerFactory loggerFactory)
    {
        _auth = auth;
        _config = config;
        _db = db;
        _slot = slot;
        _logging = logging;
        _controlPlane = controlPlane;
        _initialSync = initialSync;
        _scopeFactory = scopeFactory;
        _loggerFactory = loggerFactory;
        _logger = loggerFactory.CreateLogger<EnvironmentSwitchService>();
    }

    /// <summary>
    /// Slugs compare ordinally, so two names that map to the same slug count as the same
    /// environment and need no switch.
    /// </summary>
    public bool IsSwitch(string environmentName)
        => !string.Equals(_slot.CurrentSlug, ConfigService.EnvironmentSlug(environmentName), StringComparison.Ordinal);

    /// <summary>
    /// Returns false when the slot cannot move to the destination slug; ActivateAsync assumes this
    /// call already succeeded.
    /// </summary>
    public bool TryClaim(string environmentName)
        => _slot.TryMoveTo(ConfigService.EnvironmentSlug(environmentName));

    public async Task ActivateAsync(string environmentName, CancellationToken ct = default)
    {
        // The root is created before logging or the database use it, so neither writes into a
        // missing directory.
        var root = _config.LocalAppRootFor(environmentName);
        Directory.CreateDirectory(root);

        // One log, one database: from here on this process works entirely under the new root.
        _logging.UseEnvironmentRoot(root);
        var databasePath = AppDataLayout.DatabasePath(root);

        var bootstrapper = new DatabaseBootstrapper(
            databasePath,
            _db.OptionsFor(databasePath),
            _loggerFactory.CreateLogger<DatabaseBootstrapper>(),
            backupDirectory: Path.Combine(root, "backups"));
        // The database is bootstrapped before the factories point at it, so no context ever opens
        // a file whose schema has not been prepared.
        await bootstrapper.RunAsync(ct);

        // From here on every new context in the process opens the destination database; contexts
        // created earlier keep the old connection.
        _db.Activate(databasePath);

        // The scheduled runs belong to the old environment.
        _controlPlane.ForgetScheduleRuns();

        // Detached, the next call resolves the signed-in identity again.
        await _auth.DetachAsync();

        // Logged after the factories and sign-in have moved, so this line lands in the new
        // environment's log.
        _logger.LogInformation("Switched to environment {Environment} without a restart: database {Path}",
            environmentName, databasePath);

        // Best effort — a failure leaves the first-download state as it was.
        try
        {
            // Cancellation also lands in this catch, so a cancelled backfill is logged as a
            // warning and the paper settings still load.
            await _initialSync.BackfillOpenGateAsync(ct);
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "First-download state backfill failed after the environment switch; it will be retried on the next start");
        }

        // And the receipt paper size, from the new database.
        using var scope = _scopeFactory.CreateScope();
        // A fresh scope is needed so the context resolves after Activate and reads the new
        // database, not the old one.
        await ReceiptPaperSettings.ApplyAsync(scope.ServiceProvider.GetRequiredService<BraratiaDbContext>(), ct);
    }
}
