/*
 * Builds the operator text for each state of a staged operation: recovered, failed, stuck or a
 * refused customer. Each message about a StagedOperation row names it through Subject, so every
 * message about one row refers to it the same way. CustomerRejected takes only the customer number
 * and reason, with no row.
 */
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Operator-facing text for the outcome of an upload that Business Central processes in its job
/// queue; published on the UI bus as <c>bcOperationOutcome</c>.
/// </summary>
public static class StagedOperationMessages
{
    public static string Recovered(StagedOperation row) =>
        $"{Subject(row)} was posted in Business Central after all.";

    /// <summary>
    /// A blank or whitespace LastError gives "it did not say why." in place of the reason.
    /// </summary>
    public static string Error(StagedOperation row) =>
        $"Business Central could not post {Subject(row)}: "
        + (string.IsNullOrWhiteSpace(row.LastError) ? "it did not say why." : row.LastError.Trim());

    /// <summary>
    /// When processing is true, the message says the row is waiting too long. Otherwise it says the
    /// row is not being processed and shows its job queue status.
    /// </summary>
    public static string Stuck(StagedOperation row, bool processing) => processing
        ? $"{Subject(row)} is waiting too long in the Business Central job queue. Ask your administrator to check the job queue."
        : $"{Subject(row)} is not being processed by the Business Central job queue ({Status(row)}). Ask your administrator to restart the job queue entry.";

    public static string CustomerRejected(string customerNo, string reason) =>
        $"Business Central refused customer {customerNo}: {reason} The customer stays on this till; correct it and save it again.";

    /// <summary>
    /// For example, Kind "Sale", Operation "Post" and a blank Reference give "Sale Post". Trim
    /// removes the edge space left when Kind or Operation is empty.
    /// </summary>
    private static string Subject(StagedOperation row) =>
        string.IsNullOrWhiteSpace(row.Reference) ? $"{row.Kind} {row.Operation}".Trim() : $"{row.Kind} {row.Operation} {row.Reference}".Trim();

    private static string Status(StagedOperation row) =>
        string.IsNullOrWhiteSpace(row.JobQueueStatus) ? "no status" : row.JobQueueStatus;
}
