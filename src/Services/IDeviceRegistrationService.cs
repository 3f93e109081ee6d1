namespace BRARATIA.App.Services
{
    /// <summary>
    /// POS Device resolution for this Windows install. The operator's NAVUserPassword email comes
    /// from the signed-in Entra session; this service only owns the WINDOWS environment-variable
    /// side: `BC_DEVICE_ID` is the PoS Device Code the install is bound to, read straight from the
    /// Windows env var (set once at app install). The old Windows-COMPUTER-NAME derivation is
    /// gone. Registered as a singleton.
    /// </summary>
    public interface IDeviceRegistrationService
    {
        /// <summary>
        /// Binds this install to its POS Device card, registering it in BC when needed, and returns
        /// the resulting state. Like GetCachedStateAsync, it reads BC_DEVICE_ID rather than the
        /// computer name.
        /// </summary>
        Task<DeviceRegistrationState> EnsureRegisteredAsync(CancellationToken ct = default);

        /// <summary>
        /// Resolve the POS env var and look up the matching POS Device card by External ID.
        /// Only successful lookups are cached; transient failures throw so callers refuse work.
        /// </summary>
        Task<DeviceRegistrationState> GetCachedStateAsync();
    }
}
