/*
 * Settable record of one cash drop, holding drop type, shift, register, staff, store location,
 * payment method, amount and a reference. It has no logic; strings default to empty, and StaffId
 * and Amount default to zero.
 */
namespace BRARATIA.App.Services.Reports;

public class CashDropReport
{
    public string   DropType      { get; set; } = "";
    public string   ShiftNo       { get; set; } = "";
    public string   RegisterNo    { get; set; } = "";
    public string   StaffName     { get; set; } = "";
    public int      StaffId       { get; set; }
    public string   PaymentMethod { get; set; } = "";
    public string   StoreName     { get; set; } = "";
    public string   StoreId       { get; set; } = "";
    public string   City          { get; set; } = "";
    public string   Zip           { get; set; } = "";
    public decimal  Amount        { get; set; }
    public string   Reference     { get; set; } = "";
    public DateTime RecordedAt    { get; set; }
}
