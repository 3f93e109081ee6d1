namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A barcode of an item, in a unit of measure and optionally a variant.
/// </summary>
public class ItemBarcode : ISyncEntity
{
    public int Id { get; set; }

    public string ItemNo { get; set; } = string.Empty;

    public string Barcode { get; set; } = string.Empty;

    public string UnitOfMeasure { get; set; } = string.Empty;

    public string? VariantCode { get; set; }

    public Item? ItemNavigation { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
