using System.Collections.Generic;

namespace BRARATIA.App.Services;

/// <summary>
/// Input for suspending (holding) the current sale. Lines carry the
/// line-discount fields so a resumed sale can re-apply the discount.
/// </summary>
/// <param name="DocumentNo">Optional pre-assigned document number; <c>null</c> when none is supplied.</param>
/// <param name="SalesPersonCode">Sales person attributed to the sale; null when none.</param>
/// <param name="SalesPersonName">Display name of the sales person; null when none.</param>
public record SuspendRequest(
    int StaffId,
    string StoreId,
    string DeviceId,
    string? CustomerNo,
    string? CustomerName,
    decimal TransactionDiscountPct,
    decimal TransactionDiscountAmount,
    string? TransactionDiscountReasonCode,
    int? TransactionDiscountOverrideStaffId,
    IReadOnlyList<SuspendLineDto> Lines,
    string? Comment = null,
    string? DocumentNo = null,
    string? SalesPersonCode = null,
    string? SalesPersonName = null);

/// <summary>
/// One held line, carrying the item, quantity, price, tax and discount
/// values of the cart line.
/// </summary>
/// <param name="VariantCode">Item variant code of the line; null when the line has no variant.</param>
/// <param name="QtyPerUom">
/// Per-unit conversion multiplier for the line's <paramref name="UnitOfMeasure"/>
/// (1 = base unit of measure).
/// </param>
/// <param name="UomPriceBasis">Optional price basis of the line; null when the line carries none.</param>
public record SuspendLineDto(
    string ItemNo,
    string Description,
    string UnitOfMeasure,
    decimal Quantity,
    decimal UnitPriceExclTax,
    decimal TaxRate,
    decimal LineDiscountPct,
    decimal LineDiscountAmount,
    string? LineDiscountReasonCode,
    int? LineDiscountOverrideStaffId,
    string? VariantCode = null,
    decimal QtyPerUom = 1m,
    decimal? UomPriceBasis = null);
