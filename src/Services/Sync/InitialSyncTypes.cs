using System;
using System.Collections.Generic;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Result for the initial setup sync.
/// </summary>
public sealed record InitialSyncOutcome(
    InitialSyncState State,
    string? Message = null,
    string? ReferenceId = null,
    IReadOnlyList<DeviceOption>? Devices = null)
{
    /// <summary>
    /// Shared instance for the plain success case, carrying no message, reference id or device
    /// list. Records compare by value, so a freshly built outcome with only Complete set still
    /// equals this one.
    /// </summary>
    public static readonly InitialSyncOutcome Completed = new(InitialSyncState.Complete);
}

/// <summary>
/// Describes a unit of progress reported by the SyncEngine bootstrap.
/// </summary>
/// <param name="EntityName">Name/type of the entity currently being processed.</param>
/// <param name="EntitySet">Remote entity set that was queried.</param>
/// <param name="Index">Index of the entity in the bootstrap sequence.</param>
/// <param name="Total">Total number of bootstrap entities in the current phase.</param>
/// <param name="Phase">Bootstrap phase.</param>
/// <param name="Finished">True when the SyncEngine reported completion.</param>
public sealed record InitialSyncProgress(
    string EntityName,
    string EntitySet,
    int Index,
    int Total,
    int Phase,
    bool Finished);
