namespace BRARATIA.App.Services;

/// <summary>
/// Request passed to <see cref="IReturnTransactionService.CompleteReturnAsync"/>.
/// </summary>
public record CompleteReturnRequest(
    string       OriginalReceiptNo,
    int          StaffId,
    string       StoreId,
    string       ShiftId,
    string       DeviceId,
    int          ManagerOverrideStaffId,
    string       ReturnReasonCode,
    IReadOnlyList<ReturnLineDto> Lines,
    IReadOnlyList<RefundTenderDto> RefundTenders,
    bool         RefundTenderOverridden,
    string       DrawerId = ""
);

/// <summary>
/// Result returned by <see cref="IReturnTransactionService.CompleteReturnAsync"/>.
/// </summary>
public record CompleteReturnResult
{
    /// <summary>
    /// Success is the only flag set on every outcome; the nullable members below are left null
    /// where the return was not completed, so check Success before reading them.
    /// </summary>
    public bool    Success              { get; init; }
    public string? ReturnTransactionNo { get; init; }
    public string? ReceiptNo            { get; init; }
    public string? IdempotencyKey       { get; init; }
    /// <summary>
    /// ErrorReason carries the failure text; the shown record does not tie it to Success.
    /// </summary>
    public string? ErrorReason          { get; init; }
}

/// <summary>
/// Return safeguard parameters resolved for a store and item class.
/// </summary>
public record ReturnParametersDto(
    int?     ReturnPeriodDays,
    decimal? MaxReturnAmount,
    decimal  AlreadyReturnedAmount = 0
);
