/*
 * One tender's row in ZReport.PaymentMethods, shaped like XTenderLine: collected, counted, added,
 * removed, short/over and transaction count.
 */
namespace BRARATIA.App.Services.Reports;

public class ZTenderLine
{
    public string PaymentMethod { get; set; } = "";
    public decimal Collected { get; set; }
    public decimal Counted { get; set; }
    public decimal Added { get; set; }
    public decimal Removed { get; set; }
    public decimal ShortOver { get; set; }
    public int Transactions { get; set; }
}
