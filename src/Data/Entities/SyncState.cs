namespace BRARATIA.App.Data.Entities;

/// <summary>
/// One row per synced entity name (<c>"Item"</c>, <c>"Staff"</c>, ...): where the
/// last sync attempt for that entity got to.
/// </summary>
public class SyncState
{
    /// <summary>
    /// Name of the synced entity.
    /// </summary>
    public string EntityName { get; set; } = string.Empty;

    /// <summary>
    /// The cursor the server returned on the last pull that finished; opaque to this register.
    /// </summary>
    public string? LastCursor { get; set; }

    /// <summary>
    /// Last run and last success times differ while a sync keeps failing.
    /// </summary>
    public DateTime? LastRunUtc { get; set; }

    public DateTime? LastSuccessUtc { get; set; }

    public string? LastError { get; set; }

    /// <summary>
    /// Refusal text returned by the server, kept apart from LastError.
    /// </summary>
    public string? BcRefusal { get; set; }

    public int Status { get; set; }

    /// <summary>
    /// Null until the first full pull of this entity has finished.
    /// </summary>
    public DateTime? InitialCompletedUtc { get; set; }

    public int? RecordCount { get; set; }

    public string? LastErrorReference { get; set; }
}
