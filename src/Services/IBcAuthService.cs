namespace BRARATIA.App.Services
{
    /// <summary>
    /// Interactive sign-in against Microsoft Entra for the BC environment
    /// the POS talks to. On tablets this uses the system WebView2 browser
    /// (WebView2 runtime is pre-installed on Windows 10/11). Token cache is
    /// persisted to %LOCALAPPDATA% via MSAL's disk-cache helper so the
    /// signed-in state survives app restarts.
    /// </summary>
    public interface IBcAuthService
    {
        /// <summary>True when the env config has ClientId + TenantId filled in.</summary>
        bool IsConfigured { get; }

        /// <summary>Try silent refresh from cached tokens; null when nothing cached.</summary>
        Task<BcAuthResult> TrySilentSignInAsync();

        /// <summary>
        /// Pop the WebView2 auth dialog and acquire a token. Throws if the
        /// dialog is cancelled or the identity cannot be materialised.
        /// </summary>
        Task<BcAuthResult> InteractiveSignInAsync();

        /// <summary>
        /// Acquire an access token — silent first, interactive WebView2 fallback
        /// on expiry. Safe to call repeatedly on the API hot-path.
        /// </summary>
        Task<string?> GetAccessTokenAsync();

        /// <summary>Force a token refresh — MSAL rotates refresh tokens transparently on silent renewal.</summary>
        Task<string?> RefreshAccessTokenAsync();

        /// <summary>Revoke local token cache and clear the signed-in user.</summary>
        Task SignOutAsync();

        /// <summary>
        /// Remove this device's sign-in state — wipes the current environment's
        /// cache directory, the cached account metadata, the "expired" marker,
        /// and every in-memory MSAL cache handle. Escape hatch for cases where
        /// <see cref="SignOutAsync"/> isn't enough (orphaned Entra entries,
        /// WAM on Windows refusing to release accounts, corrupt cache files).
        /// Does NOT touch the shared token-cache dir.
        /// </summary>
        Task ResetAsync();

        /// <summary>
        /// Release every in-memory MSAL cache handle without wiping anything on disk.
        /// Used by the environment switch: the next sign-in must not see the previous
        /// environment's tokens, but the previous environment's cache files are kept
        /// intact so switching back re-loads without a fresh WebView2 prompt. Does NOT
        /// touch disk and does NOT clear the persisted "expired" flag.
        /// </summary>
        Task DetachAsync();

        /// <summary>Currently cached signed-in user, or null.</summary>
        BcSignedInUser? CurrentUser { get; }

        /// <summary>True when the Entra session was rejected by BC — the app
        /// may still show the user as signed in from cached account data,
        /// but every API call will 403 until <see cref="InteractiveSignInAsync"/>
        /// succeeds again. Resets to false on successful sign-in or sign-out.</summary>
        bool SignInExpired { get; }
    }
}
