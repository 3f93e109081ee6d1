using System.Collections.Generic;

namespace BRARATIA.App.Services;

/// <summary>A suspended sale recalled back onto the till, with its transaction discount and lines.</summary>
public record RecalledSale(
    string SuspendId,
    decimal TransactionDiscountPct,
    decimal TransactionDiscountAmount,
    string? TransactionDiscountReasonCode,
    int? TransactionDiscountOverrideStaffId,
    IReadOnlyList<RecalledSaleLineDto> Lines,
    string? CustomerNo = null,
    string? CustomerName = null,
    string? Comment = null,
    string? DocumentNo = null,
    string? SalesPersonCode = null,
    string? SalesPersonName = null);

/// <summary>One recalled line: a <see cref="SuspendLineDto"/> with its line number in front.</summary>
public record RecalledSaleLineDto(
    int LineNo,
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
    string? VariantCode,
    decimal QtyPerUom,
    decimal? UomPriceBasis);
