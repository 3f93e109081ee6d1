/*
 * Holds the staff-facing texts shown when the start-up catalogue download cannot go ahead, as
 * fixed constants plus small builders that add a reference id or the names of lists.
 */
namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Messages for the start-up catalogue download - written for a member of staff, not a
/// developer.
/// </summary>
public static class InitialSyncMessages
{
    public const string BusinessCentralUnreachable = "Business Central could not be reached. Check the internet connection, then choose Retry.";

    public const string NoCompanySelected = "No Business Central company is selected on this till. Exit and start the till again to complete setup.";

    public const string NoDownloadJobs = "No sync jobs are set up in Business Central for this till. In Business Central, open Sync Jobs and choose Restore default setup, then choose Retry.";

    public const string SyncPlanNotReceived = "Business Central did not return its sync plan.";

    public const string NoDevicesReceived = "Business Central did not send any POS devices for this company. Set up the POS device in Business Central, then choose Retry.";

    public const string DownloadIncomplete = "The download did not finish. Choose Retry to continue from where it stopped.";

    public const string InitialSyncPending = "The first download has not finished on this till.";

    public const string DownloadFailedText = "The download could not be completed. Contact your administrator.";

    /// <summary>
    /// DownloadFailed("A1") returns the generic failure text followed by " Reference: A1".
    /// </summary>
    public static string DownloadFailed(string referenceId) => WithReference(DownloadFailedText, referenceId);

    public static string WithReference(string text, string referenceId) => $"{text} Reference: {referenceId}";

    /// <summary>
    /// dependentList is the list planned too early and requiredList is the list it needs, so the
    /// message asks for requiredList to get the lower Sequence.
    /// </summary>
    public static string ListBeforeItsParent(string dependentList, string requiredList) =>
        $"The list {dependentList} is set to download before {requiredList}, which it needs. " +
        $"In Business Central, open Sync Jobs, open Lists included and give {requiredList} a lower Sequence than {dependentList}, then choose Retry.";

    /// <summary>
    /// Names are joined with a comma and a space, so "Items" and "Prices" read "Items, Prices".
    /// </summary>
    public static string MissingSellingLists(IEnumerable<string> lists) =>
        "Business Central's sync plan has no enabled line for " + string.Join(", ", lists) +
        ". The till needs these lists to sell. Add them in Sync Jobs, Lists included, or choose Restore default setup.";
}
