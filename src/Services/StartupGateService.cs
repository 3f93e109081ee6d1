using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// The startup readiness state of the POS, evaluated by <see cref="IStartupGateService"/>.
/// <para>
/// The POS must not reach a usable state until the tenant is resolved, the device
/// is bound, the company is chosen (<see cref="CompanySelected"/>), the first
/// company data sync has completed (<see cref="FirstSyncComplete"/>) and the
/// device entitlement is valid.
/// </para>
/// </summary>
/// <param name="Ready">True when the POS is fully initialised and the main app may show.</param>
/// <param name="Reason">Human-readable explanation when <paramref name="Ready"/> is false; null when ready.</param>
/// <param name="DeviceBound">True when this device is bound to a till (pos.deviceId present).</param>
/// <param name="CompanySelected">True when a Business Central company is chosen.</param>
/// <param name="TenantResolved">True when an Azure AD tenant is configured/resolved.</param>
/// <param name="FirstSyncComplete">True when the initial full company sync has completed.</param>
/// <param name="AdministrationSynced">True when the initial sync has populated this device's required Administration.</param>
/// <param name="SubscriptionValid">True when a committed entitlement exists for this device.</param>
/// <param name="SubscriptionReason">Why the device entitlement is invalid; null once valid.</param>
public sealed record StartupReadiness(
    bool Ready,
    string? Reason,
    bool DeviceBound,
    bool CompanySelected,
    bool TenantResolved,
    bool FirstSyncComplete,
    bool AdministrationSynced = false,
    bool SubscriptionValid = false,
    string? SubscriptionReason = null);

/// <summary>
/// Evaluates whether the POS is fully initialised (tenant resolved + company
/// selected + first sync complete) so the main app is only shown once local
/// config/sales data is ready.
/// </summary>
public interface IStartupGateService
{
    Task<StartupReadiness> EvaluateAsync();
}

/// <summary>
/// Default <see cref="IStartupGateService"/>. Combines the one-time setup state
/// (tenant, device binding, company, first sync, Administration) with the
/// <see cref="ILicenceService"/> answer.
/// </summary>
public class StartupGateService : IStartupGateService
{
    /// <summary>Reason when bind/sync still has to happen — the operator's only setup path.</summary>
    private const string SetupIncompleteReason =
        "Connect to Business Central to complete first-time setup (bind this device and run the initial sync) before selling.";

    /// <summary>Reason when required Administration is not synced.</summary>
    private const string AdministrationMissingReason =
        "Connect to Business Central and run a sync to load the till's configuration before selling.";

    private readonly IConfigService _config;
    private readonly ILocalSettingsService _settings;
    private readonly IDbContextFactory<BraratiaDbContext> _dbFactory;
    private readonly ILicenceService _licence;

    public StartupGateService(
        IConfigService config,
        ILocalSettingsService settings,
        IDbContextFactory<BraratiaDbContext> dbFactory,
        ILicenceService licence)
    {
        _config = config;
        _settings = settings;
        _dbFactory = dbFactory;
        _licence = licence;
    }

    public async Task<StartupReadiness> EvaluateAsync()
    {
        // Dev mode bypasses the gate entirely.
        if (_config.IsDevMode)
        {
            return new StartupReadiness(
                Ready: true,
                Reason: null,
                DeviceBound: true,
                CompanySelected: true,
                TenantResolved: true,
                FirstSyncComplete: true,
                AdministrationSynced: true,
                SubscriptionValid: true,
                SubscriptionReason: null);
        }

        // Whitespace counts as unset for the tenant, while device and company only reject null or
        // empty.
        var tenantResolved = !string.IsNullOrWhiteSpace(_config.GetCurrentOrDefault().AzureAd.TenantId);
        var deviceBound = !string.IsNullOrEmpty(await _settings.GetAsync("pos.deviceId"));
        var companySelected = !string.IsNullOrEmpty(await _settings.GetAsync("bc.selectedCompanyId"));
        var firstSyncComplete = await _settings.GetBoolAsync("bc.firstSyncComplete", false);

        // Administration presence — the count, not the content, is the signal
        // that the setup sync actually populated local state.
        bool administrationSynced;
        // A short-lived context from the factory, disposed right after the check, so the gate
        // holds no context between calls.
        await using (var db = await _dbFactory.CreateDbContextAsync())
        {
            // Any single row counts as synced; its content is not checked.
            administrationSynced = await db.PosAdministrations.AnyAsync();
        }

        // Subscription / seat entitlement.
        var licence = await _licence.EvaluateAsync();

        // Licence validity is kept apart from setup so the reason can tell missing setup from an
        // invalid licence.
        var setupComplete = tenantResolved && deviceBound && companySelected && firstSyncComplete && administrationSynced;
        var ready = setupComplete && licence.Valid;

        // Setup problems take priority over licence problems. When Administration rows exist but
        // another setup flag is false, the bind/sync message is shown. When none exist, the
        // configuration-sync message is shown whatever the other flags are.
        string? reason = ready
            ? null
            : !setupComplete
                ? (administrationSynced ? SetupIncompleteReason : AdministrationMissingReason)
                : licence.Reason;

        return new StartupReadiness(
            Ready: ready,
            Reason: reason,
            DeviceBound: deviceBound,
            CompanySelected: companySelected,
            TenantResolved: tenantResolved,
            FirstSyncComplete: firstSyncComplete,
            AdministrationSynced: administrationSynced,
            SubscriptionValid: licence.Valid,
            SubscriptionReason: licence.Reason);
    }
}
