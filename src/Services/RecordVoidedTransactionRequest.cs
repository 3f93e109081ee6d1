namespace BRARATIA.App.Services;

/// <summary>What the sale screen sends when a whole transaction is voided.</summary>
public sealed record RecordVoidedTransactionRequest
{
    public string ShiftId { get; init; } = string.Empty;
    public string StoreId { get; init; } = string.Empty;
    public int StaffId { get; init; }
    public string? ReasonCode { get; init; }
    public int LineCount { get; init; }
    public decimal AmountInclTax { get; init; }
}
