/*
 * Runs the program's online jobs in Live mode, each on a fresh LiveTill. That till's company,
 * signed-in user and device are set, and its first download has run unless a test changes that.
 * The tests cover the first download, with an accepted token and with a refused one, the upload of
 * a completed sale, the push of a cash drop, a transfer order created, shipped and received
 * through the bridge, and the licence refusal seen by the startup gate and the readiness check.
 * Only the sale test starts the host's background services, and it polls with
 * LiveTill.EventuallyAsync because the upload happens off the test's thread. The other tests call
 * their services directly in a scope.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Live;

/// <summary>The online jobs, through the program's composition in Live mode, against the ERP stand-in.</summary>
public class LiveJobTests
{
    [Fact]
    public async Task FirstDownload_FillsStoresStaffItemsAndPrices_AndMarksItComplete()
    {
        await using var till = await LiveTill.StartAsync();

        // The outcome is recorded by LiveTill.StartAsync, which runs the first download.
        Assert.Equal(InitialSyncState.Complete, till.FirstDownload.State);
        await till.App.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // Both stores and both staff members of the ERP data arrive, ordered here by id.
            Assert.Equal(["S1", "S2"], await db.Stores.OrderBy(s => s.Id).Select(s => s.Id).ToListAsync());
            Assert.Equal([7, 8], await db.Staff.OrderBy(s => s.Id).Select(s => s.Id).ToListAsync());
            // Three items at a batch size of 2: the second page comes through the nextLink.
            Assert.Equal(["1000", "1001", "1002"], await db.Items.OrderBy(i => i.No).Select(i => i.No).ToListAsync());
            // The price downloaded for item 1000 is 379.
            Assert.Equal(379m, (await db.Prices.SingleAsync(p => p.AssetNo == "1000")).UnitPrice);
            // Completion is also persisted as the "bc.firstSyncComplete" setting.
            Assert.True(await sp.GetRequiredService<ILocalSettingsService>().GetBoolAsync("bc.firstSyncComplete", false));
        });
    }

    [Fact]
    public async Task FirstDownload_WithATokenTheErpRefuses_StopsWithTheAccessMessage_AndDownloadsNothing()
    {
        // The sign-in hands out a token the ERP refuses.
        await using var till = await LiveTill.StartAsync(token: "not-the-erp-token");

        Assert.Equal(InitialSyncState.Failed, till.FirstDownload.State);
        // The failure message is built from the outcome's own ReferenceId.
        Assert.Equal(BcAccessMessages.NotSetUpForPos(till.FirstDownload.ReferenceId), till.FirstDownload.Message);
        await till.App.InScopeAsync(async sp =>
        {
            // A refused download leaves no stores and no completion flag behind.
            Assert.False(await sp.GetRequiredService<BraratiaDbContext>().Stores.AnyAsync());
            Assert.False(await sp.GetRequiredService<ILocalSettingsService>().GetBoolAsync("bc.firstSyncComplete", false));
        });
    }

    [Fact]
    public async Task CompletedSale_IsUploadedByItsDrain_AndStandsInTheErp()
    {
        await using var till = await LiveTill.StartAsync();
        var sale = await till.App.InScopeAsync(async sp =>
        {
            // The sale needs an open shift; this one starts with 100.
            var shift = await sp.GetRequiredService<IShiftService>().OpenShiftAsync(7, "S1", 100m, printStartingReceipt: false);
            // Cash payment: 50 tendered, 45 applied, and 5 given back (50 − 45).
            return await sp.GetRequiredService<ISaleCompletionService>().CompleteSaleAsync(new CompleteSaleRequest(
                7, "S1", shift.ShiftId, LiveTill.DeviceId,
                [new CompleteSaleLineDto("1001", "Bicycle lamp", "PCS", 2m, 18.75m, 0m, 0m, null, null, 20m)],
                [new CompleteSalePaymentDto("CASH", 50m, 45m, 5m)],
                0m, 0m, null, null, DrawerId: "D1"));
        });
        Assert.True(sale.Success, sale.ErrorReason);

        // The drain runs among the host's background services, so nothing uploads until the host
        // starts here.
        await till.App.Host.StartAsync();

        // First waits, up to 60 s, for the ERP ingest to hold a row keyed by the sale's
        // idempotency key.
        Assert.True(await LiveTill.EventuallyAsync(() => Task.FromResult(
            till.Erp.Data.Rows("posTransactionIngest").Any(r => (string?)r["clientKey"] == sale.IdempotencyKey))));
        // Then waits for the local transaction to be stamped with BcSyncedAt.
        var uploaded = await LiveTill.EventuallyAsync(() => till.App.InScopeAsync(async sp =>
            await sp.GetRequiredService<BraratiaDbContext>().RetailTransactions
                .AnyAsync(t => t.IdempotencyKey == sale.IdempotencyKey && t.BcSyncedAt != null)));
        Assert.True(uploaded);
    }

    [Fact]
    public async Task CashDropRecordedAtTheTill_IsPushedToTheErp()
    {
        await using var till = await LiveTill.StartAsync();
        var key = Guid.NewGuid();
        var outcome = await till.App.InScopeAsync(async sp =>
        {
            var shift = await sp.GetRequiredService<IShiftService>().OpenShiftAsync(7, "S1", 100m, printStartingReceipt: false);
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // A safe drop takes cash out, so it is stored as -60.
            var drop = new LocalDrawerEntry
            {
                ShiftNo = shift.ShiftId, DrawerId = "D1", DocumentType = "Safe Drop", Description = "Safe drop",
                PaymentMethod = "CASH", Amount = -60m, StaffId = 7, StoreId = "S1",
                PostingDate = DateTime.Today.ToString("yyyy-MM-dd"), PostingTime = "12:00:00", IdempotencyKey = key.ToString(),
            };
            // The entry is saved before the push.
            db.LocalDrawerEntries.Add(drop);
            await db.SaveChangesAsync();
            // The push is called directly rather than waiting for a background job.
            return await sp.GetRequiredService<ICashDropPushService>().TryPushAsync(drop);
        });

        Assert.True(outcome.Success, outcome.Reason);
        var row = Assert.Single(till.Erp.Data.Rows("posDrawerHistories"), r => (string?)r["clientKey"] == key.ToString());
        // The ERP holds the drop as a positive 60.
        Assert.Equal(60m, row["amount"]!.GetValue<decimal>());
        Assert.Equal("SH000001", (string?)row["shiftNo"]);
    }

    [Fact]
    public async Task TransferOrder_IsCreatedShippedAndReceived()
    {
        await using var till = await LiveTill.StartAsync();
        var bridge = till.Get<BraratiaBridge>();

        // Asks for an order moving 2 of item 1000 from GRAZ to LINZ through TRANSIT.
        using var created = JsonDocument.Parse(await bridge.CreateTransferOrderAsync(JsonSerializer.Serialize(new
        {
            order = new { transferFromCode = "GRAZ", transferToCode = "LINZ", inTransitCode = "TRANSIT" },
            lines = new[] { new { itemNo = "1000", description = "City bike", unitOfMeasureCode = "PCS", quantity = 2m } },
        })));
        Assert.True(created.RootElement.GetProperty("success").GetBoolean(), created.RootElement.ToString());
        // The order number is the one the ERP assigned, read from its only transfer order row.
        var no = Assert.Single(till.Erp.Data.Rows("posTransferOrders"))["no"]!.GetValue<string>();

        var lines = $$"""{"documentNo":"{{no}}","lines":[{"lineNo":10000,"qty":2}]}""";
        using var shipped = JsonDocument.Parse(await bridge.ShipTransferOrderAsync(lines));
        Assert.True(shipped.RootElement.GetProperty("success").GetBoolean(), shipped.RootElement.ToString());
        using var received = JsonDocument.Parse(await bridge.ReceiveTransferOrderAsync(lines));
        Assert.True(received.RootElement.GetProperty("success").GetBoolean(), received.RootElement.ToString());

        var line = Assert.Single(till.Erp.Data.Rows("posTransferOrderLines"));
        // Shipping and receiving both reached 2, and the ERP header reads Finished.
        Assert.Equal((2m, 2m), (line["quantityShipped"]!.GetValue<decimal>(), line["quantityReceived"]!.GetValue<decimal>()));
        Assert.Equal("Finished", (string?)till.Erp.Data.Rows("posTransferOrders")[0]["status"]);
        // The till's local copy of the order is Finished too.
        await till.App.InScopeAsync(async sp =>
            Assert.Equal("Finished", (await sp.GetRequiredService<BraratiaDbContext>().TransferOrders.SingleAsync()).Status));
    }

    [Fact]
    public async Task StartupGateAndTillReadiness_RefuseWithTheLicenceMessage()
    {
        await using var till = await LiveTill.StartAsync();
        await till.App.InScopeAsync(async sp =>
        {
            var licence = await sp.GetRequiredService<ILicenceService>().EvaluateAsync();
            // On this till the licence is invalid and gives a reason.
            Assert.False(licence.Valid);
            Assert.False(string.IsNullOrEmpty(licence.Reason));

            var gate = await sp.GetRequiredService<IStartupGateService>().EvaluateAsync();
            Assert.False(gate.Ready);
            // The gate is not ready even though the first sync, administration sync and device
            // binding are all done, and its reason is the licence's.
            Assert.True(gate.FirstSyncComplete && gate.AdministrationSynced && gate.DeviceBound);
            Assert.Equal(licence.Reason, gate.Reason);

            var readiness = await sp.GetRequiredService<ITillReadinessService>().EvaluateAsync(LiveTill.UserEmail);
            // Readiness lists the licence as a blocking item, with the same reason.
            Assert.Contains(new ReadinessItem("LicenceInvalid", licence.Reason!), readiness.Blocking);
        });
    }
}
