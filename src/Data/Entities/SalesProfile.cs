namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A sales profile: receipt printing and drawer settings for a store.
/// </summary>
public class SalesProfile : ISyncEntity
{
    /// <summary>
    /// Profile key; Staff.SalesProfile holds this value.
    /// </summary>
    public string ProfileId { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Store this profile belongs to.
    /// </summary>
    public string Store { get; set; } = string.Empty;

    /// <summary>
    /// Whether a slip prints without the clerk asking; SlipPrintingMethod says how.
    /// </summary>
    public bool PrintSlipAutomatically { get; set; }

    public string SlipPrintingMethod { get; set; } = string.Empty;

    /// <summary>
    /// Whether a completed sale's receipt is e-mailed.
    /// </summary>
    public bool EmailReceipt { get; set; }

    /// <summary>
    /// Drawer opened by registers using this profile.
    /// </summary>
    public string Drawer { get; set; } = string.Empty;

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }

    public Store? StoreNavigation { get; set; }
}
