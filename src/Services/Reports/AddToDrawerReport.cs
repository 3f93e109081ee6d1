/*
 * Mutable record of one add-to-drawer entry: amount, time, staff, store location, payment method,
 * reason and comments. It computes nothing, and every string starts empty, so readers never see
 * null unless a caller assigns it.
 */
namespace BRARATIA.App.Services.Reports;

public class AddToDrawerReport
{
    public decimal        Amount            { get; set; }
    public DateTime       RecordedAt        { get; set; }
    public string         StaffName         { get; set; } = "";
    public string         StoreName         { get; set; } = "";
    public string         StoreId           { get; set; } = "";
    public string         City              { get; set; } = "";
    public string         Zip               { get; set; } = "";
    public string         ReasonDescription { get; set; } = "";
    public string         PaymentMethod     { get; set; } = "";
    public string         ReasonCode        { get; set; } = "";
    public string         Comments          { get; set; } = "";

}
