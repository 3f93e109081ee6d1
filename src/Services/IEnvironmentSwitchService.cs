using BRARATIA.App.Configuration;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Switches the running install between BC environments (e.g. live ↔ dev) — a switch-to-slot,
    /// not switch-to-app (<c>DESIGN.md</c> §16 decision 3). Because
    /// the config, appsettings and POS data are all keyed by BC environment name, changing which
    /// environment the install points at already changes the config root, the store list, every
    /// BC API URL/tenant and the MSAL authority — so a switch re-points those rather than
    /// restarting the process. This service carries the flow that drives that re-pointing.
    ///
    /// <para><b>Two entry modes</b> (decision 4): cleanly from a running app (warm path), and from
    /// a cold launch arriving with an environment pick. The live↔dev differences — Entra
    /// app/tenant (authority), <c>BC_CLIENTSECRET_KEY</c> vault secret, store list, device + sales
    /// person bindings — are applied at <see cref="ActivateAsync"/> through the models that own
    /// them: <see cref="IDeviceRegistrationService"/> / <see cref="IDeviceResolutionService"/> /
    /// <see cref="IOperatorAuthService"/> re-resolve off the new config; MSAL swaps by
    /// <c>config.MsalEnvironment</c>; and <c>SecretVault</c> reloads when <c>VaultPath</c> follows
    /// the environment. <see cref="IEnvironmentInstanceSlot"/> is handled by the single-instance
    /// lock, which <see cref="TryClaim"/> runs first — both live here rather than leaking into the
    /// caller.</para>
    /// </summary>
    public interface IEnvironmentSwitchService
    {
        /// <summary>
        /// True when <paramref name="environmentName"/> names a real switch — a BC environment that
        /// parses (via <c>EnvironmentInputParser.ParseBcConfigName</c>) and differs from the one the
        /// slot already serves. Creating/cloning an environment *config* stays pick-only and does
        /// not go through here (decision 5).
        /// </summary>
        bool IsSwitch(string environmentName);

        /// <summary>
        /// Acquire the instance-slot lock for <paramref name="environmentName"/>'s DB folder,
        /// releasing any previous slot first (slot-releases-first rule 3). Returns <c>false</c> when
        /// the environment is already open on another live instance AND the caller is mid-session —
        /// the switch must then be refused (<c>DESIGN.md</c> §15.2 warm path). Run before closing
        /// read handles so a refused switch leaves the session and streams untouched.
        /// </summary>
        bool TryClaim(string environmentName);

        /// <summary>
        /// Invoked by the application (via <see cref="OnEnvironmentSwitched"/>) after the process
        /// is already fully re-pointed at the new environment. Updates internal tracking so
        /// later <see cref="TryClaim"/> calls can release the correct slot.
        /// </summary>
        Task ActivateAsync(string environmentName, CancellationToken ct = default);
    }
}
