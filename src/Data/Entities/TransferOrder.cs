namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A stock transfer order from one location to another.
/// </summary>
public class TransferOrder : ISyncEntity
{
    public int Id { get; set; }

    /// <summary>
    /// Transfer order number; Id is only the local key.
    /// </summary>
    public string No { get; set; } = string.Empty;

    public string TransferFromCode { get; set; } = string.Empty;

    public string TransferToCode { get; set; } = string.Empty;

    public string InTransitCode { get; set; } = string.Empty;

    /// <summary>
    /// A direct transfer has no in-transit location, so InTransitCode may be empty.
    /// </summary>
    public bool DirectTransfer { get; set; }

    public DateTime? PostingDate { get; set; }

    public DateTime? ShipmentDate { get; set; }

    public DateTime? ReceiptDate { get; set; }

    /// <summary>
    /// The transfer order's status; this device only reads it.
    /// </summary>
    public string Status { get; set; } = string.Empty;

    public string ExternalDocumentNo { get; set; } = string.Empty;

    public string AssignedUserId { get; set; } = string.Empty;

    public string LastShipmentNo { get; set; } = string.Empty;

    public string LastReceiptNo { get; set; } = string.Empty;

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
