/*
 * Pulls a readable refusal reason out of a failed HTTP call. Only client-error statuses other than
 * 401, 408 and 429 qualify. The text after "Body: " in the exception message is read as JSON
 * shaped {"error":{"message":...}}, and correlation-id noise is stripped from the message. Every
 * other case returns null.
 */
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace BRARATIA.App.Services.Sync;

public static class BcRefusal
{
    private static readonly Regex CorrelationId = new(
        @"\s*Correlation\s*Id\s*:\s*[a-f0-9\-]*\.?",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private const string BodyMarker = "Body: ";

    public static string? From(Exception ex)
    {
        // Exceptions without a status code, such as connection failures, are not refusals and
        // yield null.
        if (ex is not HttpRequestException { StatusCode: { } status })
            return null;

        var code = (int)status;
        var isBusinessRefusal = code >= 400 && code < 500 &&
            status is
                not HttpStatusCode.Unauthorized and
                not HttpStatusCode.RequestTimeout and
                not HttpStatusCode.TooManyRequests;
        return isBusinessRefusal ? MessageFromBody(ex.Message) : null;
    }

    public static string? MessageFromBody(string? text)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;

        var marker = text.IndexOf(BodyMarker, StringComparison.Ordinal);
        // Without the marker the whole message is tried as JSON; any extra text before or after
        // the JSON makes the parse throw, which yields null.
        var body = marker >= 0
            ? text[(marker + BodyMarker.Length)..]
            : text;

        try
        {
            using var doc = JsonDocument.Parse(body);
            if (doc.RootElement.ValueKind == JsonValueKind.Object &&
                doc.RootElement.TryGetProperty("error", out var error) &&
                error.ValueKind == JsonValueKind.Object &&
                error.TryGetProperty("message", out var message) &&
                message.ValueKind == JsonValueKind.String)
            {
                return Clean(message.GetString());
            }
        }
        catch (JsonException)
        {
            // The body wasn't JSON we could read - fall through to the
            // caller's generic wording rather than invent a reason.
        }

        return null;
    }

    private static string? Clean(string? message)
    {
        if (string.IsNullOrWhiteSpace(message)) return null;
        // For example "Item blocked. CorrelationId: 1a2b-3c." becomes "Item blocked."; a message
        // that is only the id ends up empty and returns null.
        var cleaned = CorrelationId.Replace(message, string.Empty).Trim();
        return cleaned.Length == 0 ? null : cleaned;
    }
}
