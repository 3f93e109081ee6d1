namespace BRARATIA.App.Services;

/// <summary>
/// The pinned, device-safe texts surfaces render for a refused action. Exactly two
/// texts — data minimization: no licence-module names, no plan/tier details, no extension
/// identifier, no back-office URL.
/// </summary>
public static class BcAccessMessages
{
    public const string AccessDeniedText = "Your account does not have access to perform this action. Contact your administrator.";

    public const string NotSetUpForPosText = "This account is not set up for POS. Contact your administrator.";

    public static string AccessDenied(string? referenceId) => WithReference(AccessDeniedText, referenceId);

    public static string NotSetUpForPos(string? referenceId) => WithReference(NotSetUpForPosText, referenceId);

    /// <summary>
    /// StartsWith rather than equality so texts carrying a " Reference: ..." suffix still match;
    /// ordinal keeps culture from changing the result.
    /// </summary>
    public static bool IsAccessMessage(string? text) =>
        !string.IsNullOrEmpty(text) &&
        (text.StartsWith(AccessDeniedText, StringComparison.Ordinal) ||
         text.StartsWith(NotSetUpForPosText, StringComparison.Ordinal));

    private static string WithReference(string text, string? referenceId) =>
        string.IsNullOrEmpty(referenceId) ? text : $"{text} Reference: {referenceId}";
}
