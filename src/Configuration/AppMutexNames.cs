namespace BRARATIA.App.Configuration;

/// <summary>
/// Names for cross-process coordination between the installer and the POS instances.
/// </summary>
public static class AppMutexNames
{
    /// <summary>
    /// Local name for the installer; only sessions sharing that namespace see it.
    /// </summary>
    public const string InstallerMutexName = "SolreliaPOS.App";

    /// <summary>
    /// Held by each running POS instance (per environment).
    /// </summary>
    public const string EnvironmentInstancePrefix = "Local\\BRARATIA-";

    /// <summary>
    /// Activation signals posted by a second launch of a given environment.
    /// </summary>
    public const string EnvironmentActivatePrefix = "Local\\BRARATIA-activate-";

    /// <summary>
    /// Global installer mutex name (cross-session).
    /// </summary>
    public const string InstallerGlobalMutexName = "Global\\SolreliaPOS.App";
}
