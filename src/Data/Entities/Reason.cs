namespace BRARATIA.App.Data.Entities;

/// <summary>
/// BC: Reason Code table (libC_Reason.json)
/// Stores returns, voids, price overrides, and income/expense reason rows.
/// </summary>
public class Reason : ISyncEntity
{
    /// <summary>BC field: Code — primary key.</summary>
    public string Code { get; set; } = string.Empty;

    /// <summary>BC field: Type — POS action category.</summary>
    public ReasonType Type { get; set; }

    /// <summary>BC field: Purpose — semantic meaning of the reason.</summary>
    public ReasonPurpose Purpose { get; set; }

    /// <summary>BC field: Description.</summary>
    public string Description { get; set; } = string.Empty;

    /// <summary>BC field: Store — empty string means all stores.</summary>
    public string Store { get; set; } = string.Empty;

    /// <summary>BC field: Active.</summary>
    public bool Active { get; set; }

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
