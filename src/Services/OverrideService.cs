using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>Outcome of an override request: status, approving staff id and reason.</summary>
public sealed record OverrideResult(OverrideStatus Status, int ApprovedByStaffId, string? Reason);

/// <summary>Whether an override is required.</summary>
public sealed record OverrideRule(bool Required);
