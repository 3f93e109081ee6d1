/*
 * Writes a Z report as a fixed-width text block to the console, with shift, store and staff
 * identifiers, open and close times, counts and money totals; nothing is sent to a printer or
 * file.
 */
using BRARATIA.App.Services.Reports;
using System;
using System.Threading.Tasks;

namespace BRARATIA.App.Services
{
    public class ReceiptPrinterService : IReceiptPrinterService
    {
        public ReceiptPrinterService()
        {
        }

        public async Task PrintZReportAsync(ZReport report)
        {
            Console.WriteLine();
            Console.WriteLine("==================================");
            Console.WriteLine("            Z REPORT              ");
            Console.WriteLine("==================================");

            Console.WriteLine($"Shift        : {report.ShiftId}");
            Console.WriteLine($"Store        : {report.StoreId}");
            Console.WriteLine($"Staff        : {report.StaffId}");
            Console.WriteLine();

            Console.WriteLine($"Opened       : {report.OpenTime}");
            Console.WriteLine($"Closed       : {report.CloseTime}");
            Console.WriteLine();

            Console.WriteLine($"Transactions : {report.TotalTransactions}");
            Console.WriteLine($"Sales        : {report.SalesCount}");
            Console.WriteLine($"Returns      : {report.ReturnCount}");
            Console.WriteLine();

            // Counts above are written as stored, while money values go through MoneyText.Amount;
            // the Returns label appears twice, first for the count and here for the amount.
            Console.WriteLine($"Gross Sales  : {MoneyText.Amount(report.TotalSales)}");
            Console.WriteLine($"Returns      : {MoneyText.Amount(report.TotalReturns)}");
            Console.WriteLine($"Net Sales    : {MoneyText.Amount(report.NetSales)}");
            Console.WriteLine($"Tax          : {MoneyText.Amount(report.TotalTax)}");
            Console.WriteLine($"Discounts    : {MoneyText.Amount(report.Discounts)}");
            Console.WriteLine();

            Console.WriteLine($"Cash         : {MoneyText.Amount(report.CashSales)}");
            Console.WriteLine($"Card         : {MoneyText.Amount(report.CardSales)}");
            Console.WriteLine("==================================");

            // Nothing here is asynchronous; awaiting a completed task only satisfies the async
            // signature, so the method finishes before returning.
            await Task.CompletedTask;
        }
    }
}
