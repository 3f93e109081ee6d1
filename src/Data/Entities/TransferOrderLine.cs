/*
 * Holds one transfer order line as plain properties with no logic: the item, variant and unit, the
 * ordered, shipped, received, outstanding and to-ship or to-receive quantities, the from and to
 * codes, and a status string.
 */
namespace BRARATIA.App.Data.Entities;

/// <summary>
/// One line of a transfer order, keyed by DocumentNo and LineNo.
/// </summary>
public class TransferOrderLine : ISyncEntity
{
    public string DocumentNo { get; set; } = string.Empty;

    public int LineNo { get; set; }

    public int Id { get; set; }

    public string ItemNo { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// An empty string, not null, stands for no variant, because the property is non-nullable and
    /// starts empty.
    /// </summary>
    public string VariantCode { get; set; } = string.Empty;

    public string UnitOfMeasureCode { get; set; } = string.Empty;

    public decimal Quantity { get; set; }

    public decimal QuantityShipped { get; set; }

    public decimal QuantityReceived { get; set; }

    public decimal OutstandingQuantity { get; set; }

    public decimal QtyToShip { get; set; }

    public decimal QtyToReceive { get; set; }

    public string TransferFromCode { get; set; } = string.Empty;

    public string TransferToCode { get; set; } = string.Empty;

    public string Status { get; set; } = string.Empty;

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
