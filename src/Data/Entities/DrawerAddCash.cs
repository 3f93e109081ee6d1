namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Local add-cash record; unlike synced entities it has no server id and is keyed by a local
/// integer.
/// </summary>
public class DrawerAddCash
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
    /// Amount added, in the currency of PaymentMethod.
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
