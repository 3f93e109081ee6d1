namespace BRARATIA.App.Services;

/// <summary>
/// Recognises a refusal the shop can fix — one that has to be put right by editing the
/// company's configuration in Business Central, not by retrying from the till.
/// </summary>
public static class BcConfigurationRejection
{
    /// <summary>
    /// Marks a refusal because returns are not allowed for the store.
    /// </summary>
    public const string ReturnsNotAllowedMarker = "does not allow returns for store";

    /// <summary>
    /// Marks a refusal because something the take-back needs is not configured for the store.
    /// </summary>
    public const string NotConfiguredMarker = "is not configured for store";

    /// <summary>
    /// True when the BC response marks a shop-fixable setup refusal rather than bad data:
    /// returns are not allowed for the store, or the store is not set up for what was taken
    /// back. Retrying will fail the same way until it is fixed in Business Central, so the
    /// caller must tell the cashier to set it up rather than "resend".
    /// </summary>
    public static bool IsConfigurationReason(string? reason) =>
        !string.IsNullOrWhiteSpace(reason) &&
        (reason.Contains(ReturnsNotAllowedMarker, StringComparison.OrdinalIgnoreCase) ||
         reason.Contains(NotConfiguredMarker, StringComparison.OrdinalIgnoreCase));
}
