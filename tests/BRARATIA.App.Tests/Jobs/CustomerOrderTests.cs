using System.Globalization;
using System.Text.Json;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Live;
using ErpStandIn;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>Customer orders (job 11) through the bridge on a Live till against the ERP stand-in.</summary>
public class CustomerOrderTests
{
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    private static string Order(params object[] lines) => JsonSerializer.Serialize(new
    {
        storeId = "S1", staffId = 7, customerNo = "C00010", customerName = "Lena Gruber", isCustomerOrder = true,
        orderDate = DateTime.Today.ToString("yyyy-MM-dd"), lines,
    });

    [Fact]
    public async Task CustomerOrder_IsCreatedListedDetailedPaidPartShippedAndInvoiced_ItsInvoicePaid_AndAnotherCancelled()
    {
        await using var till = await LiveTill.StartAsync();
        var bridge = till.Get<BraratiaBridge>();

        // Unit and location left blank: the till fills them from the item and the store.
        var created = Json(await bridge.CreateCustomerOrderAsync(Order(
            new { itemNo = "1000", description = "City bike", quantity = 1m, unitPrice = 379m },
            new { itemNo = "1001", description = "Bicycle lamp", quantity = 2m, unitPrice = 22.5m })));
        var no = created.GetProperty("salesOrderNo").GetString()!;
        var header = Assert.Single(till.Erp.Data.Rows("posCustomerOrderHeaders"));
        Assert.Equal(("D1", 424m), ((string?)header["drawerId"], header["amountIncludingVAT"]!.GetValue<decimal>()));
        Assert.All(till.Erp.Data.Rows("posCustomerOrderLines"), l => Assert.Equal(("PCS", "GRAZ"), ((string?)l["unitOfMeasure"], (string?)l["locationCode"])));

        Assert.True(Json(await bridge.SyncCustomerOrdersFromBcAsync("S1")).GetProperty("success").GetBoolean());
        var listed = Assert.Single(Json(await bridge.GetCustomerOrdersAsync("S1", 0, "")).EnumerateArray());
        Assert.Equal((no, 424m, "OPEN"), (listed.GetProperty("salesOrderNo").GetString(), listed.GetProperty("total").GetDecimal(), listed.GetProperty("status").GetString()));
        // Opening the order brings its lines to the till.
        var details = Json(await bridge.GetCustomerOrderDetailsAsync(no));
        Assert.Equal("GRAZ", details.GetProperty("pickupLocation").GetString());
        var (bike, lamp) = (details.GetProperty("lines")[0].GetProperty("lineNo").GetInt32(), details.GetProperty("lines")[1].GetProperty("lineNo").GetInt32());

        // An installment lands in the ERP; a payment above what is then due is refused with the till's own text.
        Assert.Equal(324m, Json(await bridge.PostInstallmentAsync(no, 100m, paymentMethodCode: "CASH")).GetProperty("balanceDue").GetDecimal());
        Assert.Equal(324m, till.Erp.Data.Rows("posCustomerOrderHeaders").Single()["balanceDue"]!.GetValue<decimal>());
        Assert.Equal(string.Format(CultureInfo.InvariantCulture, OrderPaymentRules.OrderOverpaid, "500.00", "324.00", no),
            Json(await bridge.RefuseOrderPaymentAsync("Installment", no, 500m)).GetProperty("error").GetString());

        // The bike and one of the two lamps are shipped, then the bike is invoiced.
        Assert.Equal("PARTIALLY SHIPPED", Json(await bridge.ShipOrderLinesAsync(no,
            $$"""[{"lineNo":{{bike}},"qtyToShip":1},{"lineNo":{{lamp}},"qtyToShip":1}]""")).GetProperty("status").GetString());
        Assert.Equal("PARTIALLY INVOICED", Json(await bridge.InvoiceOrderLinesAsync(no,
            $$"""[{"lineNo":{{bike}},"qtyToInvoice":1}]""")).GetProperty("status").GetString());
        Assert.Equal([(1m, 1m), (1m, 0m)], till.Erp.Data.Rows("posCustomerOrderLines")
            .Select(l => (ErpData.Number(l, "qtyShipped"), ErpData.Number(l, "qtyInvoiced"))));

        // The order opened again shows what is shipped and brings its invoice; part of that is paid, which lands in the ERP.
        details = Json(await bridge.GetCustomerOrderDetailsAsync(no));
        Assert.Equal("PARTIALLY INVOICED", details.GetProperty("status").GetString());
        Assert.Equal([(1m, 1m), (2m, 1m)], details.GetProperty("lines").EnumerateArray()
            .Select(l => (l.GetProperty("quantity").GetDecimal(), l.GetProperty("qtyShipped").GetDecimal())));
        var invoice = Assert.Single(Json(await bridge.GetOpenInvoicesForOrderAsync(no)).EnumerateArray());
        var invoiceNo = invoice.GetProperty("invoiceNo").GetString();
        Assert.Equal(379m, invoice.GetProperty("remaining").GetDecimal());
        Json(await bridge.PayCustomerOrderInvoiceAsync(JsonSerializer.Serialize(new { invoiceNo, amount = 79m, paymentMethodCode = "CASH", storeId = "S1", staffId = 7 })));
        Assert.Equal(300m, Assert.Single(till.Erp.Data.Rows("posCustomerOrderInvoices"))["amountRemaining"]!.GetValue<decimal>());
        Assert.Equal([(no, 100m), (invoiceNo, 79m)], till.Erp.Data.Rows("posCustomerOrderPayments")
            .Select(p => ((string?)p["orderNo"] ?? (string?)p["invoiceNo"], p["amount"]!.GetValue<decimal>())));

        var other = Json(await bridge.CreateCustomerOrderAsync(Order(new { itemNo = "1002", description = "Bell", quantity = 1m, unitPrice = 6.5m })))
            .GetProperty("salesOrderNo").GetString();
        Json(await bridge.CancelCustomerOrderAsync(other!));
        Assert.Equal("Cancelled", (string?)till.Erp.Data.Rows("posCustomerOrderHeaders").Single(h => (string?)h["salesOrderNo"] == other)["fulfillmentStatus"]);
    }
}
