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
