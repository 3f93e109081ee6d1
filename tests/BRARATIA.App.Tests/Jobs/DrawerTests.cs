/*
 * Drives the till's cash movements through BraratiaBridge and checks the results. Each Dev test
 * starts a TestApp and opens a shift on "BWP" with a 150.00 starting amount. It then posts drawer
 * entries and reads back four things: the stored LocalDrawerEntries row, the PDF slip in the
 * printer folder, the drawer history reply and the X report's expected cash. The Live tests run on
 * a LiveTill. One shows the bridge refusing with the licence reason while the shift service
 * beneath it still records and pushes the entry. The other restores a shift and its two-leg cash
 * sale through the initial sync, then checks the X report.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using BRARATIA.App.Data;
using BRARATIA.App.Services;
using BRARATIA.App.Services.Sync;
using BRARATIA.App.Tests.Documents;
using BRARATIA.App.Tests.Live;
using BRARATIA.App.Tests.Support;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>
/// The cash movements at the till through the bridge: add to drawer, remove from drawer and
/// the drops, each written, printed (DevSeed's profiles open slips as PDFs, which the folder device
/// copies to its "opened" folder), shown in the drawer history and counted in the X report; and
/// their refusals, in Dev and behind the licence in Live.
/// </summary>
public class DrawerTests
{
    /// <summary>
    /// Parses a bridge reply, which is a JSON string, and returns its root element so the
    /// assertions can read its properties.
    /// </summary>
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    /// <summary>
    /// Opens the shift for staff 1 with a 150.00 starting amount and no starting receipt, and
    /// returns its shiftId. The 150 is the base that every expected-cash check adds to.
    /// </summary>
    private static async Task<string> OpenShiftAsync(BraratiaBridge bridge) =>
        Json(await bridge.OpenShiftAsync(1, "BWP", "150.00", printStartingReceipt: false)).GetProperty("shiftId").GetString()!;

    /// <summary>
    /// Each row gives the bridge's document type, the amount text, the whole signed amount expected
    /// in the stored row, the slip file prefix, and '|'-separated texts the PDF must contain. For
    /// example, "Removed from Drawer" with 20.00 is stored as -20 and prints "(20.00)" under
    /// "Remove from Drawer".
    /// </summary>
    [Theory]
    [InlineData("Add to Drawer", "50.00", 50, "AddToDrawer_", "Add to Drawer|CASH: 50.00|Reason Code: FLOAT|Comments: till float")]
    [InlineData("Removed from Drawer", "20.00", -20, "RemoveFromDrawer_", "Remove from Drawer|CASH: (20.00)|Reason Code: FLOAT")]
    [InlineData("Safe Drop", "100.00", -100, "SafeDrop_", "SAFE DROP|(100.00)|Reference: SD-DEV01-00001|Register No.: DEV01")]
    public async Task A_cash_movement_is_written_printed_shown_and_counted(string type, string amount, int stored, string slip, string printed)
    {
        await using var app = await TestApp.StartAsync();
        var bridge = app.Services.GetRequiredService<BraratiaBridge>();
        var shiftId = await OpenShiftAsync(bridge);

        // Reason code "FLOAT" and comment "till float" go with every row, but only the add row
        // expects the comment on its slip.
        var reply = Json(await bridge.PostDrawerEntryAsync(shiftId, type, amount, "FLOAT", "till float"));

        Assert.True(reply.GetProperty("success").GetBoolean(), reply.ToString());
        // Filtering by type matters because opening the shift already wrote a "Starting Amount"
        // row, so an unfiltered Single would find two rows.
        var entry = await app.InScopeAsync(sp => sp.GetRequiredService<BraratiaDbContext>().LocalDrawerEntries.SingleAsync(e => e.DocumentType == type));
        // The amount is cast to int so the theory's whole numbers compare. The new entry must not
        // yet be marked as synced.
        Assert.Equal((stored, "CASH", "BWP", shiftId, false), ((int)entry.Amount, entry.PaymentMethod, entry.DrawerId, entry.ShiftNo, entry.SyncedToBC));
        // The reference the bridge answers with must be the value stored in the entry's Comment.
        Assert.Equal(entry.Comment, reply.GetProperty("reference").GetString());

        // Matches on the slip prefix in the device's "opened" folder. Single fails if the slip was
        // not printed, or was printed twice.
        var pdf = Assert.Single(Directory.GetFiles(Path.Combine(app.Printer.Folder, "opened"), slip + "*.pdf"));
        // File.Delete does nothing when the file is absent, so this cleanup under
        // Documents\BRARATIA never fails the test.
        File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BRARATIA", Path.GetFileName(pdf)));
        var text = DocumentTests.PdfText(pdf);
        // Each expected text only has to appear somewhere in the extracted PDF text; their order
        // is not checked.
        Assert.All(printed.Split('|'), printedText => Assert.Contains(printedText, text));

        var history = Json(await bridge.GetDrawerHistoryAsync("BWP", shiftId, "BWP")).EnumerateArray();
        // History amounts are signed like the stored rows, so a removal shows as -20.
        Assert.Contains(history, r => r.GetProperty("documentType").GetString() == type && r.GetProperty("amount").GetDouble() == stored);
        var x = await app.InScopeAsync(sp => sp.GetRequiredService<IXReportService>().BuildAsync(shiftId));
        // Expected cash is 150 plus the signed amount: 200 after the add, 130 after the removal,
        // 50 after the safe drop.
        Assert.Equal(150m + stored, x.ExpectedCash);
    }

    [Fact]
    public async Task A_negative_or_empty_amount_and_a_drop_without_its_series_are_refused_and_write_nothing()
    {
        await using var app = await TestApp.StartAsync();
        var bridge = app.Services.GetRequiredService<BraratiaBridge>();
        var shiftId = await OpenShiftAsync(bridge);
        // Blanking the store's BankDropNo leaves a bank drop with no number series to draw its
        // reference from.
        await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            (await db.Stores.SingleAsync(s => s.Id == "BWP")).BankDropNo = "";
            await db.SaveChangesAsync();
        });

        // The first two calls fail on the amount itself: one is negative, one is empty.
        var negative = Json(await bridge.PostDrawerEntryAsync(shiftId, "Add to Drawer", "-5"));
        var empty = Json(await bridge.PostDrawerEntryAsync(shiftId, "Removed from Drawer", ""));
        var noSeries = Json(await bridge.PostDrawerEntryAsync(shiftId, "Bank Drop", "10"));

        // Only the negative amount's message is checked word for word.
        Assert.Equal("Add to Drawer amount must be greater than 0.", negative.GetProperty("errorText").GetString());
        // The neighbours' parse refuses an empty amount with its own text.
        Assert.False(string.IsNullOrEmpty(empty.GetProperty("errorText").GetString()));
        // The series refusal names the missing "Bank Drop No." setting.
        Assert.Contains("Bank Drop No.", noSeries.GetProperty("errorText").GetString());
        Assert.All([negative, empty, noSeries], r => Assert.False(r.GetProperty("success").GetBoolean()));
        // Only the shift's own "Starting Amount" row remains, so none of the three refused calls
        // wrote a row.
        Assert.Equal(["Starting Amount"], await app.InScopeAsync(sp =>
            sp.GetRequiredService<BraratiaDbContext>().LocalDrawerEntries.Select(e => e.DocumentType).ToListAsync()));
    }

    [Fact]
    public async Task In_Live_mode_the_bridge_refuses_behind_the_licence_and_an_entry_recorded_below_it_is_pushed_to_the_erp()
    {
        await using var till = await LiveTill.StartAsync();
        // The licence is evaluated in the same scope that opens a shift for staff 7 in store S1
        // with no starting amount.
        var (licence, shift) = await till.App.InScopeAsync(async sp => (await sp.GetRequiredService<ILicenceService>().EvaluateAsync(),
            await sp.GetRequiredService<IShiftService>().OpenShiftAsync(7, "S1", 0m, printStartingReceipt: false)));

        var refused = Json(await till.Get<BraratiaBridge>().PostDrawerEntryAsync(shift.ShiftId, "Removed from Drawer", "20.00"));
        Assert.False(refused.GetProperty("success").GetBoolean());
        // The error text equals the licence's reason, so the bridge refuses on the licence before
        // it reads the amount.
        Assert.Equal(licence.Reason, refused.GetProperty("errorText").GetString());

        // Called on the shift service directly, below the bridge's licence check, with printSlip
        // off so no slip is written.
        var entry = await till.App.InScopeAsync(sp => sp.GetRequiredService<IShiftService>()
            .RecordDrawerEntryAsync(shift.ShiftId, "Removed from Drawer", 20m, "", "to the office", printSlip: false));
        // Exactly one ERP history row exists, so the refused bridge call pushed nothing.
        var row = Assert.Single(till.Erp.Data.Rows("posDrawerHistories"));
        // The ERP row uses the "Remove from Drawer" spelling, a positive 20 and the idempotency
        // key as clientKey. Its shift number is the literal "SH000001".
        Assert.Equal((entry.IdempotencyKey, "Remove from Drawer", 20m, "SH000001"),
            ((string?)row["clientKey"], (string?)row["documentType"], row["amount"]!.GetValue<decimal>(), (string?)row["shiftNo"]));
        // The local entry is already marked synced right after the call, with no waiting.
        await till.App.InScopeAsync(async sp =>
            Assert.True((await sp.GetRequiredService<BraratiaDbContext>().LocalDrawerEntries.SingleAsync()).SyncedToBC));
    }

    [Fact]
    public async Task A_shift_restored_from_the_erp_counts_every_cash_leg_of_its_sales_in_the_expected_cash()
    {
        // The first download is skipped so that the initial sync below is the run that pulls in
        // the inserted shift and sale.
        await using var till = await LiveTill.StartAsync(firstDownload: false);
        var erp = till.Erp.Data;
        // Registers posShifts as a MASTER entity at sequence 90 so the initial sync downloads
        // shifts.
        erp.Insert("syncJobEntities", new JsonObject { ["jobCode"] = "MASTER", ["endpoint"] = "posShifts", ["sequence"] = 90, ["enabled"] = true });
        // The shift is still open, in store S1 on device T1, opened an hour ago.
        erp.Insert("posShifts", new JsonObject { ["shiftNo"] = "SH000009", ["storeCode"] = "S1", ["deviceId"] = "T1", ["staffId"] = 7, ["status"] = "Open", ["openedAt"] = DateTime.UtcNow.AddHours(-1).ToString("O") });
        // A shift lost in a reset comes back through the shift download, its sale (paid in two cash
        // legs) through the sales export, which the stand-in serves once the set exists.
        erp.Set("posSalesExport");
        // A paid sale of 30 settled in two CASH legs of 10 and 20.
        erp.Insert("posRetailTransactions", (JsonObject)JsonNode.Parse($$"""
            {"no": "T1-T0009", "receiptNo": "T1-R0009", "documentType": "Sale", "storeId": "S1", "shiftId": "SH000009", "deviceId": "T1",
             "postingDate": "{{DateTime.UtcNow:yyyy-MM-dd}}", "postingTime": "10:00:00", "posStatus": "Paid", "amountInclTax": 30,
             "payments": [{"lineNo": 1, "paymentMethodCode": "CASH", "amountApplied": 10}, {"lineNo": 2, "paymentMethodCode": "CASH", "amountApplied": 20}]}
            """)!);

        await till.Get<IInitialSyncService>().RunAsync();

        var x = await till.App.InScopeAsync(sp => sp.GetRequiredService<IXReportService>().BuildAsync("SH000009"));
        // The shift carries no starting amount, so 30 is 10 + 20; counting only one leg would give
        // 10 or 20.
        Assert.Equal(30m, x.ExpectedCash);
    }
}
