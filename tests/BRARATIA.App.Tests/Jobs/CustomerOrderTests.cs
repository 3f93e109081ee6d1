/*
 * Drives customer orders through the bridge on a LiveTill, checking both the bridge's replies and
 * the rows the ERP holds at each step. The first test follows one order from creation through
 * listing, details, partial and then full shipping and invoicing, an installment, an invoice
 * payment, a refused overpayment and a refused over-shipment, then cancels a second order. The
 * second test completes and pushes a customer-order sale, lets the ERP create an order under the
 * till's transaction number, and checks that a sync puts that order on the till. Order builds the
 * request JSON and Json parses replies.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using BRARATIA.App.Data;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Live;
using ErpStandIn;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>Customer orders through the bridge on a Live till against the ERP stand-in.</summary>
public class CustomerOrderTests
{
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    /// <summary>
    /// Wraps the given anonymous line objects in a fixed store, staff member and customer, flagged
    /// as a customer order and dated today. The lines carry no unit or location.
    /// </summary>
    private static string Order(params object[] lines) => JsonSerializer.Serialize(new
    {
        storeId = "S1", staffId = 7, customerNo = "C00010", customerName = "Lena Gruber", isCustomerOrder = true,
        orderDate = DateTime.Today.ToString("yyyy-MM-dd"), lines,
    });

    [Fact]
    public async Task CustomerOrder_IsCreatedListedDetailedPartShippedAndInvoiced_PaidOnItsInvoiceAndInstallment_OverShippingRefused_AndAnotherCancelled()
    {
        await using var till = await LiveTill.StartAsync();
        var bridge = till.Get<BraratiaBridge>();

        // Unit and location left blank: the till fills them from the item and the store.
        var created = Json(await bridge.CreateCustomerOrderAsync(Order(
            new { itemNo = "1000", description = "City bike", quantity = 1m, unitPrice = 379m },
            new { itemNo = "1001", description = "Bicycle lamp", quantity = 2m, unitPrice = 22.5m })));
        var no = created.GetProperty("salesOrderNo").GetString()!;
        // The total is 424 = 1 × 379 + 2 × 22.5. The drawer D1 comes from the till, since the
        // request names none.
        var header = Assert.Single(till.Erp.Data.Rows("posCustomerOrderHeaders"));
        Assert.Equal(("D1", 424m), ((string?)header["drawerId"], header["amountIncludingVAT"]!.GetValue<decimal>()));
        Assert.All(till.Erp.Data.Rows("posCustomerOrderLines"), l => Assert.Equal(("PCS", "GRAZ"), ((string?)l["unitOfMeasure"], (string?)l["locationCode"])));

        Assert.True(Json(await bridge.SyncCustomerOrdersFromBcAsync("S1")).GetProperty("success").GetBoolean());
        var listed = Assert.Single(Json(await bridge.GetCustomerOrdersAsync("S1", 0, "")).EnumerateArray());
        Assert.Equal((no, 424m, "OPEN"), (listed.GetProperty("salesOrderNo").GetString(), listed.GetProperty("total").GetDecimal(), listed.GetProperty("status").GetString()));
        // Opening the order brings its lines to the till.
        var details = Json(await bridge.GetCustomerOrderDetailsAsync(no));
        Assert.Equal("GRAZ", details.GetProperty("pickupLocation").GetString());
        // The ERP assigns the line numbers, read here in order, bike then lamp. Later ship and
        // invoice requests address lines by these numbers.
        var (bike, lamp) = (details.GetProperty("lines")[0].GetProperty("lineNo").GetInt32(), details.GetProperty("lines")[1].GetProperty("lineNo").GetInt32());

        // One lamp is shipped and invoiced; its invoice is listed to pay straight away.
        Assert.Equal("PARTIALLY SHIPPED", Json(await bridge.ShipOrderLinesAsync(no, $$"""[{"lineNo":{{lamp}},"qtyToShip":1}]""")).GetProperty("status").GetString());
        Assert.Equal("PARTIALLY INVOICED", Json(await bridge.InvoiceOrderLinesAsync(no, $$"""[{"lineNo":{{lamp}},"qtyToInvoice":1}]""")).GetProperty("status").GetString());
        var invoice = Assert.Single(Json(await bridge.GetOpenInvoicesForOrderAsync(no)).EnumerateArray());
        var invoiceNo = invoice.GetProperty("invoiceNo").GetString();
        Assert.Equal(22.5m, invoice.GetProperty("remaining").GetDecimal());

        // An installment and part of the invoice are paid, which lands in the ERP; the order opened again counts both,
        // and a payment above what is then due is refused with the till's own text.
        Assert.Equal(324m, Json(await bridge.PostInstallmentAsync(no, 100m, paymentMethodCode: "CASH")).GetProperty("balanceDue").GetDecimal());
        // The reply is not checked; the ERP's payment rows show the effect, the installment keyed
        // by orderNo and the invoice payment by invoiceNo.
        Json(await bridge.PayCustomerOrderInvoiceAsync(JsonSerializer.Serialize(new { invoiceNo, amount = 10m, paymentMethodCode = "CASH", storeId = "S1", staffId = 7 })));
        Assert.Equal([(no, 100m), (invoiceNo, 10m)], till.Erp.Data.Rows("posCustomerOrderPayments")
            .Select(p => ((string?)p["orderNo"] ?? (string?)p["invoiceNo"], p["amount"]!.GetValue<decimal>())));
        details = Json(await bridge.GetCustomerOrderDetailsAsync(no));
        // Paid is 110 = 100 + 10, and the balance is 424 − 110 = 314.
        Assert.Equal((110m, 314m), (details.GetProperty("paid").GetDecimal(), details.GetProperty("balance").GetDecimal()));
        // The expected text is OrderPaymentRules.OrderOverpaid filled with invariant-culture,
        // two-decimal amounts: the 400.00 offered against the 314.00 due, then the order number.
        Assert.Equal(string.Format(CultureInfo.InvariantCulture, OrderPaymentRules.OrderOverpaid, "400.00", "314.00", no),
            Json(await bridge.RefuseOrderPaymentAsync("Installment", no, 400m)).GetProperty("error").GetString());

        // Five lamps when one is left to ship are refused with the ERP's text; the bike and that lamp are then shipped
        // and invoiced, and what is left to pay on the order's invoices is what was not paid.
        var refused = Json(await bridge.ShipOrderLinesAsync(no, $$"""[{"lineNo":{{lamp}},"qtyToShip":5}]"""));
        // The refusal text is the ERP's. It ships nothing, so the next request can still ship the
        // last lamp.
        Assert.Equal((false, $"Line {lamp}: only 1 left to ship."), (refused.GetProperty("success").GetBoolean(), refused.GetProperty("message").GetString()));
        // After this, every line is fully shipped, but one lamp is still not invoiced, so the
        // status stays PARTIALLY INVOICED.
        Assert.Equal("PARTIALLY INVOICED", Json(await bridge.ShipOrderLinesAsync(no,
            $$"""[{"lineNo":{{bike}},"qtyToShip":1},{"lineNo":{{lamp}},"qtyToShip":1}]""")).GetProperty("status").GetString());
        Assert.Equal("INVOICED", Json(await bridge.InvoiceOrderLinesAsync(no,
            $$"""[{"lineNo":{{bike}},"qtyToInvoice":1},{"lineNo":{{lamp}},"qtyToInvoice":1}]""")).GetProperty("status").GetString());
        // ERP lines in order: the bike shipped and invoiced once, the lamps twice each.
        Assert.Equal([(1m, 1m), (2m, 2m)], till.Erp.Data.Rows("posCustomerOrderLines")
            .Select(l => (ErpData.Number(l, "qtyShipped"), ErpData.Number(l, "qtyInvoiced"))));
        details = Json(await bridge.GetCustomerOrderDetailsAsync(no));
        Assert.Equal([(1m, 1m), (2m, 2m)], details.GetProperty("lines").EnumerateArray()
            .Select(l => (l.GetProperty("quantity").GetDecimal(), l.GetProperty("qtyShipped").GetDecimal())));
        // Both read 314: everything is now invoiced, 424, less the 100 + 10 already paid.
        Assert.Equal((314m, 314m), (details.GetProperty("balance").GetDecimal(), details.GetProperty("openBalance").GetDecimal()));

        var other = Json(await bridge.CreateCustomerOrderAsync(Order(new { itemNo = "1002", description = "Bell", quantity = 1m, unitPrice = 6.5m })))
            .GetProperty("salesOrderNo").GetString();
        // The reply is ignored; the ERP header's fulfillmentStatus shows the cancellation.
        Json(await bridge.CancelCustomerOrderAsync(other!));
        Assert.Equal("Cancelled", (string?)till.Erp.Data.Rows("posCustomerOrderHeaders").Single(h => (string?)h["salesOrderNo"] == other)["fulfillmentStatus"]);
    }

    [Fact]
    public async Task CustomerOrderSale_TheErpKeepsTheTillsNumber_StaysOnTheTillAfterTheSync()
    {
        await using var till = await LiveTill.StartAsync();
        var (no, receiptNo) = await till.App.InScopeAsync(async sp =>
        {
            // The sale needs an open shift, so a shift for the same staff member and store is
            // opened first.
            var shift = await sp.GetRequiredService<IShiftService>().OpenShiftAsync(7, "S1", 100m, printStartingReceipt: false);
            var sale = await sp.GetRequiredService<ISaleCompletionService>().CompleteSaleAsync(new CompleteSaleRequest(
                7, "S1", shift.ShiftId, LiveTill.DeviceId,
                [new CompleteSaleLineDto("1001", "Bicycle lamp", "PCS", 1m, 18.75m, 0m, 0m, null, null, 20m)],
                [new CompleteSalePaymentDto("CASH", 22.5m, 22.5m, 0m)],
                0m, 0m, null, null, CustomerNo: "C00010", CustomerName: "Lena Gruber", DrawerId: "D1", IsCustomerOrder: true));
            // Reloaded from the database so the push gets the stored transaction. BcReceiptNo is
            // read after the push.
            var tx = await sp.GetRequiredService<BraratiaDbContext>().RetailTransactions.SingleAsync(t => t.No == sale.TransactionNo);
            await sp.GetRequiredService<ITransactionPushService>().TryPushAsync(tx);
            return (tx.No, tx.BcReceiptNo);
        });
        // The ERP makes the order from the receipt under the till's own number.
        till.Erp.Data.Insert("posCustomerOrderHeaders", new JsonObject
        {
            ["salesOrderNo"] = no, ["posReceiptNo"] = receiptNo, ["storeId"] = "S1", ["customerNo"] = "C00010", ["fulfillmentStatus"] = "Open",
        });

        // The ERP row inserted above says "Open"; after the sync, the till's header under the same
        // number shows it as "OPEN".
        Assert.True(Json(await till.Get<BraratiaBridge>().SyncCustomerOrdersFromBcAsync("S1")).GetProperty("success").GetBoolean());
        await till.App.InScopeAsync(async sp => Assert.Equal("OPEN",
            (await sp.GetRequiredService<BraratiaDbContext>().CustomerOrderHeaders.SingleOrDefaultAsync(h => h.SalesOrderNo == no))?.FulfillmentStatus));
    }
}
