/*
 * Exercises the till's services directly inside service scopes on a Dev-mode app: sale completion,
 * numbering, line and tender discounts, pricing, suspends, returns, shift close, layaway orders,
 * the licence and stock checks. Most tests first write rows through the database context in one
 * scope, then call a service in another, then read the results back in a third. SellAsync is the
 * shared cash sale, priced at 100 a unit with no tax. The licence theory feeds hand-built tokens
 * that no listed key signed and expects the cashier-facing reason for each.
 */
using System.Security.Cryptography;
using System.Text;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Support;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Pos;

/// <summary>Selling, suspending, returning, closing, the licence and the stock check, on a Dev-mode till.</summary>
public class PosJobTests
{
    private const string Store = "BWP";
    private const int Staff = 1;

    /// <summary>
    /// Each unit costs 100 with no tax and is paid in exact cash, so for example qty 2 gives 200
    /// applied with no change. The shift id is passed in as given.
    /// </summary>
    private static Task<CompleteSaleResult> SellAsync(IServiceProvider sp, string shiftId, decimal qty) =>
        sp.GetRequiredService<ISaleCompletionService>().CompleteSaleAsync(new CompleteSaleRequest(
            Staff, Store, shiftId, "DEV01",
            [new CompleteSaleLineDto("SNK-001", "Lays Classic Salted", "PCS", qty, 100m, 0m, 0m, null, null, 0m)],
            [new CompleteSalePaymentDto("CASH", qty * 100m, qty * 100m, 0m)],
            0m, 0m, null, null, DrawerId: "BWP"));

    [Fact]
    public async Task CompletedSale_IsStoredWithLinesPaymentsAndDrawerEntry()
    {
        await using var app = await TestApp.StartAsync();

        // Shift SH1 is never opened in this test. The sale completes on the id alone, and its
        // drawer row is found by that id.
        var sale = await app.InScopeAsync(sp => SellAsync(sp, "SH1", 2m));

        Assert.True(sale.Success, sale.ErrorReason);
        await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            var txn = await db.RetailTransactions.Include(t => t.Lines).Include(t => t.Payments)
                .SingleAsync(t => t.No == sale.TransactionNo);
            Assert.Equal(DocumentType.Sale, txn.DocumentType);
            Assert.Equal(200m, txn.AmountInclTax);
            Assert.Equal(2m, Assert.Single(txn.Lines).Quantity);
            Assert.Equal(200m, Assert.Single(txn.Payments).AmountApplied);
            var drawer = await db.LocalDrawerEntries.SingleAsync(e => e.ShiftNo == "SH1");
            Assert.Equal(("Sale", 200m), (drawer.DocumentType, drawer.Amount));
        });
    }

    [Fact]
    public async Task SalesNumbered_RightAfterADeviceCodeEndingInDigits_FollowOnByOne()
    {
        await using var app = await TestApp.StartAsync();
        // No separator between the device code DEV01 and the sequence.
        await app.InScopeAsync(async sp =>
        {
            // "T{DEVICE}" puts the sequence right after DEV01 with no separator between them.
            var db = sp.GetRequiredService<BraratiaDbContext>();
            (await db.Stores.SingleAsync(s => s.Id == Store)).TillTransactionNoFormat = "T{DEVICE}";
            await db.SaveChangesAsync();
        });

        var first = await app.InScopeAsync(sp => SellAsync(sp, "SH1", 1m));
        var second = await app.InScopeAsync(sp => SellAsync(sp, "SH1", 1m));

        // The second number is the first plus one (00001, then 00002), even though the digits of
        // DEV01 run straight into the sequence.
        Assert.Equal(("TDEV0100001", "TDEV0100002"), (first.TransactionNo, second.TransactionNo));
    }

    [Fact]
    public async Task StoreFundedTenderDiscount_OfTwoCentsOverFourEqualLines_GivesNoLineANegativeShare()
    {
        await using var app = await TestApp.StartAsync();
        // The same line of 100 with no tax is sold four times, for a total of 400.
        var line = new CompleteSaleLineDto("SNK-001", "Lays Classic Salted", "PCS", 1m, 100m, 0m, 0m, null, null, 0m);

        // The card pays 399.98 with a 0.02 tender discount that the store funds.
        var sale = await app.InScopeAsync(sp => sp.GetRequiredService<ISaleCompletionService>().CompleteSaleAsync(new CompleteSaleRequest(
            Staff, Store, "SH1", "DEV01", [line, line, line, line],
            [new CompleteSalePaymentDto("CARD", 399.98m, 399.98m, 0m, TenderDiscount: 0.02m, StoreFundedDiscount: 0.02m)],
            0m, 0m, null, null, DrawerId: "BWP")));

        Assert.True(sale.Success, sale.ErrorReason);
        var amounts = await app.InScopeAsync(sp => sp.GetRequiredService<BraratiaDbContext>().RetailTransactionLines
            .Where(l => l.TransactionNo == sale.TransactionNo).OrderBy(l => l.LineNo).Select(l => l.LineAmountInclTax).ToListAsync());
        Assert.Equal([99.98m, 100m, 100m, 100m], amounts);
    }

    [Fact]
    public async Task VariantLine_TakesItsItemsAllCustomersPrice_NotTheItemCardPrice()
    {
        await using var app = await TestApp.StartAsync();

        var line = await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // A price row for HSL-005 at 650 for all customers. Resolving variant 500G for one
            // unit must return it instead of the item card's price.
            db.Prices.Add(new Price { PriceListCode = "RETAIL", LineNo = 10000, PriceType = "Sale", AssetType = "Item", AssetNo = "HSL-005", SourceType = "All Customers", UnitPrice = 650m, Status = "Active" });
            await db.SaveChangesAsync();
            return await sp.GetRequiredService<IPosLineResolver>().ResolveAsync("HSL-005", "500G", Store, null, 1m);
        });

        Assert.Equal(650m, line.UnitPriceExclTax);
    }

    [Fact]
    public async Task LineAndTenderDiscounts_WithNoEndDate_Apply()
    {
        await using var app = await TestApp.StartAsync();

        var (lineDiscount, tenderDiscount) = await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // Every discount starts a week back, and none sets an end date.
            var since = DateTime.Today.AddDays(-7);
            // Price group ALL is linked to BWP, which makes the group's discounts apply at this
            // store.
            db.PriceGroupStores.Add(new PriceGroupStore { PriceGroup = "ALL", StoreId = Store });
            // QTY5 comes after LINE10 but one unit does not reach its minimum, so LINE10 stays.
            db.PriceGroupDiscounts.AddRange(new PriceGroupDiscount { PriceGroup = "ALL", DiscountName = "LINE10" },
                new PriceGroupDiscount { PriceGroup = "ALL", DiscountName = "CASH5" }, new PriceGroupDiscount { PriceGroup = "ALL", DiscountName = "QTY5" });
            db.Discounts.AddRange(
                new Discount { Name = "LINE10", Discount2Type = "Simple Discount", Status = "Enabled", DateValidationType = "Standard", Startdate = since, PercentageOff = 10m },
                new Discount { Name = "CASH5", Discount2Type = "Channel Tender Discount", Status = "Enabled", DateValidationType = "Standard", Startdate = since, Percentageooff = 5m, PaymentMethod = "CASH" },
                new Discount { Name = "QTY5", Discount2Type = "Quantity Discount ", Status = "Enabled", DateValidationType = "Standard", Startdate = since, CalculationTypeQuantity = "Percentage off", MinimumQuantity = 5, DiscountValue = 20 });
            // Line parts tie LINE10 and QTY5 to SNK-001. CASH5 has no line part and is tied to the
            // CASH payment method instead.
            db.DiscountLinesparts.AddRange(new DiscountLinespart { Discount2Type = "Simple Discount", DiscountName = "LINE10", Itemno = "SNK-001", Code = "NA", LineType = "Included" },
                new DiscountLinespart { Discount2Type = "Quantity Discount ", DiscountName = "QTY5", Itemno = "SNK-001", Code = "NA", LineType = "Included" });
            await db.SaveChangesAsync();
            // Resolves one unit of SNK-001 at 100 for line discounts, and a CASH payment of 100
            // for tender discounts.
            return (await sp.GetRequiredService<ILineDiscountResolver>().ResolveAsync("SNK-001", null, 1m, 100m, Store),
                await sp.GetRequiredService<ITenderDiscountResolver>().ResolveAsync(Store, "CASH", 100m));
        });

        // LINE10 takes 10 % of 100, which is 10. CASH5 takes 5 % of 100, which is 5.
        Assert.Equal((10m, 10m), (lineDiscount.Pct, lineDiscount.Amount));
        Assert.Equal(5m, tenderDiscount.Amount);
    }

    [Fact]
    public async Task SuspendedSale_IsListed_AndExpiresPastItsExpiry()
    {
        await using var app = await TestApp.StartAsync();

        // Three units at 100 with no tax make a suspend worth 300 with a single line.
        var suspended = await app.InScopeAsync(sp => sp.GetRequiredService<ISuspendService>().SuspendAsync(new SuspendRequest(
            Staff, Store, "DEV01", null, null, 0m, 0m, null, null,
            [new SuspendLineDto("SNK-001", "Lays Classic Salted", "PCS", 3m, 100m, 0m, 0m, 0m, null, null)])));
        Assert.True(suspended.Success, suspended.ErrorReason);

        var listed = await app.InScopeAsync(sp => sp.GetRequiredService<ISuspendService>().GetStoreSuspendsAsync(Store));
        var summary = Assert.Single(listed.Suspends);
        Assert.Equal((suspended.SuspendId, 300m, 1), (summary.SuspendId, summary.AmountInclTax, summary.LineCount));

        var expired = await app.InScopeAsync(async sp =>
        {
            // Moves the expiry one minute into the past, in UTC, so the next expiry pass catches
            // this suspend.
            var db = sp.GetRequiredService<BraratiaDbContext>();
            (await db.SuspendedSales.SingleAsync()).ExpiresAt = DateTime.UtcNow.AddMinutes(-1);
            await db.SaveChangesAsync();
            return await sp.GetRequiredService<ISuspendService>().ExpireOldSuspendsAsync();
        });

        // The pass reports one expired suspend. Its status becomes Expired, and the store's list
        // no longer shows it.
        Assert.Equal(1, expired);
        await app.InScopeAsync(async sp =>
        {
            Assert.Equal(SuspendStatus.Expired, (await sp.GetRequiredService<BraratiaDbContext>().SuspendedSales.SingleAsync()).Status);
            Assert.Empty((await sp.GetRequiredService<ISuspendService>().GetStoreSuspendsAsync(Store)).Suspends);
        });
    }

    [Fact]
    public async Task SuspendedSale_TakesAPercentTransactionDiscountFromTheTotalInclTax()
    {
        await using var app = await TestApp.StartAsync();

        // Worked: 100 plus 17 % tax is 117.00. A 10 % transaction discount on that total is 11.70,
        // which leaves 105.30.
        var suspended = await app.InScopeAsync(sp => sp.GetRequiredService<ISuspendService>().SuspendAsync(new SuspendRequest(
            Staff, Store, "DEV01", null, null, 10m, 0m, "BULK_PURCHASE", null,
            [new SuspendLineDto("SNK-001", "Lays Classic Salted", "PCS", 1m, 100m, 17m, 0m, 0m, null, null)])));

        Assert.True(suspended.Success, suspended.ErrorReason);
        var stored = await app.InScopeAsync(sp => sp.GetRequiredService<BraratiaDbContext>().SuspendedSales.SingleAsync());
        Assert.Equal((11.70m, 105.30m), (stored.TransactionDiscountAmount, stored.AmountInclTax));
    }

    [Fact]
    public async Task ReturnOfPartOfASale_RefundsItsShare_AndLeavesTheRestReturnable()
    {
        await using var app = await TestApp.StartAsync();
        // Sells three units, then returns one of them with a cash refund of 100.
        var sale = await app.InScopeAsync(sp => SellAsync(sp, "SH1", 3m));

        var returned = await app.InScopeAsync(sp => sp.GetRequiredService<IReturnsService>().CompleteReturnAsync(
            new CompleteReturnRequest(sale.TransactionNo!, Staff, Store, "SH1", "DEV01", 0, "DAMAGED",
                [new ReturnLineDto(1, 1m, null)], [new RefundTenderDto("CASH", 100m)], false, "BWP")));

        Assert.True(returned.Success, returned.ErrorReason);
        await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            var txn = await db.RetailTransactions.Include(t => t.Lines).SingleAsync(t => t.No == returned.ReturnTransactionNo);
            // The return stores negative amounts and quantities, and points back to the sale
            // through its transaction number.
            Assert.Equal((DocumentType.Return, -100m, sale.TransactionNo), (txn.DocumentType, txn.AmountInclTax, txn.OriginalReceiptNo));
            Assert.Equal(returned.ReceiptNo, txn.ReceiptNo);
            Assert.Equal(-1m, Assert.Single(txn.Lines).Quantity);
            Assert.Equal(-100m, (await db.LocalDrawerEntries.SingleAsync(e => e.DocumentType == "Return")).Amount);
            var rest = Assert.Single(await sp.GetRequiredService<IReturnsService>().GetReturnableLinesAsync(sale.TransactionNo!));
            Assert.Equal(2m, rest.ReturnableQuantity);
        });
    }

    [Fact]
    public async Task CloseShift_ComputesTheExpectedCash()
    {
        await using var app = await TestApp.StartAsync();
        // Worked: 500 opening plus a 2 × 100 cash sale gives an expected 700 in the drawer at
        // close.
        var shift = await app.InScopeAsync(sp => sp.GetRequiredService<IShiftService>().OpenShiftAsync(Staff, Store, 500m, printStartingReceipt: false));
        await app.InScopeAsync(sp => SellAsync(sp, shift.ShiftId, 2m));

        var closed = await app.InScopeAsync(sp => sp.GetRequiredService<ICloseShiftService>().CloseShiftAsync(
            new CloseShiftRequest { StoreId = Store, ShiftId = shift.ShiftId, DrawerId = "BWP", StaffId = Staff }));

        Assert.True(closed.Success, closed.Reason);
        var report = await app.InScopeAsync(sp => sp.GetRequiredService<IZReportService>().BuildAsync(shift.ShiftId));
        Assert.Equal(700m, report.ExpectedCash);
    }

    [Fact]
    public async Task LayawaySale_IsListedAsAPendingOrder_ThatTakesNoPaymentUntilItReachesTheErp()
    {
        await using var app = await TestApp.StartAsync();
        // Worked: 4 × 100 = 400 for the layaway. The 100 deposit is paid in cash, which leaves a
        // balance of 300.
        var sale = await app.InScopeAsync(sp => sp.GetRequiredService<ISaleCompletionService>().CompleteSaleAsync(new CompleteSaleRequest(
            Staff, Store, "SH1", "DEV01",
            [new CompleteSaleLineDto("SNK-001", "Lays Classic Salted", "PCS", 4m, 100m, 0m, 0m, null, null, 0m)],
            [new CompleteSalePaymentDto("CASH", 100m, 100m, 0m)],
            0m, 0m, null, null, CustomerNo: "C1", CustomerName: "Amna", DrawerId: "BWP", IsLayaway: true, DepositAmount: 100m)));
        Assert.True(sale.Success, sale.ErrorReason);

        var (list, installment) = await app.InScopeAsync(async sp =>
        {
            var orders = sp.GetRequiredService<ICustomerOrderService>();
            // Lists the store's orders and posts a 50 instalment on the new order.
            return (await orders.GetCustomerOrdersAsync(Store, 0, ""), await orders.PostInstallmentAsync(sale.TransactionNo!, 50m));
        });

        using var doc = System.Text.Json.JsonDocument.Parse(list);
        var order = Assert.Single(doc.RootElement.EnumerateArray());
        Assert.Equal(sale.TransactionNo, order.GetProperty("salesOrderNo").GetString());
        Assert.Equal(300m, order.GetProperty("balance").GetDecimal());
        // The instalment is refused, and the message names the order, because the order has not
        // reached the ERP yet.
        Assert.Contains(string.Format(CustomerOrderReasons.NotYetInBusinessCentral, sale.TransactionNo), installment);
    }

    /// <summary>
    /// Pairs each token with the reason the cashier should see. Null leaves no config row at all,
    /// and both named kids come with an unsigned signature.
    /// </summary>
    public static TheoryData<string?, string> RefusedTokens => new()
    {
        { null, LicenceMessages.NotReceived },
        { "not-a-token", LicenceMessages.Invalid },
        { Token("another-vendor-1"), LicenceMessages.NotTrusted },
        { Token("braratia-dev-1"), LicenceMessages.NotTrusted },
    };

    /// <summary>A well-formed token naming <paramref name="kid"/>, whose signature no listed key made.</summary>
    private static string Token(string kid)
    {
        // Encodes as base64url: padding is trimmed, and '+' and '/' are swapped for '-' and '_'.
        static string Part(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        var header = Part(Encoding.UTF8.GetBytes($$"""{"alg":"RS256","kid":"{{kid}}"}"""));
        var claims = Part(Encoding.UTF8.GetBytes("""{"tid":"t","sid":"00000000-0000-0000-0000-000000000001","exp":4102444800}"""));
        // 256 random bytes stand in the signature's place, so no listed key can verify the token.
        return $"{header}.{claims}.{Part(RandomNumberGenerator.GetBytes(256))}";
    }

    [Theory]
    [MemberData(nameof(RefusedTokens))]
    public async Task Licence_RefusesWhatItCannotVerify_WithTheCashiersText(string? token, string reason)
    {
        await using var app = await TestApp.StartAsync();
        var status = await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // Clears every config row so that only the token added below, if there is one, is
            // evaluated.
            db.ReconciliationConfigs.RemoveRange(db.ReconciliationConfigs);
            if (token is not null)
                db.ReconciliationConfigs.Add(new ReconciliationConfig { LicenceToken = token, SubscriptionValid = true });
            await db.SaveChangesAsync();
            return await sp.GetRequiredService<ILicenceService>().EvaluateAsync();
        });

        Assert.False(status.Valid);
        Assert.Equal(reason, status.Reason);
    }

    [Fact]
    public async Task StockCheck_ReportsAShortageWithItsText_AndPassesUnknownStock()
    {
        await using var app = await TestApp.StartAsync();
        var (shortage, unknown) = await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            // 5 available minus 3 reserved leaves 2, so a request for 3 is short by 1.
            db.ItemStocks.Add(new ItemStock { LocationCode = Store, ItemNo = "ITM-0001", Available = 5m, SnapshotUtc = DateTime.UtcNow });
            db.ItemStockReservations.Add(new ItemStockReservation { LocationCode = Store, DocumentNo = "SO1", ItemNo = "ITM-0001", Quantity = 3m });
            await db.SaveChangesAsync();
            var stock = sp.GetRequiredService<IStockAvailabilityService>();
            // The shortage reports the line id L1 back. SNK-001 has no stock row, so even 999
            // units pass.
            return (await stock.CheckAsync(Store, [new StockRequestLine("ITM-0001", "", "PCS", 3m, LineId: "L1")]),
                await stock.CheckAsync(Store, [new StockRequestLine("SNK-001", "", "PCS", 999m)]));
        });

        var s = Assert.Single(shortage.Shortages);
        Assert.Equal((2m, 3m, "L1"), (s.Available, s.Requested, Assert.Single(s.LineIds)));
        // The message is formatted from the item, an empty variant, the store, "2" available and
        // "3" requested.
        Assert.StartsWith(string.Format(StockAvailabilityReasons.Insufficient, "ITM-0001", "", Store, "2", "3"), shortage.Message);
        Assert.True(unknown.Ok);
    }
}
