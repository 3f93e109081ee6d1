namespace BRARATIA.App.Services
{
    /// <summary>The POS devices the signed-in email is allowed to use, for the login-screen picker.</summary>
    public interface IDeviceResolutionService
    {
        /// <summary>
        /// signedInEmail may be null. The result lists only the devices that email is allowed to
        /// use, unlike GetDevicesAsync, which applies no user filter.
        /// </summary>
        Task<DeviceResolution> ResolveAsync(string? signedInEmail, CancellationToken ct = default);
        /// <summary>Bind the install to a picked device: stamp <c>BC_DEVICE_ID</c> + record what we deducted.</summary>
        Task<bool> BindDeviceAsync(string deviceId, CancellationToken ct = default);
        /// <summary>Every POS Device in the BC database, for the environment-switch device picker — no user filter.</summary>
        Task<IReadOnlyList<DeviceOption>> GetDevicesAsync(CancellationToken ct = default);
    }
}
