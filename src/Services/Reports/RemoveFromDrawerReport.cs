/*
 * Settable record of one remove-from-drawer entry, with the same fields as AddToDrawerReport:
 * amount, time, staff, store location, reason, payment method and comments. Every string defaults
 * to empty.
 */
namespace BRARATIA.App.Services.Reports;

public class RemoveFromDrawerReport
{
    public decimal   Amount            { get; set; }
    public DateTime  RecordedAt        { get; set; }
    public string    StaffName         { get; set; } = "";
    public string    StoreName         { get; set; } = "";
    public string    StoreId           { get; set; } = "";
    public string    City              { get; set; } = "";
    public string    Zip               { get; set; } = "";
    public string    ReasonDescription { get; set; } = "";
    public string    PaymentMethod     { get; set; } = "";
    public string    ReasonCode        { get; set; } = "";
    public string    Comments          { get; set; } = "";

}
