/*
 * Mutable record for one staff record as read from the POS API; deriving from PullDtoBase adds the
 * system id and last-modified timestamp shared by all pull DTOs. Every property has a public
 * getter and setter, and the string properties are nullable, so a null value stays null rather
 * than becoming empty.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

// ---------------------------------------------------------------
// POS Staff — the staff card with its store, drawer and approval rights.
// ---------------------------------------------------------------
public sealed record StaffDto : PullDtoBase
{
    /// <summary>
    /// Id is an int and is separate from the inherited Guid SystemId, so each record carries two
    /// distinct identifiers.
    /// </summary>
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Password { get; set; }
    public bool Status { get; set; }
    public string? Store { get; set; }
    public string? SalesProfile { get; set; }
    public string? Drawer { get; set; }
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
    /// Each ApprovingUser property has a CanApprove flag for the same action, but the two are
    /// independent properties and nothing here links them.
    /// </summary>
    public string? ApprovingUserVoidTransaction { get; set; }
    public string? ApprovingUserVoidLine { get; set; }
    public string? ApprovingUserVoidPayment { get; set; }
    public string? ApprovingUserSafeDrop { get; set; }
    public string? ApprovingUserBankDrop { get; set; }
    public string? ApprovingUserSaleReturn { get; set; }
    public string? ApprovingUserRetryRejectedUpload { get; set; }
    public string? ApprovingUserLineDiscount { get; set; }
    public string? ApprovingUserTransactionDiscount { get; set; }
    public string? ApprovingUserDisconnectTill { get; set; }
}
