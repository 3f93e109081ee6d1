using BRARATIA.App.Services.Sync;

namespace BRARATIA.App.Services;

/// <summary>What the transfer screen sends to ship an order: the order number and the lines with their quantities.</summary>
public sealed record ShipTransferOrderRequest
{
    public string DocumentNo { get; init; } = string.Empty;
    public List<ShipLineRequest> Lines { get; init; } = new();
}
