using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>One entity the clone is prepared to execute, derived read-only
/// from the probed BC schedule + job topology.</summary>
public sealed record PlannedEntity(
    string JobCode,
    string EntitySet,
    int JobOrder,
    int Sequence,
    int BatchSize,
    string StoreId,
    string Direction,
    bool DetailLogging = false);

/// <summary>Per-entity execution evidence for one control run: the planned
/// entity, its result, and start/end timestamps.</summary>
public sealed record PlannedEntityRun(
    PlannedEntity Planned,
    SyncEntityResult Result,
    DateTime StartedUtc,
    DateTime EndedUtc);
