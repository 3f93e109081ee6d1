namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A per store threshold above which a security operation needs a given permission set.
/// </summary>
public class StoreOverrideRule : ISyncEntity
{
    public string StoreId { get; set; } = string.Empty;

    /// <summary>
    /// The name of the operation the rule applies to.
    /// </summary>
    public string SecurityOperation { get; set; } = string.Empty;

    /// <summary>
    /// Percentage above which PermissionSet is required, e.g. 10 means anything over ten per cent.
    /// </summary>
    public decimal ThresholdPct { get; set; }

    public string PermissionSet { get; set; } = string.Empty;

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
