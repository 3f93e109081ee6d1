namespace BRARATIA.App.Services;

/// <summary>
/// Turns the synced <c>CompanyLogo.LogoBase64</c> (raw Base64) into image bytes for the document
/// headers.
/// </summary>
public static class CompanyLogoResolver
{
    /// <summary>Returns null for empty or invalid Base64, so the documents fall back to the bundled logo.</summary>
    public static byte[]? Decode(string? base64)
    {
        if (string.IsNullOrWhiteSpace(base64)) return null;
        try
        {
            var bytes = Convert.FromBase64String(base64.Trim());
            return bytes.Length > 0 ? bytes : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }
}
