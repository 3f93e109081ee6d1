/*
 * Holds the totals of one sync session for a job, store and device, with created, deduplicated,
 * rejected and total row counts plus status text.
 */
using System;

namespace BRARATIA.App.Services;

/// <summary>
/// Session-Zusammenfassung einer Sync-Session.
/// </summary>
public sealed record BcSyncSessionReport
{
    public string JobCode { get; set; } = string.Empty;
    public string StoreId { get; set; } = string.Empty;
    public string DeviceId { get; set; } = string.Empty;
    public string Direction { get; set; } = string.Empty;
    public DateTime StartedDateTime { get; set; }
    public DateTime EndedDateTime { get; set; }
    public int RowsCreated { get; set; }
    public int RowsDeduplicated { get; set; }
    public int RowsRejected { get; set; }
    /// <summary>
    /// Set separately from the three counters above, and nothing here makes them add up.
    /// </summary>
    public int RowsTotal { get; set; }
    public string Status { get; set; } = string.Empty;
    public string ErrorText { get; set; } = string.Empty;
}
