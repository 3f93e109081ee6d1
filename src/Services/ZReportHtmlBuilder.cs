/*
 * Fills an HTML Z report template with a report's header fields, formatted times and money totals.
 * It then replaces the payment placeholder with a table built by BuildPaymentRows.
 */
using System;
using System.IO;
using System.Text;
using BRARATIA.App.Services.Reports;

namespace BRARATIA.App.Services;

public class ZReportHtmlBuilder
{
    public string Build(ZReport report)
    {
        var templatePath = Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory,
            "Reports",
            "Templates",
            "ZReport.html");

        // The template is read from disk on every call, so a missing file makes Build throw.
        var template = File.ReadAllText(templatePath);

        return template
            .Replace("{{StoreId}}", report.StoreId)
            .Replace("{{RegisterId}}", report.RegisterId)
            .Replace("{{StaffId}}", report.StaffId.ToString())
            .Replace("{{ShiftId}}", report.ShiftId)
            .Replace("{{OpenTime}}", report.OpenTime.ToString("dd MMM yyyy HH:mm"))
            .Replace("{{CloseTime}}", report.CloseTime.ToString("dd MMM yyyy HH:mm"))
            .Replace("{{Sales}}", MoneyText.Amount(report.TotalSales))
            .Replace("{{Returns}}", MoneyText.Amount(report.TotalReturns))
            .Replace("{{Tax}}", MoneyText.Amount(report.TotalTax))
            .Replace("{{Discounts}}", MoneyText.Amount(report.Discounts))
            .Replace("{{NetSales}}", MoneyText.Amount(report.NetSales))
            .Replace("{{Tendered}}", MoneyText.Amount(report.Tendered))
            .Replace("{{ExpectedCash}}", MoneyText.Amount(report.ExpectedCash))
            .Replace("{{PaymentRows}}", BuildPaymentRows(report));
    }

    private string BuildPaymentRows(ZReport report)
    {
        // Writes one row per payment method, holding its name, collected amount and transaction
        // count. An empty list still produces an empty table element.
        StringBuilder sb = new();

        sb.Append("<table>");

        foreach (var pm in report.PaymentMethods)
        {
            sb.Append($"""
            <tr>
            <td>{pm.PaymentMethod}</td>
            <td style="text-align:right">{MoneyText.Amount(pm.Collected)}</td>
            <td style="text-align:right">{pm.Transactions}</td>
            </tr>
            """);
        }

        sb.Append("</table>");

        return sb.ToString();
    }
}
