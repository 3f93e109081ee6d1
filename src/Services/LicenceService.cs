using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Evaluates the licence token Business Central sent with the reconciliation setup
/// (<c>ReconciliationConfig.LicenceToken</c>). The token is a compact signed token,
/// <c>base64url(header).base64url(claims).base64url(signature)</c>, whose header names the signing key
/// (<c>kid</c>, one of <see cref="LicencePublicKeys.All"/>). The signature is checked with RSA SHA-256
/// PKCS#1 v1.5 over the first two parts before any claim is read; the algorithm is fixed here, never taken
/// from the token. Everything that cannot be verified is refused, with the text the cashier sees as Reason.
/// </summary>
public sealed class LicenceService : ILicenceService
{
    /// <summary>The only algorithm a licence may carry.</summary>
    private const string Algorithm = "RS256";
    private const string CancelledStatus = "cancelled";
    /// <summary>A clock this far behind the last time seen still counts as not moved back.</summary>
    private static readonly TimeSpan ClockTolerance = TimeSpan.FromMinutes(5);
    /// <summary>Days the till may go without verifying its licence when the token names no limit.</summary>
    private const int DefaultOfflineDays = 30;
    /// <summary>How long before expiry the till warns when the token names no warning date.</summary>
    private static readonly TimeSpan DefaultNotice = TimeSpan.FromDays(14);

    private readonly BraratiaDbContext _db;
    private readonly ILocalSettingsService _settings;
    private readonly IConfigService _config;
    private readonly ILogger<LicenceService> _logger;

    public LicenceService(BraratiaDbContext db, ILocalSettingsService settings, IConfigService config,
        ILogger<LicenceService> logger)
    {
        _db = db;
        _settings = settings;
        _config = config;
        _logger = logger;
    }

    public async Task<LicenceStatus> EvaluateAsync()
    {
        var config = await _db.ReconciliationConfigs.AsNoTracking().FirstOrDefaultAsync();
        if (config is null || string.IsNullOrWhiteSpace(config.LicenceToken))
            return Refuse("not-received", LicenceMessages.NotReceived);

        var parts = config.LicenceToken.Trim().Split('.');
        if (parts.Length != 3
            || Base64UrlDecode(parts[0]) is not { } headerBytes
            || Base64UrlDecode(parts[2]) is not { } signature
            || ReadObject(headerBytes) is not { } header)
            return Refuse("malformed", LicenceMessages.Invalid);

        // The signature first: no claim is read from a token that is not signed by a listed key.
        if (Text(header, "alg") != Algorithm
            || Text(header, "kid") is not { } kid
            || !LicencePublicKeys.All.TryGetValue(kid, out var pem)
            || !SignatureHolds(pem, parts[0] + "." + parts[1], signature))
            return Refuse("not-trusted", LicenceMessages.NotTrusted);

        if (Base64UrlDecode(parts[1]) is not { } claimBytes || ReadObject(claimBytes) is not { } claims
            || Time(claims, "exp") is not { } validUntil)
            return Refuse("malformed-claims", LicenceMessages.Invalid);

        var tenant = _config.GetCurrentOrDefault().AzureAd.TenantId;
        if (string.IsNullOrWhiteSpace(tenant)
            || !string.Equals(Text(claims, "tid"), tenant, StringComparison.OrdinalIgnoreCase))
            return Refuse("other-tenant", LicenceMessages.OtherTenant);

        if (config.SubscriptionGuid is not { } subscription
            || !Guid.TryParse(Text(claims, "sid"), out var tokenSubscription)
            || tokenSubscription != subscription)
            return Refuse("other-subscription", LicenceMessages.OtherSubscription);

        if (string.Equals(Text(claims, "status"), CancelledStatus, StringComparison.OrdinalIgnoreCase))
            return Refuse("cancelled", LicenceMessages.Cancelled);

        var now = DateTime.UtcNow;
        if (now > validUntil)
            return Refuse("expired", LicenceMessages.Expired(validUntil));

        var issuedAt = Time(claims, "iat");
        var lastSeen = ParseUtc(await _settings.GetAsync(LocalSettingsKeys.LicenceLastSeenUtc));
        if ((lastSeen is { } seen && now + ClockTolerance < seen)
            || (issuedAt is { } issued && now + ClockTolerance < issued))
            return Refuse("clock-moved-back", LicenceMessages.ClockMovedBack);
        if (lastSeen is null || now > lastSeen)
            await _settings.SetAsync(LocalSettingsKeys.LicenceLastSeenUtc,
                now.ToString("O", CultureInfo.InvariantCulture));

        // The last verification is the last successful download of the reconciliation setup that
        // carries the token, or the token's issue time when the till has no record of it.
        var offlineDays = claims.TryGetProperty("offlineDays", out var days) && days.ValueKind == JsonValueKind.Number
            ? days.GetInt32() : DefaultOfflineDays;
        var verifiedAt = await _db.SyncStates.AsNoTracking()
            .Where(s => s.EntityName == "ReconciliationConfig")
            .Select(s => s.LastSuccessUtc)
            .FirstOrDefaultAsync() ?? issuedAt;
        if (verifiedAt is null || now - verifiedAt.Value > TimeSpan.FromDays(offlineDays))
            return Refuse("sync-needed", LicenceMessages.SyncNeeded(offlineDays));

        return new LicenceStatus(true, null, validUntil, Time(claims, "warnFrom") ?? validUntil - DefaultNotice);
    }

    private LicenceStatus Refuse(string code, string reason)
    {
        _logger.LogWarning("Licence refused: {Code}", code);
        return new LicenceStatus(false, reason, null, null);
    }

    private static bool SignatureHolds(string pem, string signedPart, byte[] signature)
    {
        try
        {
            using var rsa = RSA.Create();
            rsa.ImportFromPem(pem);
            return rsa.VerifyData(Encoding.ASCII.GetBytes(signedPart), signature,
                HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }
        catch (CryptographicException)
        {
            return false;
        }
    }

    private static byte[]? Base64UrlDecode(string part)
    {
        if (part.Length == 0) return null;
        var s = part.Replace('-', '+').Replace('_', '/');
        s = s.PadRight(s.Length + (4 - s.Length % 4) % 4, '=');
        try { return Convert.FromBase64String(s); }
        catch (FormatException) { return null; }
    }

    private static JsonElement? ReadObject(byte[] json)
    {
        try
        {
            using var doc = JsonDocument.Parse(json);
            return doc.RootElement.ValueKind == JsonValueKind.Object ? doc.RootElement.Clone() : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static string? Text(JsonElement obj, string name) =>
        obj.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

    /// <summary>A time claim in seconds since 1970 (UTC).</summary>
    private static DateTime? Time(JsonElement obj, string name) =>
        obj.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt64(out var seconds)
            ? DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime : null;

    private static DateTime? ParseUtc(string? value) =>
        DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var t)
            ? t.ToUniversalTime() : null;
}
