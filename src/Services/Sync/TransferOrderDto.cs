namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Inbound BC transfer-order header DTO. Property NAMES must match the
/// BC transfer orders API page 1:1.
/// </summary>
public sealed record TransferOrderDto : PullDtoBase
{
    /// <summary>
    /// Initialized with null! so the compiler accepts a non-nullable string that only
    /// deserialization fills; a header built in code without No carries a null.
    /// </summary>
    public string No { get; init; } = null!;
    public bool Queued { get; init; }
    public Guid ClientKey { get; init; }
    // BC "Transfer-from Code" — origin store.
    public string? TransferFromCode { get; init; }
    // BC "Transfer-to Code" — destination store.
    public string? TransferToCode { get; init; }
    // BC "In-Transit Code".
    public string? InTransitCode { get; init; }
    // BC "Direct Transfer" — ship and receive in one step, no in-transit leg.
    public bool DirectTransfer { get; init; }
    public string? Status { get; init; }
    /// <summary>
    /// Nullable so a header without a posting, shipment or receipt date stays null instead of
    /// becoming DateTime.MinValue.
    /// </summary>
    public DateTime? PostingDate { get; init; }
    public DateTime? ShipmentDate { get; init; }
    public DateTime? ReceiptDate { get; init; }
    public string? ExternalDocumentNo { get; init; }
    public string? AssignedUserId { get; init; }
    public string? LastShipmentNo { get; init; }
    public string? LastReceiptNo { get; init; }
}
