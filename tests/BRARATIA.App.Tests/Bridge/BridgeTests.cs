/*
 * Drives the web UI's bridge calls end to end against a started program and checks both the JSON
 * each call replies with and the rows it leaves in the database. Each test starts its own TestApp,
 * resolves the bridge from the root provider, and reads results back through a fresh scope, so it
 * sees what a call committed and not what some tracked context still holds. Requests and replies
 * are JSON text, parsed with System.Text.Json and probed by property name, so a renamed reply
 * property fails these tests.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Support;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Bridge;

/// <summary>
/// The web UI's calls, through the BraratiaBridge singleton of the program's own composition, on a
/// bootstrapped database (Dev mode: DevSeed data, start gate open; Live mode: the licence refuses).
/// </summary>
public class BridgeTests
{
    /// <summary>
    /// Parses a bridge reply and returns its root element; each bridge method used here replies
    /// with JSON text, even the literal null for a missing item.
    /// </summary>
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    /// <summary>
    /// Taken from the root provider, so every call in one test goes through the same singleton
    /// instance.
    /// </summary>
    private static BraratiaBridge BridgeOf(TestApp app) => app.Services.GetRequiredService<BraratiaBridge>();

    /// <summary>
    /// Opens a new scope for each read, so the query runs on a fresh context and reflects only what
    /// the bridge saved.
    /// </summary>
    private static Task<T> Db<T>(TestApp app, Func<BraratiaDbContext, Task<T>> read)
        => app.InScopeAsync(sp => read(sp.GetRequiredService<BraratiaDbContext>()));

    [Fact]
    public async Task Ringing_up_finds_the_seeded_item_by_barcode_and_resolves_its_line()
    {
        await using var app = await TestApp.StartAsync();
        var bridge = BridgeOf(app);

        // A found barcode replies with the item as a JSON object; an unknown one replies with the
        // bare text null rather than an error object.
        var item = Json(await bridge.GetItemByBarcodeAsync("5449000054227", null, "BWP"));
        Assert.Equal("ITM-0001", item.GetProperty("no").GetString());
        Assert.Equal("Coca Cola 1.5L", item.GetProperty("description").GetString());
        Assert.Equal("null", await bridge.GetItemByBarcodeAsync("0000000000000", null, "BWP"));

        // Empty and blank text go in the second and fourth arguments here, and null in the NOPE
        // call below; both forms must be accepted. The reply carries the seeded price excluding
        // tax, the 17 percent rate and the unit of measure.
        var line = Json(await bridge.ResolveAddLineAsync("ITM-0001", "", 1m, " "));
        Assert.True(line.GetProperty("ok").GetBoolean());
        Assert.Equal(220m, line.GetProperty("unitPriceExclTax").GetDecimal());
        Assert.Equal(17m, line.GetProperty("taxRate").GetDecimal());
        Assert.Equal("PCS", line.GetProperty("unitOfMeasure").GetString());

        // An unknown item number answers ok false instead of throwing.
        var unknown = Json(await bridge.ResolveAddLineAsync("NOPE", null, 1m, null));
        Assert.False(unknown.GetProperty("ok").GetBoolean());

        // Dev mode prices without line discounts.
        var discount = Json(await bridge.ResolveLineDiscountAsync("ITM-0001", null, 1d, 220d));
        Assert.Equal(0m, discount.GetProperty("pct").GetDecimal());
        Assert.Equal(0m, discount.GetProperty("amount").GetDecimal());
    }

    /// <summary>
    /// One line of quantity 1 at 100 excluding tax with a 17 percent rate makes 117 due including
    /// tax, and one cash payment tenders 200 with change of 200 minus the applied amount. Applied
    /// 117 gives change 83 and matches; applied 100 gives change 100 and falls 17 short.
    /// </summary>
    private static string SaleJson(string shiftId, decimal applied) => JsonSerializer.Serialize(new
    {
        staffId = 1,
        storeId = "BWP",
        shiftId,
        deviceId = "DEV01",
        drawerId = "BWP",
        lines = new[]
        {
            new
            {
                itemNo = "ITM-0001", description = "Coca Cola 1.5L", unitOfMeasure = "PCS", quantity = 1m,
                unitPriceExclTax = 100m, lineDiscountPct = 0m, lineDiscountAmount = 0m, taxRate = 17m
            }
        },
        payments = new[] { new { paymentMethodCode = "CASH", amountTendered = 200m, amountApplied = applied, changeGiven = 200m - applied } },
        transactionDiscountPct = 0m,
        transactionDiscountAmount = 0m
    });

    [Fact]
    public async Task CompleteSale_writes_the_sale_with_its_cash_drawer_row_and_replies_with_its_number()
    {
        await using var app = await TestApp.StartAsync();
        var bridge = BridgeOf(app);
        // A sale must name an open shift, so one is opened first with a zero starting amount and
        // no receipt.
        var shiftId = Json(await bridge.OpenShiftAsync(1, "BWP", "0", printStartingReceipt: false)).GetProperty("shiftId").GetString()!;

        var reply = Json(await bridge.CompleteSaleAsync(SaleJson(shiftId, 117m)));

        Assert.True(reply.GetProperty("success").GetBoolean());
        var no = reply.GetProperty("transactionNo").GetString();
        // The first sale on device DEV01 is expected to be numbered T-DEV01-00001, which holds
        // only because each test starts on a new database.
        Assert.Equal("T-DEV01-00001", no);
        Assert.False(string.IsNullOrEmpty(reply.GetProperty("idempotencyKey").GetString()));
        var sale = await Db(app, db => db.RetailTransactions.Include(t => t.Payments).SingleAsync(t => t.No == no));
        Assert.Equal(117m, sale.AmountInclTax);
        Assert.Equal(shiftId, sale.ShiftId);
        // Besides the sale and its payments, a single cash drawer entry of document type Sale must
        // be written for the shift, for the full 117.
        var drawer = await Db(app, db => db.LocalDrawerEntries.SingleAsync(e => e.ShiftNo == shiftId && e.DocumentType == "Sale"));
        Assert.Equal(117m, drawer.Amount);

        // A payment short of the amount due is refused and writes nothing.
        var refused = Json(await bridge.CompleteSaleAsync(SaleJson(shiftId, 100m)));
        Assert.False(refused.GetProperty("success").GetBoolean());
        Assert.Contains("does not match amount due", refused.GetProperty("error").GetString());
        // The count stays at 1: the refused sale wrote no transaction.
        Assert.Equal(1, await Db(app, db => db.RetailTransactions.CountAsync()));
    }

    [Fact]
    public async Task Tenders_of_the_current_store_cash_code_and_denominations_of_a_code_sent_in_any_case()
    {
        await using var app = await TestApp.StartAsync();
        // Two BWP cash denominations and one KHI one are saved in their own scope before the
        // bridge reads them; the KHI row checks that other stores are left out.
        await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            db.Denominations.AddRange(
                new Denomination { StoreId = "BWP", PaymentMethodCode = "CASH", PayValue = 1000m, Description = "1000 note", PayType = 1 },
                new Denomination { StoreId = "BWP", PaymentMethodCode = "CASH", PayValue = 10m, Description = "10 coin", PayType = 2 },
                new Denomination { StoreId = "KHI", PaymentMethodCode = "CASH", PayValue = 500m, Description = "KHI 500", PayType = 1 });
            await db.SaveChangesAsync();
        });
        var bridge = BridgeOf(app);

        // The store's cash code comes from the POS administration reply.
        Assert.Equal("CASH", Json(await bridge.GetPosAdministrationAsync()).GetProperty("cashCode").GetString());
        // Lower-case cash is accepted, the KHI 500 is left out, and the values come back
        // ascending, 10 before 1000, though 1000 was added first.
        var quick = Json(await bridge.GetQuickCashAsync("cash")).EnumerateArray()
            .Select(d => d.GetProperty("value").GetDecimal()).ToList();
        Assert.Equal(new[] { 10m, 1000m }, quick);
        // The store id goes in lower case; the three codes are the seeded methods for BWP,
        // expected in alphabetical order.
        var methods = Json(await bridge.GetPaymentMethodsForStore("bwp")).EnumerateArray()
            .Select(m => m.GetProperty("code").GetString()).ToList();
        Assert.Equal(new[] { "CARD", "CASH", "MULTI CURRENCY" }, methods);
    }

    [Fact]
    public async Task Drawer_lists_the_store_accounts_by_name()
    {
        await using var app = await TestApp.StartAsync();
        await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // Shop rent is added before Commission, so the expected order, Commission then Shop
            // rent, shows the reply is sorted by name rather than by insertion; the KHI account
            // must not appear.
            db.IncomeExpenseAccounts.AddRange(
                new IncomeExpenseAccount { ReasonCode = "RENT", StoreId = "BWP", Name = "Shop rent", Type = IncomeExpenseType.Expense },
                new IncomeExpenseAccount { ReasonCode = "COMM", StoreId = "BWP", Name = "Commission", Type = IncomeExpenseType.Income },
                new IncomeExpenseAccount { ReasonCode = "FUEL", StoreId = "KHI", Name = "Fuel", Type = IncomeExpenseType.Expense });
            await db.SaveChangesAsync();
        });

        var reply = Json(await BridgeOf(app).GetIncomeExpenseAccountsAsync("bwp"));

        Assert.True(reply.GetProperty("success").GetBoolean());
        var accounts = reply.GetProperty("accounts").EnumerateArray()
            .Select(a => (a.GetProperty("reasonCode").GetString(), a.GetProperty("type").GetString())).ToList();
        // The account type is expected as the enum member's name, not its number.
        Assert.Equal(new[] { ("COMM", "Income"), ("RENT", "Expense") }, accounts);
    }

    [Fact]
    public async Task Drawer_posting_is_refused_by_the_licence_in_Live_mode()
    {
        // With dev false the program starts in Live mode, where the licence evaluation is expected
        // to refuse.
        await using var app = await TestApp.StartAsync(dev: false);
        // The licence is evaluated separately so that the reply's errorText can be compared with
        // the reason it gives.
        var licence = await app.InScopeAsync(sp => sp.GetRequiredService<ILicenceService>().EvaluateAsync());

        var reply = Json(await BridgeOf(app).PostIncomeExpenseAsync("BWP", 1, "RENT", 50m, "rent"));

        Assert.False(licence.Valid);
        Assert.False(reply.GetProperty("success").GetBoolean());
        Assert.Equal(licence.Reason, reply.GetProperty("errorText").GetString());
        // A refused posting must leave the drawer entries empty.
        Assert.Equal(0, await Db(app, db => db.LocalDrawerEntries.CountAsync()));
    }

    [Fact]
    public async Task Shift_opens_with_its_starting_amount_and_closes_on_the_counted_cash()
    {
        await using var app = await TestApp.StartAsync();
        var bridge = BridgeOf(app);

        // The starting amount is sent as text and must come back as the decimal 150.50.
        var opened = Json(await bridge.OpenShiftAsync(1, "BWP", "150.50", printStartingReceipt: false));
        Assert.True(opened.GetProperty("success").GetBoolean());
        var shiftId = opened.GetProperty("shiftId").GetString();
        // The first shift on DEV01 is expected as S-DEV01-00001 on a new database.
        Assert.Equal("S-DEV01-00001", shiftId);
        var open = Json(await bridge.GetOpenShiftAsync(1));
        Assert.True(open.GetProperty("hasOpenShift").GetBoolean());
        Assert.Equal(150.50m, open.GetProperty("startingAmount").GetDecimal());

        // The same operator cannot open a second shift while this one is open.
        var second = Json(await bridge.OpenShiftAsync(1, "BWP", "10", printStartingReceipt: false));
        Assert.False(second.GetProperty("success").GetBoolean());

        // One cash line declares exactly the expected 150.50, so there is no short or over, and
        // the shift's recorded closing amount must equal that counted cash.
        var close = JsonSerializer.Serialize(new
        {
            storeId = "BWP", shiftId, drawerId = "BWP", staffId = 1,
            reconciliationLines = new[] { new { paymentMethodCode = "CASH", expectedAmount = 150.50m, declaredAmount = 150.50m } }
        });
        var closed = Json(await bridge.CloseShiftAsync(close));

        // The whole reply is the failure message, so a refused close shows its reasons.
        Assert.True(closed.GetProperty("success").GetBoolean(), closed.ToString());
        Assert.False(Json(await bridge.GetOpenShiftAsync(1)).GetProperty("hasOpenShift").GetBoolean());
        var shift = await Db(app, db => db.Shifts.SingleAsync(s => s.ShiftId == shiftId));
        Assert.Equal(ShiftStatus.Closed, shift.Status);
        Assert.Equal(150.50m, shift.ClosingAmount);
    }

    [Fact]
    public async Task SearchCustomers_matches_the_chosen_field_literally_and_answers_empty_for_an_empty_value()
    {
        await using var app = await TestApp.StartAsync();
        await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // C001 and C002 have Ali in their names and C003 does not; only C003's email contains
            // b_, which the email search below relies on.
            db.Customers.AddRange(
                new Customer { No = "C001", Name = "Ali Khan", Email = "ali@shop.example", PhoneNo = "0300" },
                new Customer { No = "C002", Name = "Sara Ali", Email = "sara@shop.example" },
                new Customer { No = "C003", Name = "Bilal", Email = "b_ali@shop.example" });
            await db.SaveChangesAsync();
        });
        var bridge = BridgeOf(app);

        static List<string?> Nos(string reply) =>
            JsonDocument.Parse(reply).RootElement.GetProperty("data").EnumerateArray()
                .Select(c => c.GetProperty("no").GetString()).ToList();

        // The padded, lower-case value still finds both Ali names, so the value is trimmed and
        // matched regardless of case; C001 is expected before C002.
        Assert.Equal(new[] { "C001", "C002" }, Nos(await bridge.SearchCustomersAsync("name", " ali ")));
        Assert.Equal(new[] { "C003" }, Nos(await bridge.SearchCustomersAsync("email", "b_")));
        // "_" and "%" are literal, not LIKE wildcards.
        Assert.Empty(Nos(await bridge.SearchCustomersAsync(null, "%")));

        // A value of only spaces answers success with an empty data array rather than an error or
        // every customer.
        var empty = Json(await bridge.SearchCustomersAsync("name", "   "));
        Assert.True(empty.GetProperty("success").GetBoolean());
        Assert.Equal(0, empty.GetProperty("data").GetArrayLength());
    }

    [Fact]
    public async Task Sync_now_while_offline_runs_nothing_and_leaves_the_connection_offline()
    {
        await using var app = await TestApp.StartAsync();

        // With the connection offline, a manual sync must report mode NoRun with a message naming
        // Offline and must leave the connection status as it was.
        var reply = Json(await BridgeOf(app).RunSyncAsync());

        Assert.Equal("NoRun", reply.GetProperty("mode").GetString());
        Assert.Contains("Offline", reply.GetProperty("message").GetString());
        Assert.Equal(BcConnectionStatus.Offline, app.Services.GetRequiredService<IConnectivityService>().Status);
    }

    [Fact]
    public async Task A_request_that_is_not_JSON_is_refused_without_writing()
    {
        await using var app = await TestApp.StartAsync();
        var bridge = BridgeOf(app);

        // A body that is not JSON gets success false with a non-empty error rather than an
        // exception.
        var sale = Json(await bridge.CompleteSaleAsync("{ not json"));
        Assert.False(sale.GetProperty("success").GetBoolean());
        Assert.False(string.IsNullOrEmpty(sale.GetProperty("error").GetString()));
        // This transfer body is valid JSON with an empty lines array and is still refused, with
        // the fixed text Invalid request in errorText rather than error.
        var transfer = Json(await bridge.ShipTransferOrderAsync("{\"documentNo\":\"TO-1\",\"lines\":[]}"));
        Assert.Equal("Invalid request", transfer.GetProperty("errorText").GetString());
        Assert.Equal(0, await Db(app, db => db.RetailTransactions.CountAsync()));
    }

    [Fact]
    public async Task A_tender_of_a_store_that_does_not_exist_is_refused_with_the_full_amount_due()
    {
        await using var app = await TestApp.StartAsync();

        // For an unknown store the reply keeps the full 100 as amount due, and the error quotes
        // the method as sent but the store id in upper case.
        var reply = Json(await BridgeOf(app).GetTenderDiscountAsync("cash", 100d, "nowhere"));

        Assert.False(reply.GetProperty("ok").GetBoolean());
        Assert.Equal(100m, reply.GetProperty("amountDue").GetDecimal());
        Assert.Equal("Payment method cash is not configured for store NOWHERE.", reply.GetProperty("error").GetString());
    }
}
