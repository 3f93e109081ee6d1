using BRARATIA.App.Configuration;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Loads and saves the POS configuration file. Prefers
    /// %ProgramData%\BRARATIA\config.json for real installs and falls back to
    /// the app directory during dev runs. The admin PIN is DPAPI-encoded on
    /// save and decoded on load.
    /// </summary>
    public interface IConfigService
    {
        /// <summary>Loads the config file — falls back to defaults when missing.</summary>
        Task<BraratiaConfig> LoadAsync();

        /// <summary>Returns the cached config, loading synchronously if the cache is cold.</summary>
        BraratiaConfig GetCurrentOrDefault();

        /// <summary>Persists the config file (PIN field re-encrypted). Also refreshes cache + fires ConfigChanged.</summary>
        Task SaveAsync(BraratiaConfig config);

        /// <summary>
        /// One-time legacy migration into the environment folder:
        /// Roaming store files + Roaming braratia.db + changelog.compact.json
        /// → %ProgramData%\BRARATIA\&lt;env&gt;\ (config.json stays in the shared root, where it is read).
        /// Per-file, skip-if-destination-exists, non-throwing; source files are left in place.
        /// Runs before the shared data sources register.
        /// </summary>
        Task MigrateLegacyLayoutAsync();

        /// <summary>Machine-wide environment-scoped root. Falls back to a per-user LOCALAPPDATA\BRARATIA when the machine-wide one isn't writable.</summary>
        string LocalAppRoot { get; }

        /// <summary>
        /// Environment-scoped root for an arbitrary BC environment name — <see cref="LocalAppRoot"/> is
        /// fixed at the active env at construction, but the DB-location panel needs to show + edit a
        /// DIFFERENT env (pick dev while live is active). Resolution mirrors the active root:
        /// %ProgramData%\BRARATIA\{slug(environmentName)} when writable, BRARATIA-LOCAL\{…} fallback.
        /// </summary>
        string LocalAppRootFor(string environmentName);

        /// <summary>Raised after every SaveAsync with the new config — subscribers re-read their dependent fields (ApiClient timeout, StatusBar mode, env picker).</summary>
        event Action<BraratiaConfig>? ConfigChanged;

        /// <summary>
        /// The single BC environment this install was built for (appsettings "BcEnvironment"): "Live" on the general build,
        /// "Dev" on the dev build. The switch is always on disk, so the environment-dependent UI and key paths key off this.
        /// </summary>
        bool IsDevMode { get; }

        /// <summary>Absolute path of the POS config file the app reads and writes (appsettings "ConfigFile") — surfaces shortcut drift.</summary>
        string ConfigFilePath { get; }
    }
}
