namespace BRARATIA.App.Services;

/// <summary>
/// A device that can be chosen, together with the store it belongs to.
/// </summary>
public sealed record DeviceOption(string DeviceId, string DeviceName, string StoreId, string StoreName);
