using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// Granted is the only status that allows the guarded action; Denied and Cancelled are distinct
/// outcomes.
/// </summary>
public enum OverrideStatus { Granted, Denied, Cancelled }

/// <summary>Outcome of an override request: status, approving staff id and reason.</summary>
public sealed record OverrideResult(OverrideStatus Status, int ApprovedByStaffId, string? Reason);

/// <summary>Whether an override is required.</summary>
public sealed record OverrideRule(bool Required);
