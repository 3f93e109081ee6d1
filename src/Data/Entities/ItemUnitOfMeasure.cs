/*
 * A synced row giving one unit of measure code for an item, with its quantity per unit and its
 * rounding precision.
 */
namespace BRARATIA.App.Data.Entities;

public class ItemUnitOfMeasure : ISyncEntity
{
    /// <summary>ItemUnitOfMeasure.ItemNo — links to parent Item.No.</summary>
    public string ItemNo { get; set; } = string.Empty;
    /// <summary>ItemUnitOfMeasure.Code — unit of measure code.</summary>
    public string Code { get; set; } = string.Empty;
    /// <summary>ItemUnitOfMeasure.QtyPerUnitOfMeasure.</summary>
    public decimal QtyPerUnitOfMeasure { get; set; }
    /// <summary>ItemUnitOfMeasure.QtyRoundingPrecision.</summary>
    public decimal QtyRoundingPrecision { get; set; }

    /// <summary>
    /// SystemId and SystemModifiedAt satisfy ISyncEntity, as on the other synced entities.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
