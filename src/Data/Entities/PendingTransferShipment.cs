namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Locally captured transfer shipment quantities waiting to be posted to BC.
/// This covers create/resume scenarios where the local POS already persisted
/// shipped quantities for a reserved transfer order before BC refreshed its own
/// QtyToShip values.
/// </summary>
public class PendingTransferShipment
{
    /// <summary>
    /// Local key; ClientKey identifies the shipment to the server so a retried post can be matched.
    /// </summary>
    public int Id { get; set; }
    /// <summary>
    /// DocumentNo and LineNo identify the transfer line the quantity is shipped against.
    /// </summary>
    public string DocumentNo { get; set; } = string.Empty;
    public string LocationCode { get; set; } = string.Empty;
    public int LineNo { get; set; }
    public string ItemNo { get; set; } = string.Empty;
    public string VariantCode { get; set; } = string.Empty;
    /// <summary>
    /// Quantity in UnitOfMeasureCode; only shipments not yet posted are kept here.
    /// </summary>
    public decimal Quantity { get; set; }
    public string UnitOfMeasureCode { get; set; } = string.Empty;
    public Guid ClientKey { get; set; }
    /// <summary>
    /// Moment of the local shipment in UTC.
    /// </summary>
    public DateTime ShippedAtUtc { get; set; }
}
