/*
 * Holds one staff member's record as a plain property bag with no logic of its own: availability,
 * the store, sales profile and drawer they work under, ten approval flags each paired by name with
 * an approving-user string, and the sync stamps that ISyncEntity carries. StoreNavigation links
 * the row to a Store, while SalesProfile and Drawer stay bare strings with no navigation.
 */
namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Staff profile: store, sales profile, drawer and approval rights.
/// </summary>
public class Staff : ISyncEntity
{
    /// <summary>
    /// Primary key in this device's own database.
    /// </summary>
    public int Id { get; set; }

    /// <summary>Staff availability, a plain int.</summary>
    public int Status { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public StaffRole Role { get; set; }

    public string Store { get; set; } = string.Empty;

    public string SalesProfile { get; set; } = string.Empty;

    public string Drawer { get; set; } = string.Empty;

    /// <summary>
    /// The ten CanApprove flags pair by name with the ten ApprovingUser strings below, in the same
    /// order. Adding or renaming one should keep the matching entry in the other list in step.
    /// </summary>
    public bool CanApproveVoidTransaction { get; set; }

    public bool CanApproveVoidLine { get; set; }

    public bool CanApproveVoidPayment { get; set; }

    public bool CanApproveSafeDrop { get; set; }

    public bool CanApproveBankDrop { get; set; }

    public bool CanApproveSaleReturn { get; set; }

    public bool CanApproveRetryRejectedUpload { get; set; }

    public bool CanApproveLineDiscount { get; set; }

    public bool CanApproveTransactionDiscount { get; set; }

    public bool CanApproveDisconnectTill { get; set; }

    public bool MultipleUserLinks { get; set; }

    /// <summary>
    /// Each approving-user string starts as empty rather than null, so a row built in code names no
    /// approver until one is assigned.
    /// </summary>
    public string ApprovingUserVoidTransaction { get; set; } = string.Empty;

    public string ApprovingUserVoidLine { get; set; } = string.Empty;

    public string ApprovingUserVoidPayment { get; set; } = string.Empty;

    public string ApprovingUserSafeDrop { get; set; } = string.Empty;

    public string ApprovingUserBankDrop { get; set; } = string.Empty;

    public string ApprovingUserSaleReturn { get; set; } = string.Empty;

    public string ApprovingUserRetryRejectedUpload { get; set; } = string.Empty;

    public string ApprovingUserLineDiscount { get; set; } = string.Empty;

    public string ApprovingUserTransactionDiscount { get; set; } = string.Empty;

    public string ApprovingUserDisconnectTill { get; set; } = string.Empty;

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }

    public Store? StoreNavigation { get; set; }
}
