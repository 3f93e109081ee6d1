using System.Globalization;

namespace BRARATIA.App.Services;

/// <summary>
/// The wording every cashier-facing message uses when Business Central cannot take something.
/// </summary>
public static class BcOperatorReason
{
    /// <summary>
    /// Subjects are dropped into sentences after "the", so they stay lowercase and carry no
    /// article.
    /// </summary>
    public const string Entry = "entry";
    public const string OpeningAmount = "opening amount";
    public const string Transaction = "transaction";
    public const string QueuedSales = "queued sales";
    public const string ShiftClose = "shift close";
    public const string ShiftSuspend = "shift suspend";
    public const string ShiftResume = "shift resume";
    public const string ShiftOpen = "shift open";
    public const string Drop = "drop";
    public const string ShipToAddress = "ship-to address";
    public const string TransferOrder = "transfer order";
    public const string TransferShipment = "transfer shipment";
    public const string TransferReceipt = "transfer receipt";
    /// <summary>
    /// This is a complete sentence shown as is, not passed through Compose.
    /// </summary>
    public const string TransferListUnreachable = "Business Central could not be reached right now, so the transfer order list could not be checked. If this keeps happening, contact your administrator.";
    private const string ContactAdministrator = "If this keeps happening, contact your administrator.";
    private const string SentAgain = "It will be sent again automatically.";
    /// <summary>
    /// This plural form suits plural subjects such as queued sales.
    /// </summary>
    private const string SentAgainMany = "They will be sent again automatically.";
    private const string PleaseTryAgain = "Please try again.";

    /// <summary>
    /// This is a complete sentence shown as is, covering the case where only till-saved
    /// transactions can be listed.
    /// </summary>
    public const string SuspendListUnreachable = "Business Central could not be reached right now. Only transactions saved on this till are shown. If this keeps happening, contact your administrator.";

    public static string Unavailable(string subject) => Compose(subject, SentAgain);

    public static string UnavailableMany(string subject) => Compose(subject, SentAgainMany);

    /// <summary>Where nothing is sent to BC and nothing was lost: pick the receipt again, or resume the saved transaction.</summary>
    public static string TryAgain(string subject) => Compose(subject, PleaseTryAgain);

    /// <summary>
    /// What the cashier sees when a delivery is saved on the till but not yet accepted by
    /// Business Central.
    /// </summary>
    public static string SavedOnTillUndelivered(string subject) =>
        $"The {subject} was saved on this till. Business Central could not accept it right now. {SentAgain} {ContactAdministrator}";

    public static string SavedOnTillUndelivered(string subject, string? accessText)
    {
        // A non-blank access text replaces both the "could not accept" sentence and the
        // contact-administrator line. Null or whitespace falls back to the generic wording.
        if (!string.IsNullOrWhiteSpace(accessText))
            return $"The {subject} was saved on this till. {accessText} {SentAgain}";
        return SavedOnTillUndelivered(subject);
    }

    /// <summary>
    /// The refusal's own text when access was denied and a message came back; otherwise null.
    /// </summary>
    public static string? AccessText<T>(BcApiResult<T> result) =>
        result.AccessDenied && !string.IsNullOrWhiteSpace(result.ErrorMessage) ? result.ErrorMessage : null;

    /// <summary>
    /// The access text when there is one, otherwise the caller's fallback.
    /// </summary>
    public static string For<T>(BcApiResult<T> result, string fallback) =>
        AccessText(result) ?? fallback;

    /// <summary>Saved locally and waiting on another BC read or creation step.</summary>
    public static string SavedOnTillWaitingForCustomer(string subject) =>
        "The " + subject + " was saved on this till. It is sent to Business Central automatically once the customer has been created there.";

    /// <summary>Saved, but Business Central refused the document itself. Repeats its own reason.</summary>
    public static string SavedOnTillRefused(string subject, string reason) =>
        $"The {subject} was saved on this till, but Business Central refused it: {reason} It will be sent again automatically once the cause is fixed.";

    /// <summary>The shift itself has no BC record. The remedy is to let the shift sync first.</summary>
    public static string ShiftNotRegisteredYet(string subject) =>
        "The shift has not been registered in Business Central yet, so the " + subject +
        " cannot be sent. Wait for the shift to sync, then try again. If this keeps happening, contact your administrator.";

    /// <summary>
    /// Both amounts use the same two-decimal format, so the limit the cashier reads matches the one
    /// they must type.
    /// </summary>
    public static string DropExceedsExpectedCash(decimal amount, decimal expected, string drawerId) =>
        $"A drop of {Money(amount)} is more than the {Money(expected)} expected in drawer {drawerId} for this shift. Count the drawer and enter an amount up to {Money(expected)}.";

    /// <summary>
    /// Every value other than Close, Suspend and Resume maps to shift open, including Open itself
    /// and any undefined value.
    /// </summary>
    public static string ShiftSubject(ShiftTransition transition) => transition switch
    {
        ShiftTransition.Close => ShiftClose,
        ShiftTransition.Suspend => ShiftSuspend,
        ShiftTransition.Resume => ShiftResume,
        _ => ShiftOpen
    };

    /// <summary>
    /// The single decision on whether Business Central gave the call a verdict.
    /// </summary>
    public static bool IsVerdict<T>(BcApiResult<T> result) => result.Success || IsHttpVerdict(result);

    /// <summary>
    /// True when the refusal is an HTTP 400.
    /// </summary>
    public static bool IsHttpVerdict<T>(BcApiResult<T> result) =>
        result.StatusCode is 400;

    /// <summary>
    /// BC's own sentence when the refusal is an HTTP 400 that carries one; otherwise null.
    /// </summary>
    public static string? HttpVerdictReason<T>(BcApiResult<T> result) =>
        IsHttpVerdict(result) && HttpVerdictText(result.ErrorMessage) is { Length: > 0 } text ? text : null;

    /// <summary>
    /// The plain sentence carried by a BC-verdict refusal, taken from the response text
    /// starting at its first '{'.
    /// </summary>
    public static string HttpVerdictText(string? errorMessage)
    {
        // A null message is treated as empty text, so the caller always gets a string back rather
        // than an exception.
        var text = errorMessage ?? string.Empty;
        // Any prefix before the first '{' is cut off so that only the JSON body is parsed. When
        // there is no brace, the whole text is passed through unchanged.
        var start = text.IndexOf('{');
        // The status is fixed at 400 because this path only handles HTTP 400 refusals, whatever
        // the original call returned.
        return BcApiClient.ExtractBcErrorMessage(start >= 0 ? text[start..] : text, 400);
    }

    /// <summary>
    /// Invariant culture keeps the figures independent of the till's locale. For example, 1234.5
    /// becomes "1,234.50".
    /// </summary>
    private static string Money(decimal value) => value.ToString("N2", CultureInfo.InvariantCulture);

    /// <summary>
    /// For example, Unavailable(Drop) reads "Business Central could not accept the drop right now.
    /// It will be sent again automatically. If this keeps happening, contact your administrator."
    /// </summary>
    private static string Compose(string subject, string next)
        => $"Business Central could not accept the {subject} right now. {next} {ContactAdministrator}";
}
