using System.Text.Json;
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

/// <summary>Row shape of the companyLogo endpoint — single row (or empty when no logo).</summary>
public sealed record CompanyLogoDto : PullDtoBase
{
    /// <summary>
    /// Null or empty when the company has no logo; decode only when present.
    /// </summary>
    public string? LogoBase64 { get; set; }
}
