/*
 * Settable snapshot of one shift's totals for a store and register: sale and return counts, money
 * totals, drawer movements, expected and closing cash, and a per-tender breakdown in
 * PaymentMethods. The class computes nothing; whatever builds it assigns every figure, and both
 * lists start empty rather than null.
 */
namespace BRARATIA.App.Services.Reports;

public class XReport
{
    public string StoreId { get; set; } = string.Empty;
    public string StoreName { get; set; } = string.Empty;
    public string RegisterId { get; set; } = string.Empty;
    public string StaffName { get; set; } = string.Empty;
    public int StaffId { get; set; }
    public string ShiftId { get; set; } = string.Empty;
    public DateTime OpenTime { get; set; }
    public DateTime GeneratedAt { get; set; }
    /// <summary>
    /// Codes are plain strings, and nothing here ties them to the PaymentMethods lines below.
    /// </summary>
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
    public decimal Tendered { get; set; }
    public decimal Change { get; set; }
    public decimal SurchargeAmount { get; set; }
    public decimal Income { get; set; }
    public decimal Expense { get; set; }
    public decimal StartingAmount { get; set; }
    public decimal Added { get; set; }
    public decimal Removed { get; set; }
    public decimal BankDrop { get; set; }
    public decimal SafeDrop { get; set; }
    public decimal ExpectedCash { get; set; }
    /// <summary>
    /// Unlike the other amounts, this is nullable, so null can mark a value not yet set as distinct
    /// from a real 0.00. ShortOverAmount below works the same way.
    /// </summary>
    public decimal? ClosingAmount { get; set; }
    public decimal? ShortOverAmount { get; set; }

    public int CustomerSalesCount { get; set; }

    public int VoidedSalesCount { get; set; }
    public int VoidedTransactionCount { get; set; }
    public int SuspendedCount { get; set; }

    public decimal Counted { get; set; }

    public decimal CashSales { get; set; }
    public decimal CardSales { get; set; }

    public List<XTenderLine> PaymentMethods { get; set; } = new();

    public decimal VoidedLines { get; set; }
}
