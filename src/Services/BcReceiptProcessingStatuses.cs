/*
 * Receipt processing status strings in PascalCase, spelled exactly like their member names.
 */
namespace BRARATIA.App.Services;

public static class BcReceiptProcessingStatuses
{
    public const string Error = "Error";
    public const string NeedsAttention = "NeedsAttention";
    public const string Posted = "Posted";
}
