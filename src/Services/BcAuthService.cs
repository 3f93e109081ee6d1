using System.Net.NetworkInformation;
using System.Security.Claims;
using BRARATIA.App.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensions.Msal;

namespace BRARATIA.App.Services;

/// <summary>
/// Authentication service built on MSAL.NET.
///
/// Tokens are persisted through MsalCacheHelper. Access tokens are never
/// written to the log.
/// </summary>
public class BcAuthService : IBcAuthService
{
    private readonly IConfigService _configService;
    private readonly ILogger<BcAuthService> _logger;

    private IPublicClientApplication? _msalApp;
    private MsalCacheHelper? _cacheHelper;
    private readonly SemaphoreSlim _initLock = new(1, 1);
    private bool _initialized;
    // The tenant/client the MSAL application was last built against. Lets the
    // config-changed handler tell a real identity change from an unrelated save.
    private string? _builtTenantId;
    private string? _builtClientId;
    // The reason the last silent sign-in failed, remembered so the same failure
    // is logged once per streak rather than on every revalidation.
    private string? _lastFailureReason;

    internal const string AuthorityHost = "https://login.microsoftonline.com/";
    internal const string MultiTenantAuthority = "organizations";

    /// <summary>
    /// Maps a configured tenant to an Entra authority segment. An empty tenant
    /// falls back to <c>organizations</c>, which lets the user pick any work account.
    /// </summary>
    internal static string AuthorityTenant(string tenantId)
        => string.IsNullOrWhiteSpace(tenantId) ? MultiTenantAuthority : tenantId;

    /// <summary>True unless the configuration service runs in dev mode.</summary>
    public bool IsConfigured => !_configService.IsDevMode;

    /// <summary>The last successfully signed-in user, or null.</summary>
    public BcSignedInUser? CurrentUser { get; private set; }

    /// <summary>
    /// True once silent sign-in has found the account but Microsoft has
    /// demanded interactive re-authentication. The shell uses this to ask for
    /// a sign-in rather than sell silently while every push is failing.
    /// <see cref="InteractiveSignInAsync"/> clears it.
    /// </summary>
    public bool SignInExpired { get; private set; }

    public BcAuthService(IConfigService configService, ILogger<BcAuthService> logger)
    {
        _configService = configService;
        _logger = logger;
        _configService.ConfigChanged += OnConfigChanged;
    }

    private void OnConfigChanged(BraratiaConfig config)
    {
        if (!_initialized)
        {
            return;    // nothing built yet — EnsureInitializedAsync will read the file
        }

        var tenantChanged = !string.Equals(_builtTenantId, config.AzureAd.TenantId, StringComparison.OrdinalIgnoreCase);
        var clientChanged = !string.Equals(_builtClientId, config.AzureAd.ClientId, StringComparison.OrdinalIgnoreCase);
        if (!tenantChanged && !clientChanged)
        {
            return;
        }

        _logger.LogInformation("Azure AD identity changed (tenantChanged={TenantChanged}, clientChanged={ClientChanged}) — resetting MSAL", tenantChanged, clientChanged);
        // The handler returns void, so the reset is awaited synchronously here; it takes the same
        // init lock, so a save raised while that lock is held by this thread would wait on itself.
        ResetAsync().GetAwaiter().GetResult();
    }

    /// <summary>
    /// Forgets the current identity and drops the MSAL application so the next
    /// sign-in or token request rebuilds it from the current configuration.
    /// Accounts stay in the token cache. Idempotent.
    /// </summary>
    public async Task DetachAsync()
    {
        await _initLock.WaitAsync();
        try
        {
            if (_msalApp is not null && _cacheHelper is not null)
            {
                // Only unregisters the persisted cache; unlike ResetAsync the accounts are left on
                // disk, so a later rebuild with the same identity signs in silently again.
                _cacheHelper.UnregisterCache(_msalApp.UserTokenCache);
            }

            _msalApp = null;
            _cacheHelper = null;
            _builtTenantId = null;
            _builtClientId = null;
            _initialized = false;
            CurrentUser = null;
            SignInExpired = false;
            _lastFailureReason = null;
        }
        finally
        {
            _initLock.Release();
        }
    }

    /// <summary>
    /// Removes the cached accounts, forgets the current identity and rebuilds
    /// MSAL from the current configuration on the next sign-in. Called when the
    /// configured tenant or client changes, since tokens for the old identity
    /// are of no use against the new one.
    /// </summary>
    public async Task ResetAsync()
    {
        await _initLock.WaitAsync();
        try
        {
            if (_msalApp is not null)
            {
                try
                {
                    // Accounts are removed before the cache is unregistered, so the removals are
                    // written through to the persisted file.
                    var cached = await _msalApp.GetAccountsAsync();
                    foreach (var acct in cached)
                    {
                        await _msalApp.RemoveAsync(acct);
                    }
                }
                catch (Exception ex)
                {
                    // Rebuilding proceeds regardless of a cache that cannot be cleared.
                    _logger.LogWarning(ex, "Could not clear cached MSAL accounts during reset");
                }

                if (_cacheHelper is not null)
                {
                    _cacheHelper.UnregisterCache(_msalApp.UserTokenCache);
                }
            }

            _msalApp = null;
            _cacheHelper = null;
            _builtTenantId = null;
            _builtClientId = null;
            _initialized = false;
            CurrentUser = null;
            SignInExpired = false;
            _lastFailureReason = null;

            _logger.LogInformation("MSAL reset — next sign-in will rebuild from current config");
        }
        finally
        {
            _initLock.Release();
        }
    }

    // ── MSAL bootstrap ────────────────────────────────────────────────────────

    private async Task EnsureInitializedAsync()
    {
        // Unlocked fast path; the flag is read again under the lock below so two first callers
        // cannot both build an application.
        if (_initialized)
        {
            return;
        }

        await _initLock.WaitAsync();
        try
        {
            if (_initialized)
            {
                return;
            }

            var config = await _configService.LoadAsync();
            // A missing or placeholder client ID leaves the service unbuilt rather than letting
            // the MSAL builder fail on it.
            if (config is null || _configService.IsDevMode || ConfigService.IsClientIdMissing(config.AzureAd.ClientId))
            {
                // Marked initialized even though nothing was built, so later calls return at once
                // with _msalApp null and report not configured, until DetachAsync or ResetAsync
                // clears the flag.
                _initialized = true;
                return;
            }

            // An empty tenant gives the multi-tenant authority, e.g. an empty TenantId builds the
            // authority for "organizations", while a GUID pins sign-in to that one tenant.
            var authority = $"{AuthorityHost}{AuthorityTenant(config.AzureAd.TenantId)}";

            _msalApp = PublicClientApplicationBuilder
                .Create(config.AzureAd.ClientId)
                .WithAuthority(authority, true)
                .WithRedirectUri(config.AzureAd.RedirectUri)
                .Build();

            // Persist the MSAL token cache through MsalCacheHelper. The cache
            // directory may not exist yet on a freshly set-up machine, so it is
            // created before the helper touches it.
            var cacheDir = _configService.LocalAppRoot;
            Directory.CreateDirectory(cacheDir);
            _cacheHelper = await MsalCacheHelper.CreateAsync(
                new StorageCreationPropertiesBuilder("braratia.msal.cache", cacheDir)
                    .Build());
            // Registering the helper on the user token cache is what makes accounts survive a
            // restart, so silent sign-in can find them without prompting.
            _cacheHelper.RegisterCache(_msalApp.UserTokenCache);

            // Recorded only after a successful build; OnConfigChanged compares the saved tenant
            // and client against these values.
            _builtTenantId = config.AzureAd.TenantId;
            _builtClientId = config.AzureAd.ClientId;
            _initialized = true;
            _logger.LogInformation("MSAL initialized with authority {Authority}", authority);
        }
        finally
        {
            _initLock.Release();
        }
    }

    // ── Silent sign-in ────────────────────────────────────────────────────────

    public async Task<BcAuthResult> TrySilentSignInAsync()
    {
        if (!IsConfigured)
        {
            return new BcAuthResult
            {
                Success       = false,
                ErrorMessage  = "Not configured — running in dev mode",
                FailureReason = BcAuthFailureReason.NotConfigured
            };
        }

        await EnsureInitializedAsync();
        if (_msalApp is null)
        {
            return NotConfiguredResult();
        }

        var outcome = await RunSilentMsalAsync(forceRefresh: false);

        return outcome.Status switch
        {
            SilentStatus.Success => new BcAuthResult { Success = true, User = CurrentUser },
            SilentStatus.NoAccount => new BcAuthResult
            {
                Success       = false,
                FailureReason = BcAuthFailureReason.NoCachedAccount,
                ErrorMessage  = "No cached account"
            },
            // Expired and Transient are deliberately separate results: a
            // transport failure is not a trigger for interactive sign-in, and
            // the shell reacts differently to asking for credentials than to
            // showing "sign-in unavailable".
            SilentStatus.Expired => new BcAuthResult
            {
                Success       = false,
                User          = CurrentUser,
                FailureReason = BcAuthFailureReason.SignInExpired,
                ErrorMessage  = outcome.FailureReason
            },
            _ => new BcAuthResult
            {
                Success       = false,
                User          = CurrentUser,
                FailureReason = BcAuthFailureReason.NetworkError,
                ErrorMessage  = outcome.FailureReason
            },
        };
    }

    private async Task<SilentOutcome> RunSilentMsalAsync(bool forceRefresh)
    {
        // Captured once: a concurrent reset can null _msalApp between an
        // initialization check and its use inside the delegate below.
        var app = _msalApp;
        var config = await _configService.LoadAsync();
        var scopes = config.AzureAd.Scopes;

        return await RunSilentAsync(
            async () => (await app.GetAccountsAsync()).FirstOrDefault(),
            async account =>
            {
                var result = await app.AcquireTokenSilent(scopes, account)
                                     .WithForceRefresh(forceRefresh)
                                     .ExecuteAsync();
                return new SilentToken(
                    result.AccessToken,
                    result.Account.Username,
                    result.Account.HomeAccountId?.TenantId,
                    result.TenantId);
            });
    }

    /// <summary>
    /// The silent-sign-in decision, with the MSAL calls passed in as delegates
    /// so it can be exercised without a real MSAL application.
    /// </summary>
    internal async Task<SilentOutcome> RunSilentAsync(
        Func<Task<IAccount?>> getCachedAccount,
        Func<IAccount, Task<SilentToken>> acquireToken)
    {
        IAccount? account;
        try
        {
            // Only the first cached account is tried; a till is expected to hold a single
            // operator's sign-in.
            account = await getCachedAccount();
        }
        catch (Exception ex)
        {
            // Reading the token cache can fail as well as come back empty;
            // logging it keeps "no cached account" meaning exactly that.
            return new SilentOutcome(SilentStatus.Transient, null, RecordFailure(ex, expired: false));
        }

        if (account is null)
        {
            // Goes through the deduplicating logger, so an unattended till with no account logs
            // this once per streak and not on every revalidation.
            LogFailureReason("no signed-in account is cached on this till", ex: null);
            return new SilentOutcome(SilentStatus.NoAccount, null, "No cached account");
        }

        // Stamp the user before acquiring a token, so a transport failure
        // below still leaves CurrentUser naming who is signed in.
        if (CurrentUser is null || !SameUser(CurrentUser, account.Username))
        {
            CurrentUser = UserFrom(account.Username, account.HomeAccountId?.TenantId, tokenTenantId: null);
        }

        try
        {
            var token = await acquireToken(account);

            // Refresh the user from the token when it names someone else or
            // the tenant is still unknown.
            if (!SameUser(CurrentUser, token.Username) || string.IsNullOrEmpty(CurrentUser.TenantId))
            {
                CurrentUser = UserFrom(token.Username, token.HomeTenantId, token.TokenTenantId);
            }

            // The account is valid after all, so an expiry we recorded on an
            // earlier pass is no longer true: a later drop must be able to log
            // its own reason rather than being swallowed by the recovery notice.
            if (SignInExpired || _lastFailureReason is not null)
            {
                _logger.LogInformation("Silent sign-in recovered for {User}", CurrentUser.UserEmail);
            }

            // Cleared on every success so the next failure, even one repeating an earlier reason,
            // is logged as a warning again.
            SignInExpired = false;
            _lastFailureReason = null;
            return new SilentOutcome(SilentStatus.Success, token.AccessToken, null);
        }
        catch (MsalUiRequiredException ex)
        {
            return new SilentOutcome(SilentStatus.Expired, null, RecordFailure(ex, expired: true));
        }
        catch (Exception ex)
        {
            return new SilentOutcome(SilentStatus.Transient, null, RecordFailure(ex, expired: false));
        }
    }

    /// <summary>
    /// Logs why silent sign-in failed and returns the description.
    /// </summary>
    /// <remarks>
    /// Silent sign-in deliberately triggers no interactive prompt, so a till
    /// whose cached credential cannot be renewed fails here; without this the
    /// failure would go unrecorded.
    /// </remarks>
    private string RecordFailure(Exception ex, bool expired)
    {
        // Remembered on the service: the shell has to be able to offer sign-in
        // before a sale, and the periodic revalidation discards the return
        // value of TrySilentSignInAsync.
        if (expired)
        {
            // Never cleared here; only a successful silent or interactive sign-in, a sign-out, or
            // a reset clears it.
            SignInExpired = true;
        }

        var reason = DescribeFailure(ex, expired);
        LogFailureReason(reason, ex);
        return reason;
    }

    /// <summary>
    /// Logs a sign-in failure as a warning only when it differs from the last one.
    /// </summary>
    /// <remarks>
    /// The shell revalidates sign-in periodically, so a till offline overnight
    /// would otherwise repeat the same line on every pass. A change of cause is
    /// always logged, so "expired" and "service not reachable" both still appear.
    /// </remarks>
    private void LogFailureReason(string reason, Exception? ex)
    {
        // Ordinal comparison of the full text, so a change of error code or first message line
        // counts as a new failure and is logged as a warning.
        if (string.Equals(reason, _lastFailureReason, StringComparison.Ordinal))
        {
            _logger.LogDebug("Silent sign-in failed again: {Reason}", reason);
            return;
        }

        _lastFailureReason = reason;

        // The first failure of a streak carries the exception with its trace.
        _logger.LogWarning(ex, "Silent sign-in failed: {Reason}", reason);
    }

    /// <summary>
    /// Names a silent-sign-in failure in terms a cashier can act on: whether
    /// Microsoft needs a new sign-in or the service could not be reached.
    /// </summary>
    internal static string DescribeFailure(Exception ex, bool expired)
    {
        var head = expired
            ? "Microsoft requires a new sign-in"
            : "sign-in service not reachable";

        // The MSAL error code distinguishes cases the message text obscures.
        var code = ex is MsalException m ? m.ErrorCode : ex.GetType().Name;

        var classification = ex is MsalUiRequiredException ui
            ? $", {ui.Classification}"
            : string.Empty;

        // The first line only — the rest of an MSAL message is noise on a till.
        var detail = ex.Message.Split('\n', 2)[0].Trim();

        // Example: expired with code invalid_grant, classification ConsentRequired and message
        // "AADSTS65001: ..." gives "Microsoft requires a new sign-in (invalid_grant,
        // ConsentRequired): AADSTS65001: ...".
        return $"{head} ({code}{classification}): {detail}";
    }

    private static bool SameUser(BcSignedInUser user, string? username)
        => string.Equals(user.UserEmail, username, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Builds the signed-in user from a username, preferring the account's
    /// home tenant over the token's tenant.
    /// </summary>
    private static BcSignedInUser UserFrom(string? username, string? homeTenantId, string? tokenTenantId)
        => new(username!, username!, ResolveTenantId(homeTenantId, tokenTenantId) ?? string.Empty);

    /// <summary>
    /// The outcome of a silent-sign-in pass, reduced to what the caller can act
    /// on. Separates "nobody is signed in here" from "somebody is signed in and
    /// needs fresh credentials", which the callers use to decide whether
    /// interactive sign-in is worth starting.
    /// </summary>
    internal enum SilentStatus { Success, NoAccount, Expired, Transient }

    internal sealed record SilentToken(
        string AccessToken,
        string? Username,
        string? HomeTenantId,
        string? TokenTenantId);

    internal sealed record SilentOutcome(
        SilentStatus Status,
        string? AccessToken,
        string? FailureReason);

    // ── Interactive sign-in ───────────────────────────────────────────────────

    /// <summary>
    /// Runs interactive authentication with the account chooser shown
    /// (<c>select_account</c>), so the operator picks the account explicitly.
    /// </summary>
    public async Task<BcAuthResult> InteractiveSignInAsync()
    {
        if (!IsConfigured)
        {
            return NotConfiguredResult();
        }

        await EnsureInitializedAsync();
        if (_msalApp is null)
        {
            return NotConfiguredResult();
        }

        // Fail at once when offline, with a message that says why.
        if (!NetworkInterface.GetIsNetworkAvailable())
        {
            return new BcAuthResult
            {
                Success       = false,
                FailureReason = BcAuthFailureReason.NetworkError,
                ErrorMessage  = "You're offline — connect to the internet to sign in to Business Central."
            };
        }

        try
        {
            var config = await _configService.LoadAsync();
            var scopes = config.AzureAd.Scopes;

            var result = await _msalApp.AcquireTokenInteractive(scopes)
                .WithPrompt(Prompt.SelectAccount)
                .ExecuteAsync();

            // Resolve the tenant the operator signed into, taken from the
            // token's tid claim. Only a GUID is persisted further down.
            var signedInTenantId = result.ClaimsPrincipal?.FindFirst("tid")?.Value
                ?? result.TenantId ?? string.Empty;

            // Wrong-data guard: refuse a sign-in that landed in a tenant other
            // than the one this till is enrolled for, so the operator can sign
            // back in with the correct account.
            if (ConfigService.IsGuid(config.AzureAd.TenantId)
                && !string.Equals(signedInTenantId, config.AzureAd.TenantId, StringComparison.OrdinalIgnoreCase))
            {
                _logger.LogWarning("Tenant mismatch: the signed-in account belongs to a different tenant than this till is enrolled for");
                // Do not leave the rejected account's tokens behind in the cache.
                await _msalApp.RemoveAsync(result.Account);
                return new BcAuthResult
                {
                    Success       = false,
                    FailureReason = BcAuthFailureReason.TenantMismatch,
                    ErrorMessage  = $"You signed into tenant {signedInTenantId} but this terminal is configured for {config.AzureAd.TenantId}. Please sign in with the correct account."
                };
            }

            CurrentUser = new BcSignedInUser(result.Account.Username, result.Account.Username, signedInTenantId);

            SignInExpired = false;
            _lastFailureReason = null;

            // Enrolment: when the configured tenant is not a GUID, persist the
            // tenant the operator actually signed into.
            if (!ConfigService.IsGuid(config.AzureAd.TenantId) && ConfigService.IsGuid(signedInTenantId))
            {
                // Set before SaveAsync because the save raises ConfigChanged, which compares
                // against this field; with the old value the tenant would look changed and
                // ResetAsync would remove the account just signed in.
                _builtTenantId = signedInTenantId;   // keeps OnConfigChanged from resetting the session just signed in
                await _configService.SaveAsync(config with
                {
                    AzureAd = config.AzureAd with { TenantId = signedInTenantId }
                });
                _logger.LogInformation(
                    "Tenant {Configured} resolved to tenant ID {Tenant} at sign-in",
                    config.AzureAd.TenantId, signedInTenantId);
            }

            _logger.LogInformation("Interactive sign-in succeeded for {User}", CurrentUser.UserEmail);

            return new BcAuthResult { Success = true, User = CurrentUser };
        }
        catch (MsalClientException ex) when (ex.ErrorCode == "authentication_canceled")
        {
            _logger.LogInformation("Interactive sign-in cancelled by user");
            return new BcAuthResult
            {
                Success       = false,
                FailureReason = BcAuthFailureReason.UserCancelled,
                ErrorMessage  = "Sign-in was cancelled"
            };
        }
        catch (MsalServiceException ex)
        {
            // Service errors are reported as network errors, the same category the silent path
            // uses for transient failures.
            _logger.LogWarning(ex, "Interactive sign-in service error");
            return new BcAuthResult
            {
                Success       = false,
                FailureReason = BcAuthFailureReason.NetworkError,
                ErrorMessage  = $"Authentication service error: {ex.Message}"
            };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Interactive sign-in failed");
            return new BcAuthResult
            {
                Success       = false,
                FailureReason = BcAuthFailureReason.Other,
                ErrorMessage  = ex.Message
            };
        }
    }

    // ── Silent token refresh (ITokenProvider) ─────────────────────────────────

    public Task<string?> GetAccessTokenAsync()
        => AcquireSilentTokenAsync(forceRefresh: false);

    public Task<string?> RefreshAccessTokenAsync()
        => AcquireSilentTokenAsync(forceRefresh: true);

    private async Task<string?> AcquireSilentTokenAsync(bool forceRefresh)
    {
        if (!IsConfigured)
        {
            return null;
        }

        await EnsureInitializedAsync();
        if (_msalApp is null)
        {
            return null;
        }

        var outcome = await RunSilentMsalAsync(forceRefresh);
        // Null for every failure, whatever the reason; callers that need the reason read
        // SignInExpired.
        return outcome.AccessToken;
    }

    // ── Sign out ──────────────────────────────────────────────────────────────

    public async Task SignOutAsync()
    {
        // Runs without the init lock, and does nothing to the cache when MSAL was never built, so
        // accounts persisted from an earlier run stay until initialization.
        if (_msalApp is not null)
        {
            var accounts = await _msalApp.GetAccountsAsync();
            foreach (var acct in accounts)
            {
                await _msalApp.RemoveAsync(acct);
            }
        }

        CurrentUser = null;
        SignInExpired = false;
        _lastFailureReason = null;
        _logger.LogInformation("MSAL sign-out complete — all accounts removed from cache");
    }

    // ── Private helpers ───────────────────────────────────────────────────────

    private static BcAuthResult NotConfiguredResult() => new()
    {
        Success       = false,
        ErrorMessage  = "Not configured — running in dev mode",
        FailureReason = BcAuthFailureReason.NotConfigured
    };

    /// <summary>
    /// Prefers the account's home tenant, falls back to the tenant of the
    /// result, and returns null when neither is present.
    /// </summary>
    internal static string? ResolveTenantId(string? accountHomeTenantId, string? resultTenantId)
    {
        // The home tenant wins because a guest token's tenant names the resource tenant, not the
        // operator's own organisation.
        if (!string.IsNullOrWhiteSpace(accountHomeTenantId))
        {
            return accountHomeTenantId;
        }

        if (!string.IsNullOrWhiteSpace(resultTenantId))
        {
            return resultTenantId;
        }

        return null;
    }
}
