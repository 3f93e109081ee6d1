using BRARATIA.App.Services.Sync;

namespace BRARATIA.App.Services;

/// <summary>What the transfer screen sends to create an order: the header and its lines.</summary>
public sealed record CreateTransferOrderRequest
{
    public CreateTransferOrderDto Order { get; init; } = new();
    public List<CreateTransferOrderLineDto> Lines { get; init; } = new();
}
