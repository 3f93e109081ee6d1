namespace BRARATIA.App.Services;

/// <summary>
/// Connection state the POS holds against Business Central.
/// </summary>
public enum BcConnectionStatus
{
    /// <summary>A session with BC is in hand.</summary>
    Connected,
    /// <summary>Data is being synchronised with BC.</summary>
    Syncing,
    /// <summary>BC unreachable.</summary>
    Offline,
    /// <summary>No signed-in session; the user has to sign in.</summary>
    SignInRequired,
    /// <summary>
    /// Failure state other than being offline or needing sign-in.
    /// </summary>
    Error,
    /// <summary>Signed in, but the ERP refuses this user access (HTTP 403).</summary>
    AccessDenied
}
