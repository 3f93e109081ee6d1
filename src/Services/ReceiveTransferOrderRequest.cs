using BRARATIA.App.Services.Sync;

namespace BRARATIA.App.Services;

/// <summary>What the transfer screen sends to receive an order: the order number and the lines with their quantities.</summary>
public sealed record ReceiveTransferOrderRequest
{
    public string DocumentNo { get; init; } = string.Empty;
    public List<ReceiveLineRequest> Lines { get; init; } = new();
}
