namespace BRARATIA.App.Services;

/// <summary>
/// Result of resolving a UoM switch against BC.
/// </summary>
public record UomSwitchResolution(
    bool Found,
    bool Recompute,
    decimal QtyPerUom,
    decimal UnitPrice,
    decimal AmountBasis);
