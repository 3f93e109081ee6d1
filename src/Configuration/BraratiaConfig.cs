using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BRARATIA.App.Configuration;

/// <summary>
/// Read-only configuration tree for the desktop client.
/// </summary>
public record BraratiaConfig
{
    public required AzureAdConfig AzureAd { get; init; }
    public required BusinessCentralConfig BusinessCentral { get; init; }
}

/// <summary>
/// Microsoft Entra app-registration values the desktop client uses for
/// interactive MSAL sign-in. <see cref="Scopes"/> are the delegated permissions
/// requested at sign-in.
/// </summary>
public record AzureAdConfig
{
    /// <summary>
    /// Empty by default; no tenant is fixed unless configured.
    /// </summary>
    public string TenantId { get; init; } = "";
    public required string ClientId { get; init; }
    /// <summary>
    /// Loopback redirect used for interactive desktop sign-in.
    /// </summary>
    public string RedirectUri { get; init; } = "http://localhost";
    public string[] Scopes { get; init; } =
        ["https://api.businesscentral.dynamics.com/user_impersonation"];
}

/// <summary>
/// Addressing for the BC environment + company this install talks to.
/// </summary>
public record BusinessCentralConfig
{
    public required string BaseUrl { get; init; }
    public string ApiVersion { get; init; } = "v2.0";
    public required string EnvironmentName { get; init; }
    /// <summary>
    /// Both optional; nothing here requires either the company id or the name to be set.
    /// </summary>
    public string? CompanyId { get; init; }
    public string? CompanyName { get; init; }
}

/// <summary>
/// Application identity — the Entra tenant, the registered client id, and
/// its client secret. The client secret is protected at rest by
/// <see cref="DeviceIdentityStore"/> (DPAPI).
/// </summary>
public sealed record DeviceIdentity(string TenantId, string ClientId, string ClientSecret);

/// <summary>
/// Persists the <see cref="DeviceIdentity"/> as DPAPI-protected JSON, keyed to this
/// Windows user, so the secret is never stored as plain text.
/// </summary>
public sealed class DeviceIdentityStore
{
    /// <summary>
    /// Relative to the directory passed in, so each directory holds its own identity file.
    /// </summary>
    public const string FileName = "braratia.identity.dat";

    // DPAPI binds the blob to this entropy as well as the Windows user. Fixed on purpose so
    // the blob stays readable across versions.
    private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("BRARATIA.DeviceIdentity.v1");

    public DeviceIdentityStore(string directory) =>
        FilePath = Path.Combine(directory, FileName);

    public string FilePath { get; }

    /// <summary>
    /// Reads the persisted identity, or null when none is stored or it cannot be read
    /// (missing file, a corrupt blob, or DPAPI unable to decrypt — e.g. a different user or
    /// machine).
    /// </summary>
    public DeviceIdentity? Load()
    {
        if (!File.Exists(FilePath))
            return null;

        try
        {
            var protectedBytes = File.ReadAllBytes(FilePath);
            // Decryption only succeeds for the same Windows user and the same entropy bytes.
            var json = System.Security.Cryptography.ProtectedData.Unprotect(
                protectedBytes, Entropy, System.Security.Cryptography.DataProtectionScope.CurrentUser);
            // A JSON null literal also yields null here.
            return JsonSerializer.Deserialize<DeviceIdentity>(json);
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            return null; // unreadable under the current user / blob corrupt
        }
        catch (JsonException)
        {
            return null; // plaintext decoded but not JSON — treat as corrupt
        }
    }

    /// <summary>Writes the identity DPAPI-protected under the current user.</summary>
    public void Save(DeviceIdentity identity)
    {
        // Creates the folder on first save, since the file may be the first thing written there.
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
        var json = JsonSerializer.SerializeToUtf8Bytes(identity);
        // Overwrites any earlier identity in full.
        File.WriteAllBytes(FilePath, System.Security.Cryptography.ProtectedData.Protect(
            json, Entropy, System.Security.Cryptography.DataProtectionScope.CurrentUser));
    }
}
