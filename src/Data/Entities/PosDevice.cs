namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A till device and the store it belongs to.
/// </summary>
public class PosDevice : ISyncEntity
{
    public string DeviceId { get; set; } = string.Empty;

    public string DeviceName { get; set; } = string.Empty;

    public string HardwareProfile { get; set; } = string.Empty;

    /// <summary>
    /// Null while the device is not assigned to a store.
    /// </summary>
    public string? StoreId { get; set; }

    public Store? StoreNavigation { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
