/*
 * Settable record of one income or expense entry. Type is a free string with no checked set of
 * values, and the other strings, including reason code, name and notes, all default to empty.
 */
namespace BRARATIA.App.Services.Reports;

public class IncomeExpenseReport
{
    public decimal  Amount        { get; set; }
    public DateTime RecordedAt    { get; set; }
    public string   StaffName     { get; set; } = "";
    public string   StoreName     { get; set; } = "";
    public string   StoreId       { get; set; } = "";
    public string   City          { get; set; } = "";
    public string   Zip           { get; set; } = "";
    public string   PaymentMethod { get; set; } = "";
    public string   ReasonCode    { get; set; } = "";
    public string   ReasonName    { get; set; } = "";
    public string   Notes         { get; set; } = "";
    public string   Type          { get; set; } = "";
}
