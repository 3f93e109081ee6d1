namespace BRARATIA.App.Data.Entities;

/// <summary>
/// BC: POS User Setup (zaldarexPosUserSetup.json)
/// Per-user configuration linking a staff member to a POS terminal and salesperson.
/// </summary>
public class PosUserSetup : ISyncEntity
{
    /// <summary>BC field: userId — primary key (UserName strSysILHM).</summary>
    public string UserId { get; set; } = string.Empty;

    /// <summary>BC field: zaldarexPosDeviceId — FK → libC_ZaldarexPosDevice.</summary>
    public string? ZaldarexPosDeviceId { get; set; }

    /// <summary>BC field: salespersonPurchaserCode — FK → Salesperson/Purchaser.Code.</summary>
    public string? SalespersonPurchaserCode { get; set; }

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
