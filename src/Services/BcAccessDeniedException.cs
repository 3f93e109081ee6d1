using System.Net;
using System.Net.Http;

namespace BRARATIA.App.Services;

/// <summary>
/// BC refused the action itself — a permission or licence check failed by
/// BCProApiHelper.VerifyPermission. Distinct from an infrastructure failure on the
/// same types (offline, 5xx, token-cache error): this one carries a <see cref="ReferenceId"/>
/// and a pinned message, so every surface renders it the same way instead of leaking the raw
/// back-office text. A subclass of HttpRequestException so every existing catch site keeps
/// firing; the dialog's chain walk surfaces the message instead of the connection text.
/// </summary>
public sealed class BcAccessDeniedException : HttpRequestException
{
    public BcAccessDeniedException(string referenceId, BcAccessDenialKind kind, HttpStatusCode statusCode)
        : base(BcAccessMessages.AccessDenied(referenceId), null, statusCode)
    {
        ReferenceId = referenceId;
        Kind = kind;
    }

    public string ReferenceId { get; }
    public BcAccessDenialKind Kind { get; }
}

/// <summary>The 401/403 triage rules the BC-side calls follow.</summary>
public static class BcAccessDenied
{
    // Crockford-ish alphabet: no 0/O or 1/I — the reference is read over the phone.
    private const string ReferenceAlphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
    private const int ReferenceLength = 8;

    // Back-office response bodies (AL Error(): "type,param1,param2,...,param10"). Metadata
    // language only — no PII, no secrets.
    private static readonly string[] LicencePatterns =
    {
        "license does not grant",
        "licence does not grant",
        "license does not allow",
        "licence does not allow",
        "does not have a license",
        "does not have a licence",
    };

    private static readonly string[] PermissionPatterns =
    {
        "current permissions prevented the action",
        "do not have the following permissions",
        "does not have the following permissions",
        "do not have permission",
        "does not have permission",
    };

    private static readonly System.Text.RegularExpressions.Regex CorrelationIdPattern =
        new(@"Correlation\s*Id\s*:\s*([a-f0-9\-]+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// 403 is always an answer (license/policy). 401 is a denial only when it survives a token
    /// refresh — otherwise it is just a stale bearer, which the existing retry loops handle.
    /// </summary>
    public static bool IsDenied(HttpStatusCode status, bool afterTokenRefresh) =>
        status == HttpStatusCode.Forbidden ||
        (afterTokenRefresh && status == HttpStatusCode.Unauthorized);

    /// <summary>licence → permission → unauthorized (the AL-chosen 401 vs 403 class).</summary>
    public static BcAccessDenialKind Classify(HttpStatusCode status, string? body)
    {
        // A null body is treated as empty, so classification then depends on status alone.
        var text = body ?? string.Empty;
        // Licence text is checked before permission text, so a body matching both is classed as
        // Licence; the status code only decides when neither matches.
        if (LicencePatterns.Any(p => text.Contains(p, StringComparison.OrdinalIgnoreCase)))
            return BcAccessDenialKind.Licence;
        if (PermissionPatterns.Any(p => text.Contains(p, StringComparison.OrdinalIgnoreCase)))
            return BcAccessDenialKind.Permission;
        // Any status other than 401 falls to Forbidden, including codes that are not 403.
        return status == HttpStatusCode.Unauthorized ? BcAccessDenialKind.Unauthorized : BcAccessDenialKind.Forbidden;
    }

    /// <summary>AL's error JSON ends with "Correlation Id: {messageId}" — the node-side join key.</summary>
    public static string? CorrelationIdOf(string? body)
    {
        // Null or empty bodies return null rather than running the regex.
        if (string.IsNullOrEmpty(body)) return null;
        var match = CorrelationIdPattern.Match(body);
        return match.Success ? match.Groups[1].Value : null;
    }

    public static string NewReferenceId()
    {
        Span<char> chars = stackalloc char[ReferenceLength];
        for (var i = 0; i < chars.Length; i++)
            chars[i] = ReferenceAlphabet[Random.Shared.Next(ReferenceAlphabet.Length)];
        return new string(chars);
    }

    /// <summary>
    /// Walks an exception chain for a denial — the dialogs wrap the exception that reaches their
    /// catch, and the chain walk is how the raw transport text gets rendered as the pinned
    /// message instead.
    /// </summary>
    public static BcAccessDeniedException? Find(Exception ex)
    {
        // Returns the outermost denial in the chain; a denial wrapped in any number of exceptions
        // is still found.
        for (Exception? e = ex; e != null; e = e.InnerException)
        {
            if (e is BcAccessDeniedException denial)
                return denial;
        }
        return null;
    }
}
