namespace BRARATIA.App.Data.Entities;

/// <summary>ItemVariant.codeItemNo + ItemVariant.variantCode — composite primary key (no rerouting).</summary>
public class ItemVariant : ISyncEntity
{
    /// <summary>ItemVariant.itemNo — links to parent Item.No.</summary>
    public string ItemNo { get; set; } = string.Empty;
    /// <summary>ItemVariant.variantCode.</summary>
    public string Code { get; set; } = string.Empty;
    /// <summary>ItemVariant.variantDescription.</summary>
    public string Description { get; set; } = string.Empty;
    /// <summary>ItemVariant.variantDescription2.</summary>
    public string? Description2 { get; set; }
    /// <summary>ItemVariant.variantBlocked — true if the variant is fully blocked.</summary>
    public bool Blocked { get; set; }
    /// <summary>ItemVariant.variantSalesBlocked — true if the variant is blocked for sales.</summary>
    public bool SalesBlocked { get; set; }
    /// <summary>ItemVariant.variantQtyByLocation — POS-filtered quantity.</summary>
    public decimal QtyByLocation { get; set; }

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
