using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>Outcome of <see cref="SaleService.CompleteSaleAsync"/>. On success carries the formatted transaction number.</summary>
public record CompleteSaleResult
{
    /// <summary>
    /// Defaults to false, so a result built without setting this reads as a failure; the other
    /// properties stay null unless set.
    /// </summary>
    public bool Success { get; init; }
    public string? TransactionNo { get; init; }
    public string? IdempotencyKey { get; init; }
    public string? ErrorReason { get; init; }
}
