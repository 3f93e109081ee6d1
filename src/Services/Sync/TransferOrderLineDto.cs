namespace BRARATIA.App.Services.Sync;

/// <summary>
/// One line on a TransferOrderDto. Lines are not carried inline on the
/// header DTO. Property NAMES must match the BC transfer order lines
/// API page 1:1.
/// </summary>
public sealed record TransferOrderLineDto : PullDtoBase
{
    // BC Document No. — FK back to the parent header.
    public string DocumentNo { get; init; } = null!;
    // BC Line No. — (DocumentNo, LineNo) is the BC PK.
    public int LineNo { get; init; }
    /// <summary>
    /// ItemNo is declared non-nullable, but null! means a payload without it still deserializes to
    /// null.
    /// </summary>
    public string ItemNo { get; init; } = null!;
    public string? Description { get; init; }
    public string? VariantCode { get; init; }
    public string? UnitOfMeasureCode { get; init; }
    public decimal Quantity { get; init; }
    public decimal QuantityShipped { get; init; }
    public decimal QuantityReceived { get; init; }
    public decimal OutstandingQuantity { get; init; }
    /// <summary>
    /// Quantity, shipped, received and outstanding are kept as separate fields, so a partly shipped
    /// line keeps its progress, e.g. 10 ordered and 4 shipped beside 6 outstanding.
    /// </summary>
    public decimal QtyToShip { get; init; }
    public decimal QtyToReceive { get; init; }
    // BC "Transfer-from Code" — per-line origin store.
    public string? TransferFromCode { get; init; }
    // BC "Transfer-to Code" — per-line destination store.
    public string? TransferToCode { get; init; }
    public string? Status { get; init; }
}
