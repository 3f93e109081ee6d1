namespace BRARATIA.App.Services;



/// <summary>
/// Result of pushing a parked sale to the back office; Duplicate flags a push the back office
/// reports as already received, so callers can treat a retried push as done instead of parking the
/// sale twice.
/// </summary>
public sealed record SuspendPushResult(

    string DocumentNo,

    string No,

    bool Duplicate,

    string Status,

    string Reason);



/// <summary>

/// Một bản ghi từ BC resume list (đã hydrate thin meta để UI hiển thị).

/// </summary>

public sealed record BcSuspendedSaleDto(

    Guid SystemId = default,

    string DocumentNo = "",

    string? SellToCustomerNo = null,

    string? SellToCustomerName = null,

    string? Comments = null,

    int StaffId = 0,

    string? StaffName = null,

    string? DrawerId = null,

    string? StoreId = null,

    decimal AmountInclTax = 0m,

    Guid? ClientIdempotencyKey = null,

    DateTime SystemCreatedAt = default,

    DateTime SystemModifiedAt = default,

    int? LineCount = null);



/// <summary>

/// Một dòng POSSale.<c>lines</c>.

/// </summary>

public sealed record BcResumeLineDto(

    int LineNo,

    string ItemNo,

    string Description,

    string UnitOfMeasure,

    string? VariantCode,

    decimal QtyPerUom,

    decimal Quantity,

    decimal UnitPriceExclTax,

    decimal TaxRate,

    decimal LineDiscountPct,

    decimal LineDiscountAmount);
