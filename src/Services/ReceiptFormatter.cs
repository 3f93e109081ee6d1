/*
 * Builds the plain-text Z report for one shift and returns it as a single string. It writes a
 * framed header, the shift id with its open and close times, returns, net sales and tax, cash and
 * card totals, the transaction count, and a framed footer. Money values go through
 * MoneyText.Amount.
 */
using System.Text;
using BRARATIA.App.Data;
using BRARATIA.App.Services.Reports;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

public static class ReceiptFormatter
{
    public static string FormatZReport(ZReport report)
    {
        var sb = new StringBuilder();

        sb.AppendLine("================================");
        sb.AppendLine("           Z REPORT");
        sb.AppendLine("================================");
        sb.AppendLine();

        sb.AppendLine($"Shift : {report.ShiftId}");
        // Open and close times are interpolated with their default formatting, so no receipt date
        // or time format is applied here.
        sb.AppendLine($"Open  : {report.OpenTime}");
        sb.AppendLine($"Close : {report.CloseTime}");
        sb.AppendLine();

        sb.AppendLine($"Returns     : {MoneyText.Amount(report.TotalReturns)}");
        sb.AppendLine($"Net Sales   : {MoneyText.Amount(report.NetSales)}");
        sb.AppendLine($"Tax         : {MoneyText.Amount(report.TotalTax)}");
        sb.AppendLine();

        sb.AppendLine($"Cash : {MoneyText.Amount(report.CashSales)}");
        sb.AppendLine($"Card : {MoneyText.Amount(report.CardSales)}");
        sb.AppendLine();

        sb.AppendLine($"Transactions : {report.TotalTransactions}");
        sb.AppendLine();

        sb.AppendLine("================================");
        sb.AppendLine("      END OF Z REPORT");
        sb.AppendLine("================================");

        // Each AppendLine ends with Environment.NewLine, so the line separator follows the host
        // platform.
        return sb.ToString();
    }
}
