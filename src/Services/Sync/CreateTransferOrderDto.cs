/*
 * Holds the header fields posted to create a transfer order, with date-only dates unlike the
 * DateTime values on the pulled header record.
 */
namespace BRARATIA.App.Services.Sync;

/// <summary>
/// POST body for the BC transfer order create page.
/// </summary>
public sealed record CreateTransferOrderDto
{
    /// <summary>
    /// Starts null despite its non-nullable type, so callers must set it.
    /// </summary>
    public string No { get; init; } = null!;
    public string TransferFromCode { get; init; } = string.Empty;
    public string TransferToCode { get; init; } = string.Empty;
    public string? InTransitCode { get; init; }
    public bool DirectTransfer { get; init; }
    public DateOnly PostingDate { get; init; }
    public DateOnly ShipmentDate { get; init; }
    public DateOnly ReceiptDate { get; init; }
    public string? ExternalDocumentNo { get; init; }
}
