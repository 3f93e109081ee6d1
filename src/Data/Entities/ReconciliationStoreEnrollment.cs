namespace BRARATIA.App.Data.Entities;

/// <summary>
/// The device side copy of an outlet this register belongs to: the outlet's
/// identifier and its display name.
/// </summary>
public class ReconciliationStoreEnrollment : ISyncEntity
{
    /// <summary>
    /// The outlet's identifier.
    /// </summary>
    public string StoreId { get; set; } = string.Empty;

    /// <summary>
    /// Display name only; may be null where the server sent none.
    /// </summary>
    public string? StoreName { get; set; }

    /// <summary>
    /// Sync identity and modification time, as on the other synced rows.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
