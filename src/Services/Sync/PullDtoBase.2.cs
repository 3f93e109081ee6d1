using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Envelope fields that BRARATIAConnect adds to every API response.
/// Subclasses add the actual data fields from the corresponding
/// BC table.
/// Field naming matches BRARATIAConnect v1.0.7 — camelCase, with
/// letter-suffixed all-caps segments kept as-is (per the
/// _x0030_-style fixes in the API).
/// </summary>
public abstract record PullDtoBase
{
    /// <summary>
    /// System timestamp from the source row's rowversion column.
    /// Stored on AppliedSyncCursor; round-tripped on the next pull
    /// to resume from where we stopped.
    /// </summary>
    [JsonPropertyName("systemRowVersion")]
    public string SystemRowVersion { get; init; } = "";

    /// <summary>
    /// True if the row was deleted on the store-server side. v1.0.1
    /// said Offerings never return deleted rows; v1.0.5 widens that
    /// to BackofficeConfig (which CAN now be deleted by C/AL code).
    /// Always emitted (no skip-false) per the API spec — useful for
    /// the App's prune step to know when to remove a local row.
    /// </summary>
    [JsonPropertyName("isDeleted")]
    public bool IsDeleted { get; init; }
}
