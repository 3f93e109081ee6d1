using System;
using System.Collections.Generic;

namespace BRARATIA.App.Services;

/// <summary>Outcome of <see cref="ISuspendService.SuspendAsync"/>.</summary>
public record SuspendResult
{
    public bool Success { get; init; }
    public string? ErrorReason { get; init; }
    public string? SuspendId { get; init; }
    public string? IdempotencyKey { get; init; }
    public bool PushedToRemote { get; init; }
    public string? PushWarning { get; init; }
    public bool IsOffline { get; init; }
}

/// <summary>The store's suspended sales; <paramref name="Notice"/> tells the operator why only local rows are shown (null when the merge succeeded).</summary>
public record StoreSuspendsResult(IReadOnlyList<SuspendedSaleSummary> Suspends, string? Notice);

/// <summary>One suspended sale in the recall list.</summary>
public record SuspendedSaleSummary(
    string SuspendId,
    int StaffId,
    string StaffName,
    DateTime SuspendedAt,
    DateTime ExpiresAt,
    int LineCount,
    decimal AmountInclTax,
    string? CustomerName,
    string? Comment,
    string? DocumentNo);

/// <summary>A suspended sale as the web UI lists it.</summary>
public class SuspendedTransactionDto
{
    public string SuspendId { get; set; } = string.Empty;
    public string DocumentNo { get; set; } = string.Empty;
    public string? CustomerName { get; set; }
    public string? Comment { get; set; }
    public int StaffId { get; set; }
    public decimal Amount { get; set; }
    public DateTime SuspendedAt { get; set; }
    public int LineCount { get; set; }
}
