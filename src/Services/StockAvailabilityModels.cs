using System;
using System.Collections.Generic;
using System.Linq;

namespace BRARATIA.App.Services;

/// <summary>
/// One line of a stock request — what the sale (or return, or V2 transfer)
/// wants to put somewhere or take out of somewhere.
///
/// • <see cref="QtyPerUom"/> is optional: supply it when the sale line carries
///   a unit-of-measure with a non-unit conversion.
/// • <see cref="LocationCode"/>, when set, overrides the request-level default.
/// • <see cref="LineId"/> is what the caller matches a <see cref="StockShortage"/>
///   back to.
/// • <see cref="ReservedFor"/> is the document this line is quoted against.
/// </summary>
public sealed record StockRequestLine(
    string ItemNo,
    string VariantCode,
    string UnitOfMeasure,
    decimal Quantity,
    decimal? QtyPerUom = null,
    string? LocationCode = null,
    string? LineId = null,
    string? ReservedFor = null);

/// <summary>
/// A single shortage the BC solver reported, threaded back to the calling line(s).
/// </summary>
public sealed record StockShortage(
    string ItemNo,
    string VariantCode,
    string LocationCode,
    decimal Available,
    decimal Requested,
    string Message,
    IReadOnlyList<string> LineIds);

/// <summary>
/// The solver's verdict on a stock request. Immutable and self-contained: no DB
/// refs, so toast composers and unit tests inspect it directly.
/// </summary>
public sealed record StockCheckResult(IReadOnlyList<StockShortage> Shortages)
{
    /// <summary>
    /// Shared instance with an empty shortage list, so Ok is true and Message is null; callers can
    /// return it without allocating a verdict for every skipped check.
    /// </summary>
    public static StockCheckResult Pass { get; } = new(Array.Empty<StockShortage>());

    /// <summary>True when there are no shortages.</summary>
    public bool Ok => Shortages.Count == 0;

    /// <summary>Concatenated shortage messages for sale-save toasts; null when Ok.</summary>
    public string? Message =>
        Shortages.Count == 0 ? null : string.Join(" ", Shortages.Select(s => s.Message));
}
