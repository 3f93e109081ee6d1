/*
 * Holds one per-entity-set step of a sync session as a mutable record, with created, updated and
 * skipped row counts, start and end times, and the outcome.
 */
using System;

namespace BRARATIA.App.Services;

/// <summary>
/// Einzelzeile im Session-Detail-Log - wird dem Session-
/// Zusammenfassungseintrag mit einer LineNo zugeordnet.
/// </summary>
public sealed record BcSyncSessionDetailReport
{
    public int SessionNo { get; set; }
    public int LineNo { get; set; }
    public string EntitySet { get; set; } = string.Empty;
    public int Sequence { get; set; }
    public int BatchSize { get; set; }
    public int RowsCreated { get; set; }
    public int RowsUpdated { get; set; }
    public int RowsSkipped { get; set; }
    public DateTime StartedDateTime { get; set; }
    public DateTime EndedDateTime { get; set; }
    public bool Success { get; set; }
    /// <summary>
    /// Defaults to an empty string rather than null, so a successful line needs no error
    /// assignment.
    /// </summary>
    public string ErrorText { get; set; } = string.Empty;
}
