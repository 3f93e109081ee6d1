/*
 * One tender's row within XReport.PaymentMethods: amounts collected, counted, added and removed,
 * its short/over and its transaction count.
 */
namespace BRARATIA.App.Services.Reports;

public class XTenderLine
{
    public string PaymentMethod { get; set; } = string.Empty;
    public decimal Collected { get; set; }
    public decimal Counted { get; set; }
    public decimal Added { get; set; }
    public decimal Removed { get; set; }
    public decimal ShortOver { get; set; }
    public int Transactions { get; set; }
}
