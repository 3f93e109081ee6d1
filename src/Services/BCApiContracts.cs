using System.Collections.Generic;
using System.Text.Json.Nodes;

#nullable enable
namespace BRARATIA.App.Services;

// Result of one sales transaction push.
public sealed record TransactionPushResult(
    string? AssignedReceiptNo,
    string Outcome,
    string? ErrorText);

// Result of one cash-drop push.
public sealed record CashDropPushResult(
    int DrawerHistoryNo,
    string? DocumentNo,
    bool Duplicate,
    string? Status,
    string? Reason);

/// <summary>
/// Result of one drawer-entry push. Unlike a cash drop it carries no document number, only the
/// drawer history number, a duplicate flag, status and reason.
/// </summary>
public sealed record DrawerEntryPushResult(
    int DrawerHistoryNo,
    bool Duplicate,
    string? Status,
    string? Reason);

// One sales transaction to push.
public sealed record TransactionPushRequest(
    System.Guid ClientKey,
    string StoreId,
    string DeviceId,
    string PayloadJson);

// Result of a batch of transaction pushes. Delivered reports whether the
// batch reached the service; Unsupported reports that the service does not
// accept such pushes.
public sealed record TransactionPushBatchResult(
    bool Delivered,
    bool Unsupported,
    IReadOnlyList<BcApiResult<TransactionPushResult>> Results)
{
    /// <summary>
    /// Upper bound on operations in one batch, so callers split larger sets of transactions into
    /// batches of at most 50.
    /// </summary>
    public const int MaxOperations = 50;
    /// <summary>
    /// Shared results for batches that never reached the service. Both carry an empty result list,
    /// so callers must check the flags rather than counting results.
    /// </summary>
    public static readonly TransactionPushBatchResult NotDelivered = new(false, false, System.Array.Empty<BcApiResult<TransactionPushResult>>());
    public static readonly TransactionPushBatchResult NotSupported = new(false, true, System.Array.Empty<BcApiResult<TransactionPushResult>>());
}

// Result of one whole-return push.
public sealed record ReturnPushResult(
    string? No,
    bool Duplicate,
    string? Status,
    string? Reason);
