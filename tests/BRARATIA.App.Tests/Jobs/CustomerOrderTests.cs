using System.Text.Json;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Live;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>Customer orders (job 11) through ICustomerOrderService on a Live till against the ERP stand-in.</summary>
public class CustomerOrderTests
{
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    [Fact]
    public async Task CustomerOrder_IsCreatedInTheErp_ThenListedAndDetailedAtTheTill()
    {
        await using var till = await LiveTill.StartAsync();
        var order = JsonSerializer.Serialize(new
        {
            storeId = "S1", staffId = 7, customerNo = "C00010", customerName = "Lena Gruber", isCustomerOrder = true,
            orderDate = DateTime.Today.ToString("yyyy-MM-dd"),
            // Unit and location left blank: the till fills them from the item and the store.
            lines = new[] { new { itemNo = "1000", description = "City bike", quantity = 1m, unitPrice = 379m } },
        });

        var created = Json(await till.App.InScopeAsync(sp => sp.GetRequiredService<ICustomerOrderService>().CreateCustomerOrderAsync(order)));

        var no = created.TryGetProperty("salesOrderNo", out var n) ? n.GetString() : null;
        Assert.False(string.IsNullOrEmpty(no), created.ToString());
        var header = Assert.Single(till.Erp.Data.Rows("posCustomerOrderHeaders"));
        Assert.Equal("D1", (string?)header["drawerId"]);
        var erpLine = Assert.Single(till.Erp.Data.Rows("posCustomerOrderLines"));
        Assert.Equal(("PCS", "GRAZ"), ((string?)erpLine["unitOfMeasure"], (string?)erpLine["locationCode"]));

        // The list answers from the till's own copy, which its background sync fills from the ERP.
        JsonElement listed = default;
        Assert.True(await LiveTill.EventuallyAsync(async () =>
        {
            var list = Json(await till.App.InScopeAsync(sp => sp.GetRequiredService<ICustomerOrderService>().GetCustomerOrdersAsync("S1", 0, "")));
            listed = list.EnumerateArray().FirstOrDefault(o => o.GetProperty("salesOrderNo").GetString() == no);
            return listed.ValueKind == JsonValueKind.Object;
        }));
        Assert.Equal("Lena Gruber", listed.GetProperty("customerName").GetString());
        Assert.True(listed.GetProperty("canEdit").GetBoolean());

        var details = Json(await till.App.InScopeAsync(sp => sp.GetRequiredService<ICustomerOrderService>().GetCustomerOrderDetailsAsync(no!)));
        Assert.Equal(no, details.GetProperty("salesOrderNo").GetString());
        Assert.Equal("GRAZ", details.GetProperty("pickupLocation").GetString());
        var line = Assert.Single(details.GetProperty("lines").EnumerateArray());
        Assert.Equal(("1000", 1m, "PCS"), (line.GetProperty("itemNo").GetString(), line.GetProperty("quantity").GetDecimal(),
            line.GetProperty("unitOfMeasure").GetString()));
    }
}
