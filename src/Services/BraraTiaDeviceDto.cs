/*
 * Describes a register device assigned to a store, with nullable reference checks enabled, so only
 * SystemId and RunNowDateTime may hold null.
 */
#nullable enable

using System;

namespace BRARATIA.App.Services;

/// <summary>
/// Geraeteeintrag einer Kasse.
/// </summary>
public sealed record BraraTiaDeviceDto
{
    public Guid? SystemId { get; set; }
    public string DeviceId { get; set; } = string.Empty;
    public string DeviceName { get; set; } = string.Empty;
    public string StoreId { get; set; } = string.Empty;
    public string HardwareProfile { get; set; } = string.Empty;
    public bool RunNowRequested { get; set; }
    public DateTime? RunNowDateTime { get; set; }
}
