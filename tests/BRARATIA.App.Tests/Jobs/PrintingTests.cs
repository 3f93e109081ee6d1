/*
 * Tests printing, receipt paper and UI preferences through BraratiaBridge and the services behind
 * it. The print device writes each job as a file into app.Printer.Folder, and the Printed helper
 * lists those files to count what was printed. The receipt test prints one transaction twice:
 * first with the reconciliation config removed, when it must wait, and then with the config put
 * back, when it prints at the paper's width. The preferences test writes a file in the machine's
 * shared folder and restores the earlier bytes afterwards. The last test uses a LiveTill and
 * checks that a suspended sale reaches the ERP and is listed once.
 */
using System.Text.Json;
using BRARATIA.App.Configuration;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Live;
using BRARATIA.App.Tests.Support;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>
/// Printing through the bridge and the receipt printer on the folder print device: the printer
/// choice and its test page, the synced receipt paper, the UI preferences; and the push of a
/// suspended sale to the ERP stand-in.
/// </summary>
public class PrintingTests
{
    /// <summary>
    /// Parses a bridge reply string and returns its root JSON element.
    /// </summary>
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    /// <summary>
    /// Returns an empty array while the device has not yet created its folder, so "nothing printed"
    /// can be asserted before the first job.
    /// </summary>
    private static string[] Printed(TestApp app) =>
        Directory.Exists(app.Printer.Folder) ? Directory.GetFiles(app.Printer.Folder) : [];

    [Fact]
    public async Task Receipt_printers_are_listed_chosen_cleared_and_tested()
    {
        await using var app = await TestApp.StartAsync();
        var bridge = app.Services.GetRequiredService<BraratiaBridge>();
        var name = app.Printer.PrinterName;

        // At first no printer is selected (JSON null). Only the folder device is listed, marked as
        // the default.
        var listed = Json(await bridge.GetReceiptPrintersAsync());
        Assert.Equal(JsonValueKind.Null, listed.GetProperty("selected").ValueKind);
        var printer = Assert.Single(listed.GetProperty("printers").EnumerateArray());
        Assert.Equal((name, true), (printer.GetProperty("name").GetString(), printer.GetProperty("isDefault").GetBoolean()));

        Assert.True(Json(await bridge.SetReceiptPrinterAsync(name)).GetProperty("ok").GetBoolean());
        Assert.Equal(name, Json(await bridge.GetReceiptPrintersAsync()).GetProperty("selected").GetString());
        // A whitespace-only name clears the choice, so selected reads null again.
        await bridge.SetReceiptPrinterAsync("  ");
        Assert.Equal(JsonValueKind.Null, Json(await bridge.GetReceiptPrintersAsync()).GetProperty("selected").ValueKind);

        // The test page lands as the folder's only file and contains the printer's name.
        Assert.True(Json(await bridge.TestReceiptPrinterAsync(name)).GetProperty("ok").GetBoolean());
        Assert.Contains(name, File.ReadAllText(Assert.Single(Printed(app))));
        // The device's failure comes back as the reply's error, not as a throw.
        var missing = Json(await bridge.TestReceiptPrinterAsync("Nowhere"));
        Assert.False(missing.GetProperty("ok").GetBoolean());
        Assert.Contains("Nowhere", missing.GetProperty("error").GetString());
        // The failed test page wrote no second file.
        Assert.Single(Printed(app));
    }

    [Fact]
    public async Task A_receipt_waits_for_the_synced_paper_then_prints_at_its_width()
    {
        await using var app = await TestApp.StartAsync();
        // A number too long for the paper's barcode prints as text (the barcode's imaging is WPF's).
        var tx = new RetailTransaction
        {
            No = "BWP-POS01-TX-2026-12-13-000001", ReceiptNo = "R-00001", StoreId = "BWP", Drawer = "BWP", StaffId = 1, PostingDateTime = DateTime.UtcNow, DocumentType = DocumentType.Sale,
            AmountExclTax = 220m, AmountInclTax = 220m,
            Lines = [new RetailTransactionLine { LineNo = 1, ItemNo = "ITM-0001", Description = "Coca Cola 1.5L", UnitOfMeasure = "PCS", Quantity = 1, UnitPriceExclTax = 220m, LineAmountExclTax = 220m, LineAmountInclTax = 220m }],
            Payments = [new PaymentLine { LineNo = 1, PaymentMethodCode = "CASH", AmountTendered = 250m, AmountApplied = 220m, ChangeGiven = 30m }],
        };
        // Applies a change to the database, saves it, and then prints the transaction by its
        // number in the same scope. It returns the printer's message, which is null when the
        // receipt printed.
        Task<string?> PrintAsync(Action<BraratiaDbContext> change) => app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            change(db);
            await db.SaveChangesAsync();
            return await sp.GetRequiredService<IReceiptPrinter>().PrintAsync(tx.No);
        });

        // DevSeed's paper (80 mm, the same as the document tests: the paper is one setting for the
        // whole process) prints; a till that has not received the reconciliation config waits.
        var config = await app.InScopeAsync(sp => sp.GetRequiredService<BraratiaDbContext>().ReconciliationConfigs.AsNoTracking().SingleAsync());
        var waiting = await PrintAsync(db =>
        {
            // The BWP profile's slip method is set to "Print" so the receipt goes to the receipt
            // printer.
            db.SalesProfiles.Single(p => p.Store == "BWP" && p.Drawer == "BWP").SlipPrintingMethod = "Print";
            db.RetailTransactions.Add(tx);
            // Removing every reconciliation config leaves the till without paper settings.
            db.ReconciliationConfigs.RemoveRange(db.ReconciliationConfigs);
        });
        Assert.Contains("paper settings have not been received", waiting);
        // The waiting print wrote no file.
        Assert.Empty(Printed(app));

        var printed = await PrintAsync(db => db.ReconciliationConfigs.Add(config));
        Assert.Null(printed);
        var page = File.ReadAllBytes(Assert.Single(Printed(app)));
        // Reads bytes 16 to 19 of the printed file as a big-endian 32-bit width in dots.
        var width = (page[16] << 24) | (page[17] << 16) | (page[18] << 8) | page[19];
        // 80 mm at 203 dots per inch is 80 / 25.4 × 203 ≈ 639.4 dots, so the range from 638.4 to
        // 640.4 admits a width of 639 or 640.
        Assert.InRange(width, 80 / 25.4 * 203 - 1, 80 / 25.4 * 203 + 1);
    }

    [Fact]
    public async Task Ui_preferences_saved_by_the_page_are_what_the_window_opens_with()
    {
        // The program keeps them in the machine's shared folder; what was there is put back.
        var file = Path.Combine(AppDataLayout.SharedRoot, UiPreferencesStore.FileName);
        // Keeps the file's previous bytes, or null when there was no file, for the finally block.
        var before = File.Exists(file) ? File.ReadAllBytes(file) : null;
        await using var app = await TestApp.StartAsync();
        var bridge = app.Services.GetRequiredService<BraratiaBridge>();
        try
        {
            // The page sends the preferences as a JSON string.
            var saved = Json(await bridge.SaveUiPreferencesAsync("""{"themeMode":"dark","brand":"teal","customBrandColor":"#008080"}"""));

            Assert.True(saved.GetProperty("success").GetBoolean());
            var loaded = app.Services.GetRequiredService<IUiPreferencesStore>().Load();
            Assert.Equal(new UiPreferences("dark", "teal", "#008080"), loaded);
            // The stored "dark" wins over a Windows light theme when the window starts.
            Assert.Equal(StartupThemeMode.Dark, StartupTheme.Resolve(loaded.ThemeMode, windowsUsesLightTheme: true));
            // A JSON null and malformed JSON are both refused.
            Assert.False(Json(await bridge.SaveUiPreferencesAsync("null")).GetProperty("success").GetBoolean());
            Assert.False(Json(await bridge.SaveUiPreferencesAsync("{ not json")).GetProperty("success").GetBoolean());
            // The refused saves left the stored preferences as they were.
            Assert.Equal(loaded, app.Services.GetRequiredService<IUiPreferencesStore>().Load());
        }
        finally
        {
            // Deletes the file when none existed before; otherwise writes the earlier bytes back.
            if (before is null) File.Delete(file);
            else File.WriteAllBytes(file, before);
        }
    }

    [Fact]
    public async Task A_suspended_sale_is_pushed_to_the_ERP_and_stays_listed_once_on_this_till()
    {
        await using var till = await LiveTill.StartAsync();

        // Suspends one line with a quantity of 2 for staff 7 in store S1 on device T1, with the
        // comment "back in 5".
        var suspended = await till.App.InScopeAsync(sp => sp.GetRequiredService<ISuspendService>().SuspendAsync(new SuspendRequest(
            7, "S1", LiveTill.DeviceId, null, null, 0m, 0m, null, null,
            [new SuspendLineDto("1001", "Bicycle lamp", "PCS", 2m, 18.75m, 20m, 0m, 0m, null, null)], Comment: "back in 5")));

        // The error reason and push warning double as the failure messages.
        Assert.True(suspended.Success, suspended.ErrorReason);
        Assert.True(suspended.PushedToRemote, suspended.PushWarning);
        var local = await till.App.InScopeAsync(sp => sp.GetRequiredService<BraratiaDbContext>().SuspendedSales.SingleAsync());
        var row = Assert.Single(till.Erp.Data.Rows("posSuspendedSales"));
        // The ERP row carries the sale's idempotency key, the local document number and the
        // comment.
        Assert.Equal((suspended.IdempotencyKey, local.DocumentNo, "back in 5"),
            ((string?)row["clientIdempotencyKey"], (string?)row["documentNo"], (string?)row["comments"]));
        Assert.Equal(2m, row["lines"]![0]!["quantity"]!.GetValue<decimal>());

        // The ERP's copy is this till's own sale: the store list shows it once, and keeps it.
        var listed = await till.App.InScopeAsync(sp => sp.GetRequiredService<ISuspendService>().GetStoreSuspendsAsync("S1"));
        Assert.Null(listed.Notice);
        Assert.Equal(suspended.SuspendId, Assert.Single(listed.Suspends).SuspendId);
        // Listing the sale leaves the local copy Active.
        Assert.True(await till.App.InScopeAsync(sp => sp.GetRequiredService<BraratiaDbContext>().SuspendedSales.AnyAsync(s => s.Status == SuspendStatus.Active)));
    }
}
