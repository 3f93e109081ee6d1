/*
 * Drives sales, suspends and returns through the bridge's JSON interface, then checks the
 * resulting database rows and receipt PDFs. SellAsync opens a shift and completes one cash sale;
 * the return test reuses it and refers back to the sale by its receipt number. Stores are given
 * long number formats so that receipts print their numbers as text, and each test gets its own
 * receipt prefix because receipt PDFs from every till in the run land in one folder. Amount
 * parsing is checked with text input. The last test completes documents in Live mode and waits for
 * the background upload to reach the ERP ingest.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Documents;
using BRARATIA.App.Tests.Live;
using BRARATIA.App.Tests.Support;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>
/// Sales, suspends and returns through the bridge on a Dev till: a sale with its receipt and drawer row, suspend and
/// recall, a return of part of a sale; the amounts the bridge reads; and, in Live mode, a return and
/// a layaway uploaded to the ERP stand-in's ingest.
/// </summary>
public class SalesTests
{
    /// <summary>
    /// Parses a bridge reply, which arrives as a JSON string, and hands back its root element.
    /// </summary>
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    /// <summary>
    /// Resolves the bridge from the root provider, so repeated calls within one test share the same
    /// bridge instance.
    /// </summary>
    private static BraratiaBridge BridgeOf(TestApp app) => app.Services.GetRequiredService<BraratiaBridge>();

    /// <summary>
    /// Runs a read or write in a fresh scope with that scope's context, so every call sees what
    /// earlier scopes saved.
    /// </summary>
    private static Task<T> Db<T>(TestApp app, Func<BraratiaDbContext, Task<T>> read)
        => app.InScopeAsync(sp => read(sp.GetRequiredService<BraratiaDbContext>()));

    /// <summary>Two of ITM-0001 at 120.00 plus 17 % tax: 280.80, paid in cash.</summary>
    private static async Task<(string ShiftId, JsonElement Reply)> SellAsync(BraratiaBridge bridge)
    {
        // The opening amount goes in as text ("0"), the way the bridge receives it, and no
        // starting receipt is printed.
        var shiftId = Json(await bridge.OpenShiftAsync(1, "BWP", "0", printStartingReceipt: false)).GetProperty("shiftId").GetString()!;
        // Worked: 2 × 120.00 = 240.00, plus 17 % tax of 40.80, gives 280.80. The 300.00 tendered
        // leaves 19.20 change, so amount applied plus change equals the amount tendered.
        var sale = JsonSerializer.Serialize(new
        {
            staffId = 1, storeId = "BWP", shiftId, deviceId = "DEV01", drawerId = "BWP",
            lines = new[] { new { itemNo = "ITM-0001", description = "Coca Cola 1.5L", unitOfMeasure = "PCS", quantity = 2m, unitPriceExclTax = 120m, taxRate = 17m } },
            payments = new[] { new { paymentMethodCode = "CASH", amountTendered = 300m, amountApplied = 280.80m, changeGiven = 19.20m } },
        });
        return (shiftId, Json(await bridge.CompleteSaleAsync(sale)));
    }

    [Fact]
    public async Task A_cash_sale_writes_its_drawer_row_to_the_cent_and_its_receipt_opens_as_a_PDF()
    {
        await using var app = await TestApp.StartAsync();
        // A number too long for the paper's barcode prints as text (the barcode's imaging is WPF's);
        // a receipt number of its own, as the receipt PDFs of every till in this run share one folder.
        await Db(app, db =>
        {
            // {DEVICE} is replaced by the device code. For DEV01, the first receipt is therefore
            // RS-DEV01- followed by a five-digit sequence, as asserted below.
            var store = db.Stores.Single(s => s.Id == "BWP");
            (store.TillTransactionNoFormat, store.TillReceiptNoFormat, store.MaxNumberLength) = ("BWP-{DEVICE}-TX-2026-12-13-", "RS-{DEVICE}-", 30);
            return db.SaveChangesAsync();
        });

        var (shiftId, reply) = await SellAsync(BridgeOf(app));

        Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
        // A sale that writes everything it should comes back with a null warning, not a missing
        // property.
        Assert.Equal(JsonValueKind.Null, reply.GetProperty("warning").ValueKind);
        // The drawer row is found by the shift id the sale carried and the document type Sale, and
        // it must hold exactly 280.80.
        var drawer = await Db(app, db => db.LocalDrawerEntries.SingleAsync(e => e.ShiftNo == shiftId && e.DocumentType == "Sale"));
        Assert.Equal(280.80m, drawer.Amount);
        // DevSeed's sales profile prints slips as "PDF": the device is handed the receipt's PDF to open.
        var pdf = Assert.Single(Directory.GetFiles(Path.Combine(app.Printer.Folder, "opened"), "*.pdf"));
        var text = DocumentTests.PdfText(pdf);
        Assert.Contains("RS-DEV01-00001", text);
        Assert.Contains("280.80", text);
    }

    [Fact]
    public async Task A_sale_is_suspended_listed_and_recalled_once_with_its_lines()
    {
        await using var app = await TestApp.StartAsync();
        var bridge = BridgeOf(app);
        // A suspend request carries no shift id and no payments, only the lines and a comment.
        var request = JsonSerializer.Serialize(new
        {
            staffId = 1, storeId = "BWP", deviceId = "DEV01", comment = "back in 5",
            lines = new[] { new { itemNo = "ITM-0001", description = "Coca Cola 1.5L", unitOfMeasure = "PCS", quantity = 3m, unitPriceExclTax = 220m, taxRate = 17m } },
        });

        var suspended = Json(await bridge.SuspendSaleAsync(request));
        Assert.True(suspended.GetProperty("success").GetBoolean(), suspended.ToString());
        var listed = Assert.Single(Json(await bridge.GetActiveSuspendedTransactionsAsync("BWP")).EnumerateArray());
        var suspendId = listed.GetProperty("suspendId").GetString()!;
        Assert.Equal(suspended.GetProperty("suspendId").GetString(), suspendId);
        Assert.Equal("back in 5", listed.GetProperty("comment").GetString());

        // Staff 2 recalls the sale that staff 1 suspended, so a recall is not limited to the staff
        // who suspended it.
        var recalled = Json(await bridge.RecallSuspendedSaleAsync(suspendId, 2));
        Assert.True(recalled.GetProperty("success").GetBoolean());
        var line = Assert.Single(recalled.GetProperty("sale").GetProperty("lines").EnumerateArray());
        Assert.Equal(("ITM-0001", 3m), (line.GetProperty("itemNo").GetString(), line.GetProperty("quantity").GetDecimal()));
        // A recalled sale leaves the active list, and a second recall of the same id fails. A
        // suspend with no lines is refused outright.
        Assert.Empty(Json(await bridge.GetActiveSuspendedTransactionsAsync("BWP")).EnumerateArray());
        Assert.False(Json(await bridge.RecallSuspendedSaleAsync(suspendId, 2)).GetProperty("success").GetBoolean());
        Assert.False(Json(await bridge.SuspendSaleAsync("""{"staffId":1,"storeId":"BWP","deviceId":"DEV01","lines":[]}""")).GetProperty("success").GetBoolean());
    }

    [Fact]
    public async Task Part_of_a_sale_is_returned_in_cash_with_its_receipt_and_more_than_is_left_is_refused()
    {
        await using var app = await TestApp.StartAsync();
        // Numbers too long for a barcode, and receipt numbers of its own, as in the cash sale's test.
        await Db(app, db =>
        {
            // A separate return-receipt format gives the return its own RRT- number, distinct from
            // the sale's RT- receipt.
            var store = db.Stores.Single(s => s.Id == "BWP");
            (store.TillTransactionNoFormat, store.TillReceiptNoFormat, store.TillReturnReceiptNoFormat, store.MaxNumberLength) = ("BWP-{DEVICE}-TX-2026-12-13-", "RT-{DEVICE}-", "RRT-{DEVICE}-", 30);
            return db.SaveChangesAsync();
        });
        var bridge = BridgeOf(app);
        var (shiftId, sale) = await SellAsync(bridge);
        // This is the first receipt of this test's own RT- format on device DEV01, so it is the
        // sale from SellAsync.
        var receiptNo = "RT-DEV01-00001";
        string Return(decimal quantity, decimal refund) => JsonSerializer.Serialize(new
        {
            originalReceiptNo = receiptNo, staffId = 1, storeId = "BWP", shiftId, deviceId = "DEV01", drawerId = "BWP",
            returnReasonCode = "DAMAGED", lines = new[] { new { originalLineNo = 1, quantityToReturn = quantity } },
            refundTenders = new[] { new { paymentMethodCode = "CASH", amount = refund } },
        });

        var original = Json(await bridge.LookupOriginalSaleAsync(receiptNo, "BWP"));
        Assert.True(original.GetProperty("found").GetBoolean());
        // Looking up the sale by its receipt number gives back its transaction number, which is a
        // different number.
        Assert.Equal(sale.GetProperty("transactionNo").GetString(), original.GetProperty("sale").GetProperty("no").GetString());
        Assert.Equal(2m, Assert.Single(Json(await bridge.GetReturnableLinesAsync(receiptNo)).EnumerateArray()).GetProperty("returnableQuantity").GetDecimal());

        // Returning one of the two units refunds half of 280.80, which is 140.40.
        var returned = Json(await bridge.CompleteReturnAsync(Return(1m, 140.40m)));

        Assert.True(returned.GetProperty("success").GetBoolean(), returned.ToString());
        Assert.Equal(JsonValueKind.Null, returned.GetProperty("warning").ValueKind);
        // The return receipt's PDF is named after the returned receipt number, inside the
        // printer's opened folder.
        var text = DocumentTests.PdfText(Path.Combine(app.Printer.Folder, "opened", returned.GetProperty("receiptNo").GetString() + ".pdf"));
        Assert.StartsWith("Return Receipt RRT-DEV01-00001", text);
        Assert.Contains("Coca Cola 1.5L 1 PCS", text);
        Assert.Contains("Refund Amount 140.40", text);
        var drawer = await Db(app, db => db.LocalDrawerEntries.SingleAsync(e => e.DocumentType == "Return"));
        // A refund takes cash out of the drawer, so its drawer row is negative.
        Assert.Equal(-140.40m, drawer.Amount);
        Assert.Equal(140.40m, Json(await bridge.GetReturnParametersAsync("BWP", receiptNo)).GetProperty("alreadyReturnedAmount").GetDecimal());
        var left = Assert.Single(Json(await bridge.GetReturnableLinesAsync(receiptNo)).EnumerateArray());
        Assert.Equal(1m, left.GetProperty("returnableQuantity").GetDecimal());
        // Only one unit is still returnable, so asking for two is refused with a message that
        // names the line.
        var refused = Json(await bridge.CompleteReturnAsync(Return(2m, 280.80m)));
        Assert.False(refused.GetProperty("success").GetBoolean());
        Assert.Equal("Line 1: quantity exceeds remaining", refused.GetProperty("errorReason").GetString());
        // The store's limit counts refunds incl. tax: the last unit's 140.40 on top of 140.40 comes to 280.80, over 270.
        await Db(app, db => { db.Stores.Single(s => s.Id == "BWP").MaxReturnAmount = 270m; return db.SaveChangesAsync(); });
        Assert.Equal("MaxReturnAmountExceeded:270", Json(await bridge.CompleteReturnAsync(Return(1m, 140.40m))).GetProperty("errorReason").GetString());
        // Neither refused return stored a document; only the first return exists.
        Assert.Equal(1, await Db(app, db => db.RetailTransactions.CountAsync(t => t.DocumentType == DocumentType.Return)));
    }

    [Fact]
    public async Task An_amount_with_a_comma_is_refused_not_read_as_thousands()
    {
        await using var app = await TestApp.StartAsync();
        var bridge = BridgeOf(app);

        // "12,5" is refused rather than read as 125, and no shift is written.
        var refused = Json(await bridge.OpenShiftAsync(1, "BWP", "12,5", printStartingReceipt: false));
        Assert.False(refused.GetProperty("success").GetBoolean());
        Assert.False(await Db(app, db => db.Shifts.AnyAsync()));

        // The same amount written with a dot is accepted. A comma in the closing amount is then
        // refused, and the closing amount stays unset.
        var shiftId = Json(await bridge.OpenShiftAsync(1, "BWP", "12.5", printStartingReceipt: false)).GetProperty("shiftId").GetString()!;
        Assert.False(Json(await bridge.RecordClosingAmountAsync(shiftId, "1000,50")).GetProperty("success").GetBoolean());
        Assert.Null((await Db(app, db => db.Shifts.SingleAsync())).ClosingAmount);
    }

    [Fact]
    public async Task In_Live_mode_a_return_and_a_layaway_reach_the_ERP_ingest()
    {
        await using var till = await LiveTill.StartAsync();
        var (returned, layaway) = await till.App.InScopeAsync(async sp =>
        {
            // Services are called directly here. Staff 7 opens a shift at S1 with 100 as the
            // opening amount.
            var shift = await sp.GetRequiredService<IShiftService>().OpenShiftAsync(7, "S1", 100m, printStartingReceipt: false);
            var sales = sp.GetRequiredService<ISaleCompletionService>();
            // Worked: 2 × 18.75 = 37.50, plus 20 % tax, gives 45.00. The plain sale pays all of
            // it, while the layaway names a customer and pays 10.
            CompleteSaleRequest Sale(decimal applied, bool isLayaway) => new(
                7, "S1", shift.ShiftId, LiveTill.DeviceId,
                [new CompleteSaleLineDto("1001", "Bicycle lamp", "PCS", 2m, 18.75m, 0m, 0m, null, null, 20m)],
                [new CompleteSalePaymentDto("CASH", applied, applied, 0m)],
                0m, 0m, null, null, CustomerNo: isLayaway ? "C00010" : null, DrawerId: "D1", IsLayaway: isLayaway);
            var sale = await sales.CompleteSaleAsync(Sale(45m, isLayaway: false));
            var layaway = await sales.CompleteSaleAsync(Sale(10m, isLayaway: true));
            var returned = await sp.GetRequiredService<IReturnsService>().CompleteReturnAsync(new CompleteReturnRequest(
                sale.TransactionNo!, 7, "S1", shift.ShiftId, LiveTill.DeviceId, 0, "DAMAGED",
                [new ReturnLineDto(1, 1m, null)], [new RefundTenderDto("CASH", 22.50m)], false, "D1"));
            Assert.True(layaway.Success, layaway.ErrorReason);
            Assert.True(returned.Success, returned.ErrorReason);
            return (returned, layaway);
        });

        // The host's background services start only now, so all three documents exist before any
        // upload runs.
        await till.App.Host.StartAsync();

        // Polls until ERP ingest rows carry, as their clientKey, the idempotency keys of both the
        // return and the layaway.
        Assert.True(await LiveTill.EventuallyAsync(() => Task.FromResult(
            new[] { returned.IdempotencyKey, layaway.IdempotencyKey }.All(key =>
                till.Erp.Data.Rows("posTransactionIngest").Any(r => (string?)r["clientKey"] == key)))));
        // Every local transaction, the plain sale included, must end up with a sync time.
        Assert.True(await LiveTill.EventuallyAsync(() => Db(till.App, db =>
            db.RetailTransactions.AllAsync(t => t.BcSyncedAt != null))));
    }
}
