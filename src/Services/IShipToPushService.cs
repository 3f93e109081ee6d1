using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>Sends one staged non-member ship-to record to Business Central outside the transaction save.</summary>
public interface IShipToPushService
{
    /// <summary>
    /// Returns no outcome value, so the caller cannot read from this call whether BC accepted the
    /// record.
    /// </summary>
    Task TryPushAsync(ShipToAddress shipTo, CancellationToken ct = default);
}
