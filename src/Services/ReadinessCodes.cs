/*
 * Stable text codes for till readiness findings. Each value equals its constant's name, so
 * nameof(ReadinessCodes.X) gives the same text.
 */
namespace BRARATIA.App.Services;

public static class ReadinessCodes
{
    /// <summary>
    /// These codes cover sign-in, BC user links and guest accounts.
    /// </summary>
    public const string NotSignedIn = "NotSignedIn";
    public const string UsersNotReceived = "UsersNotReceived";
    public const string UserNotInBc = "UserNotInBc";
    public const string GuestAccount = "GuestAccount";
    /// <summary>
    /// These codes concern the linked staff record, its store and blocking, and staff passwords.
    /// </summary>
    public const string NoStaffLinked = "NoStaffLinked";
    public const string LinkedStaffNotReceived = "LinkedStaffNotReceived";
    public const string LinkedStaffBlocked = "LinkedStaffBlocked";
    public const string LinkedStaffOtherStore = "LinkedStaffOtherStore";
    public const string StaffHasNoPassword = "StaffHasNoPassword";
    public const string StoreHasNoStaffWithPassword = "StoreHasNoStaffWithPassword";
    /// <summary>
    /// These codes cover sync list and plan state, receipt paper, store setup, the cash payment
    /// method and the licence.
    /// </summary>
    public const string ListFailed = "ListFailed";
    public const string SyncPlanMissing = "SyncPlanMissing";
    public const string ReceiptPaperMissing = "ReceiptPaperMissing";
    public const string DeviceHasNoStore = "DeviceHasNoStore";
    public const string StoreNotReceived = "StoreNotReceived";
    public const string StoreFieldBlank = "StoreFieldBlank";
    public const string NoCashPaymentMethod = "NoCashPaymentMethod";
    public const string LicenceInvalid = "LicenceInvalid";
    public const string LicenceExpiring = "LicenceExpiring";
}
