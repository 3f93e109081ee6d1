namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Local remove-cash record with the same shape as DrawerAddCash.
/// </summary>
public class DrawerRemoveCash
{
    /// <summary>
    /// Local key only; not sent to the server.
    /// </summary>
    public int Id { get; set; }

    /// <summary>Which shift this entry was recorded in — mirrors BC ShiftNo from stFinanceEntry.</summary>
    public string ShiftId { get; set; } = "";

    /// <summary>
    /// StaffName is copied so the record shows who acted even if staff data changes.
    /// </summary>
    public int StaffId { get; set; }
    public string StaffName { get; set; } = "";

    /// <summary>
    /// Amount removed, stored as a positive value with the same shape as add-cash.
    /// </summary>
    public decimal Amount { get; set; }
    public string PaymentMethod { get; set; } = "";
    public string? ReasonCode { get; set; }
    public string? Comment { get; set; }
    /// <summary>
    /// Time of the movement as set by the caller; no default is applied here.
    /// </summary>
    public DateTime AddedDate { get; set; }
}
