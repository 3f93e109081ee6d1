/*
 * User texts for a failed receipt print. Both say the sale is saved, and PaperNotReceived adds
 * syncing before the reprint.
 */
namespace BRARATIA.App.Services;

public static class ReceiptPrintMessages
{
    public const string PaperNotReceived =
        "The receipt could not be printed because the receipt paper settings have not been received from Business Central. The transaction is saved and will be uploaded. Sync the till, then reprint the receipt from the Transaction Journal.";

    public const string NotPrinted =
        "The receipt could not be printed. The transaction is saved and will be uploaded. Reprint the receipt from the Transaction Journal.";
}
