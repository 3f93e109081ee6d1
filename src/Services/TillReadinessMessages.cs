/*
 * Builds the manager-facing text for till-readiness findings: fixed captions and reason fragments
 * as constants, and one method per finding that joins its arguments into fixed wording. The
 * methods take no state and keep none; each returns a new string made by concatenation or
 * interpolation. Two methods hand off to TillNumberMessages, so a blank store field and a store
 * that has not been received are worded the same way as in that class.
 */
namespace BRARATIA.App.Services;

/// <summary>
/// Shop-floor wording for every till-readiness check. Each message says
/// what is missing or wrong and where it can be fixed in Business Central.
/// </summary>
internal static class TillReadinessMessages
{
    // Check names, as shown to managers
    public const string LocationCodeCaption = "Location Code";
    /// <summary>
    /// These captions are the Business Central field names, spelled exactly as shown to managers,
    /// so they can be found on the store setup in Business Central.
    /// </summary>
    public const string DefaultCustomerProfileCaption = "Default Customer Profile";
    public const string TillSafeDropNoFormatCaption = "Till Safe Drop No. Format";
    public const string TillBankDropNoFormatCaption = "Till Bank Drop No. Format";
    public const string SalesReceiptNoCaption = "Sales Receipt No.";
    public const string ReturnReceiptNoCaption = "Return Receipt No.";
    public const string ShiftNoCaption = "Shift No.";
    public const string SuspendedSalesNoCaption = "Suspended Sales No.";
    public const string SafeDropNoCaption = "Safe Drop No.";
    public const string BankDropNoCaption = "Bank Drop No.";
    public const string IncomeNoCaption = "Income No.";
    public const string ExpenseNoCaption = "Expense No.";

    /// <summary>Reason text used when the sync schedules were not received.</summary>
    public const string SchedulesNotReceived = "the sync schedules were not received.";

    /// <summary>Reason text used when the sync job definitions were not received.</summary>
    public const string JobDefinitionsNotReceived = "the sync job definitions were not received.";

    /// <summary>
    /// This and UsersNotReceived take no arguments, because at that point there is no user to name.
    /// </summary>
    public static string NotSignedIn()
        => "This till isn't signed in to Business Central, so operators can't be matched to your account. Choose Sign In to continue.";

    public static string UserNotInBc(string email)
        => "No Business Central user has the email " + email +
           ". In Business Central, open Users, choose Update users from Microsoft 365, and make sure the user is listed. Then choose Check again.";

    /// <summary>
    /// The email opens the sentence unchanged, so any guest marker it contains is shown as given.
    /// </summary>
    public static string GuestAccount(string email)
        => email + " is a guest account from another organization. The till can't match guest accounts to a Business Central user. Sign in with the user's own account in this tenant.";

    public static string UsersNotReceived()
        => "The till has not received the list of Business Central users yet. Choose Check again once the sync has finished.";

    public static string NoStaffLinked(string user)
        => $"User {user} isn't linked to any staff member. In Business Central, open User Setup, select {user}, choose Staff Mapping, and add the staff members who use this till.";

    /// <summary>
    /// The staff code is the integer from Staff Mapping; it is named even though no staff record
    /// exists for it.
    /// </summary>
    public static string LinkedStaffNotReceived(string user, int staffCode)
        => $"User {user} is linked to staff {staffCode} on Staff Mapping, but that staff member hasn't been received from Business Central. Check the Staff List, then choose Check again.";

    public static string LinkedStaffBlocked(string staffName, int staffCode, string user)
        => $"Staff member {staffName} ({staffCode}), linked to user {user}, is blocked. Unblock them on the Staff card, or link another staff member on Staff Mapping.";

    /// <summary>
    /// deviceStore appears twice: once as the till's store in the mismatch, and once as the store
    /// from which to pick a replacement staff member.
    /// </summary>
    public static string LinkedStaffOtherStore(string staffName, int staffCode, string user,
        string staffStore, string device, string deviceStore)
        => $"Staff member {staffName} ({staffCode}), linked to user {user}, belongs to store {staffStore}, but this till is POS device {device} in store {deviceStore}. Change the staff member's store on the Staff card, or link a staff member from store {deviceStore} on Staff Mapping.";

    public static string StoreHasNoStaffWithPassword(string store)
        => $"Store {store} has no active staff member with a password. Set a password for an active staff member of store {store} on the Staff card in Business Central.";

    public static string StaffHasNoPassword(string staffName, int staffCode)
        => $"Staff member {staffName} ({staffCode}) has no password. Set one on the Staff card in Business Central.";

    /// <summary>
    /// No punctuation is added after bcMessage, so the break before "Fix this" relies on bcMessage
    /// ending its own sentence.
    /// </summary>
    public static string ListFailed(string listName, string bcMessage)
        => $"Business Central could not send {listName}: {bcMessage} Fix this in Business Central, then choose Check again.";

    /// <summary>
    /// The reason follows a colon and is followed by a space, which suits the lowercase constants
    /// that end with a full stop, e.g. "...sync plan: the sync schedules were not received. Check
    /// the sync setup...".
    /// </summary>
    public static string SyncPlanMissing(string reason)
        => "Business Central did not return this till's sync plan: " + reason +
           " Check the sync setup in Business Central, then choose Check again.";

    /// <summary>A blank store setup field.</summary>
    public static string StoreFieldBlank(string fieldCaption, string store)
        => TillNumberMessages.FieldNotFilledIn(fieldCaption, store);

    /// <summary>
    /// The store id is concatenated as given, e.g. "Store S1 has no payment method with Default
    /// Function Cash...".
    /// </summary>
    public static string NoCashPaymentMethod(string store)
        => "Store " + store +
           " has no payment method with Default Function Cash. Set one on Store Payment Methods in Business Central.";

    /// <summary>
    /// This takes no arguments because the till may not be bound to any POS device yet.
    /// </summary>
    public static string DeviceNotConfigured()
        => "This till isn't bound to a POS device, or its POS device hasn't been received from Business Central. Check the device on POS Devices in Business Central, then choose Check again.";

    /// <summary>
    /// The device id is named so the manager can find that row on POS Devices.
    /// </summary>
    public static string DeviceHasNoStore(string device)
        => "POS device " + device +
           " has no store. Set its store on POS Devices in Business Central.";

    /// <summary>The store is not on this till; the message is shared with the runtime check.</summary>
    public static string StoreNotReceived(string store)
        => TillNumberMessages.StoreNotSynced(store);
}
