/*
 * Builds the user-facing texts shown when a till number cannot be generated, each naming the store
 * and telling the user to sync the till or change the Store card. FieldCaption turns a counter
 * type into the caption of its format field, and the message builders take that caption so the
 * text names the field the user has to edit.
 */
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// User-facing strings for till number generation. Kept together so the same advice is
/// given wherever a number fails to generate: empty settings, sync ordering, and numbers
/// longer than Business Central allows.
/// </summary>
internal static class TillNumberMessages
{
    public const string SequenceLengthCaption = "Till Sequence Length";

    /// <summary>
    /// The safe drop and bank drop captions come from TillReadinessMessages so both places show the
    /// same wording; any type not listed falls back to its enum name.
    /// </summary>
    public static string FieldCaption(NumberCounterType type) => type switch
    {
        NumberCounterType.Receipt       => "Till Receipt No. Format",
        NumberCounterType.ReturnReceipt => "Till Return Receipt No. Format",
        NumberCounterType.Transaction   => "Till Transaction No. Format",
        NumberCounterType.Shift         => "Till Shift No. Format",
        NumberCounterType.Suspend       => "Till Suspend No. Format",
        NumberCounterType.SafeDrop      => TillReadinessMessages.TillSafeDropNoFormatCaption,
        NumberCounterType.BankDrop      => TillReadinessMessages.TillBankDropNoFormatCaption,
        _                               => type.ToString()
    };

    public static string FieldNotFilledIn(string fieldCaption, string? storeId)
        => $"{fieldCaption} is not filled in for store {storeId}. " +
           "Enter it on the Store card in Business Central and sync the till before using it.";

    public static string StoreNotSynced(string? storeId)
        => $"Store {storeId} has not been received from Business Central yet. " +
           "Sync the till and try again.";

    public static string MaxLengthNotReceived(string? storeId)
        => $"The maximum number length for store {storeId} has not been received from Business Central yet. " +
           "Sync the till and try again.";

    /// <summary>
    /// The reported length is prefix plus sequence length. Example: prefix 6, sequence 8 and
    /// maximum 12 report 14 characters.
    /// </summary>
    public static string FormatTooLong(string fieldCaption, string? storeId, int prefixLength, int sequenceLength, int maxLength)
        => $"{fieldCaption} for store {storeId} produces numbers of {prefixLength + sequenceLength} characters, " +
           $"but Business Central allows at most {maxLength}. Shorten it or reduce {SequenceLengthCaption} on the Store card.";

    /// <summary>
    /// Unlike FormatTooLong, this reports an actual candidate number and its own length.
    /// </summary>
    public static string NumberTooLong(string candidate, int maxLength, string? storeId)
        => $"The number '{candidate}' is {candidate.Length} characters, which exceeds the maximum of " +
           $"{maxLength} allowed by Business Central. Shorten the number format or sequence length " +
           $"configured for store {storeId}.";

    /// <summary>
    /// The attempts count is shown exactly as the caller passes it.
    /// </summary>
    public static string NoUniqueNumber(string fieldCaption, string? storeId, int attempts)
        => $"The till could not find an unused number from {fieldCaption} for store {storeId} " +
           $"after {attempts} attempts. Contact your administrator.";
}
