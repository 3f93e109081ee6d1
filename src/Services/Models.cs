/*
 * Positional records carrying the outcome of a manager override check and of opening a shift.
 */
namespace BRARATIA.App.Services;

/// <summary>
/// Callers may omit ApprovingUserId, which then stays null.
/// </summary>
public sealed record ManagerOverrideVerification(
    bool Authorized,
    int ApprovedByStaffId,
    string? Reason,
    string? ApprovingUserId = null);

public sealed record ShiftOpenResult(
    string? ShiftNo,
    bool Duplicate,
    string Status,
    string? Reason,
    string? ConflictingDevice);
