/*
 * Defines two immutable records, both deriving from PullDtoBase, that carry synced order-payment
 * and customer-order-header data; every property is init-only, so values are set in an initializer
 * or copied with a with-expression.
 */
namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Because it is a sealed record, two instances compare equal when all their property values match,
/// and no type can derive from it.
/// </summary>
public sealed record OrderPaymentOperationDto : PullDtoBase
{
    public int PaymentNo { get; init; }
    public Guid ClientKey { get; init; }
    public string SalesDocumentType { get; init; }
    public string SalesDocumentNo { get; init; }
    public string StoreId { get; init; }
    public string ShiftNo { get; init; }
    public string DrawerId { get; init; }
    public decimal Amount { get; init; }
    public string ProcessingStatus { get; init; }
    public string? LastError { get; init; }
    public int RetryCount { get; init; }
    public DateTime? ProcessedDateTime { get; init; }
    public string? JobQueueStatus { get; init; }
    public bool JobOverdue { get; init; }
}

public sealed record CustomerOrderHeaderDto : PullDtoBase
{
    public string SalesOrderNo { get; init; }
    public string StoreId { get; init; }
    public int? StaffId { get; init; }
    public string? StaffName { get; init; }
    public string? CustomerNo { get; init; }
    public string? CustomerName { get; init; }
    /// <summary>
    /// The order date is held as text, so any parsing into a date is left to the code that reads
    /// it.
    /// </summary>
    public string OrderDate { get; init; }
    public bool IsLayaway { get; init; }
    public bool IsCustomerOrder { get; init; }
    public decimal DepositPercentage { get; init; }
    public decimal LayawayMinDepositPct { get; init; }
    public decimal AmountIncludingVAT { get; init; }
    /// <summary>
    /// Null here means no value was supplied, which is not the same as zero.
    /// </summary>
    public decimal? PrepaymentAmountInvoiced { get; init; }
    public decimal? BalanceDue { get; init; }
    public string? FulfillmentStatus { get; init; }
    public string? PaymentMethodCode { get; init; }
    public string? PosReceiptNo { get; init; }
}
