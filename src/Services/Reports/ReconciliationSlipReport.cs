/*
 * Holds one tender's reconciliation on a slip: the expected and counted totals, their difference
 * and an optional reason. Every value is settable except Difference, which is computed again on
 * each read.
 */
namespace BRARATIA.App.Services.Reports;

public class ReconciliationSlipReport
{
    public string   ShiftNo           { get; set; } = "";
    public string   RegisterNo        { get; set; } = "";
    public string   StaffName         { get; set; } = "";
    public int      StaffId           { get; set; }
    public string   StoreName         { get; set; } = "";
    public string   StoreId           { get; set; } = "";
    public string   City              { get; set; } = "";
    public string   Zip               { get; set; } = "";
    public string   TenderName        { get; set; } = "Cash";
    public decimal  Expected          { get; set; }
    public decimal  Counted           { get; set; }
    /// <summary>
    /// Negative when less was counted than expected: Expected 100.00 and Counted 97.50 give -2.50.
    /// </summary>
    public decimal  Difference        => Counted - Expected;
    public string?  ReasonCode        { get; set; }
    public string?  ReasonDescription { get; set; }
    public DateTime RecordedAt        { get; set; }

}
