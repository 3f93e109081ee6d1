namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Cached company logo for receipts and reports.
/// One row per environment (e.g. "TEST", "PROD").
/// Populated at login via the GetCompanyLogo BC endpoint.
/// </summary>
public class CompanyLogo : ISyncEntity
{
    /// <summary>Environment name used as primary key — "TEST" or "PROD".</summary>
    public string Id { get; set; } = string.Empty;

    /// <summary>Base64-encoded logo image (raw bytes from BC, may be empty).</summary>
    public string LogoBase64 { get; set; } = string.Empty;

    /// <summary>
    /// Same sync stamp pair as other synced entities; the logo row is replaced at login rather than
    /// edited locally.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
