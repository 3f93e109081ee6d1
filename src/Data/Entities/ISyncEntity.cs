namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A row mirrored from Business Central, identified there by its system id and
/// last-modified stamp.
/// </summary>
public interface ISyncEntity
{
    /// <summary>
    /// Nullable so a row can exist locally before any Business Central id is known.
    /// </summary>
    Guid? SystemId { get; set; }
    DateTime SystemModifiedAt { get; set; }
}
