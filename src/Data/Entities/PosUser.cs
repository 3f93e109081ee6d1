namespace BRARATIA.App.Data.Entities;

/// <summary>
/// BC POS User — 2026-03-14
/// PK: UserName (Text[128]) — matches the enterprise identity used on POS Setup.
/// OData PK is UserName.
/// Sync fetches POSUsers and upserts here before PosStaffs.
/// </summary>
public class PosUser : ISyncEntity
{
    /// <summary>BC PK — e.g. "AZURE\DEV".</summary>
    public string UserName { get; set; } = string.Empty;

    /// <summary>Authentication email — the separate credential used for Microsoft Entra (Azure AD) login.</summary>
    public string? AuthenticationEmail { get; set; }

    /// <summary>Contact email.</summary>
    public string? ContactEmail { get; set; }

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
