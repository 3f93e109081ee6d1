namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Quantity of an item/variant at a location held back by a document.
/// </summary>
public class ItemStockReservation
{
    public string LocationCode { get; set; } = string.Empty;

    public string DocumentNo { get; set; } = string.Empty;

    public string ItemNo { get; set; } = string.Empty;

    public string VariantCode { get; set; } = string.Empty;

    public decimal Quantity { get; set; }
}
