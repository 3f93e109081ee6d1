/*
 * Settable snapshot of a shift's totals for a store and register, bounded by OpenTime and
 * CloseTime, with per-tender rows in PaymentMethods. It mirrors XReport but carries no store or
 * staff names, no Counted, and no income, expense or drop totals.
 */
namespace BRARATIA.App.Services.Reports;

public class ZReport
{
    public string StoreId { get; set; } = "";
    public string RegisterId { get; set; } = "";
    public string ShiftId { get; set; } = "";
    public int StaffId { get; set; }
    public DateTime OpenTime { get; set; }
    public DateTime CloseTime { get; set; }
    public List<string> ConfiguredPaymentMethodCodes { get; set; } = new();
    public int TotalTransactions { get; set; }
    public int SalesCount { get; set; }
    public int ReturnCount { get; set; }
    public decimal TotalSales { get; set; }
    public decimal TotalReturns { get; set; }
    public decimal NetSales { get; set; }
    public decimal TotalTax { get; set; }
    public decimal Discounts { get; set; }
    public decimal Rounded { get; set; }
    public decimal Change { get; set; }
    public decimal Tendered { get; set; }
    public decimal StartingAmount { get; set; }
    public decimal Added { get; set; }
    public decimal Removed { get; set; }
    /// <summary>
    /// Unlike in XReport, this is not nullable, so an unset ClosingAmount or ShortOverAmount reads
    /// as 0.
    /// </summary>
    public decimal ClosingAmount { get; set; }
    public decimal ExpectedCash { get; set; }
    public decimal ShortOverAmount { get; set; }
    public decimal CashSales { get; set; }
    public decimal CardSales { get; set; }
    public decimal VoidedLines { get; set; }
    public decimal SurchargeAmount { get; set; }
    public List<ZTenderLine> PaymentMethods { get; set; } = new();

}
