/*
 * Gives the till's sales screen a set of async methods that each return a JSON string: item
 * lookup, pricing, discounts, stock prechecks, tender discount and surcharge, closing a shift,
 * completing sales and returns, and recording voided transactions. Almost every method opens its
 * own dependency-injection scope, resolves a service or the `BraratiaDbContext`, makes one call
 * and serializes the result with the shared `JsonOptions`. Many methods turn exceptions into a
 * JSON object with `success` false and the exception message. The two stock prechecks instead
 * report `ok` true on error. A completed sale goes on to start a detached sync run and print a
 * receipt.
 */
using System.Diagnostics;
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public partial class BraratiaBridge
{
    /// <summary>
    /// When no item matches, this returns the literal text "null" rather than an empty string, so
    /// the caller can always parse the result as JSON; `customerNo` and `storeId` pass through
    /// unchanged, nulls included.
    /// </summary>
    public async Task<string> GetItemByBarcodeAsync(string barcode, string? customerNo = null, string? storeId = null)
    {
        // The scope is disposed when the method returns, which also disposes any scoped services
        // resolved from it, such as a database context.
        using var scope = _scopeFactory.CreateScope();
        var itemSearchService = scope.ServiceProvider.GetRequiredService<IItemSearchService>();
        var result = await itemSearchService.GetByBarcodeAsync(barcode, customerNo, storeId);
        return result == null ? "null" : JsonSerializer.Serialize(result, JsonOptions);
    }

    public async Task<string> GetItemVariantsAsync(string itemNo)
    {
        using var scope = _scopeFactory.CreateScope();
        var cartLineService = scope.ServiceProvider.GetRequiredService<ICartLineService>();
        var variants = await cartLineService.GetVariantsAsync(itemNo);
        return JsonSerializer.Serialize(variants, JsonOptions);
    }

    public async Task<string> GetItemUnitsOfMeasureAsync(string itemNo)
    {
        using var scope = _scopeFactory.CreateScope();
        var cartLineService = scope.ServiceProvider.GetRequiredService<ICartLineService>();
        var units = await cartLineService.GetUnitsOfMeasureAsync(itemNo);
        return JsonSerializer.Serialize(units, JsonOptions);
    }

    public async Task<string> GetUomEnabledAsync()
    {
        using var scope = _scopeFactory.CreateScope();
        var cartLineService = scope.ServiceProvider.GetRequiredService<ICartLineService>();
        var enabled = await cartLineService.GetUomEnabledAsync();
        // The flag is wrapped in an object with a single `enabled` property, not sent as a bare
        // boolean.
        return JsonSerializer.Serialize(new { enabled }, JsonOptions);
    }

    /// <summary>
    /// Stock precheck for a store. An empty or shortage-free check and any failure both come back
    /// with `ok` true; only a failure adds an `error` property.
    /// </summary>
    public async Task<string> CheckStockAsync(string storeId, string linesJson)
    {
        try
        {
            // A body of JSON `null` becomes an empty list. Malformed JSON throws and is caught
            // below.
            var lines = JsonSerializer.Deserialize<List<StockRequestLine>>(linesJson, JsonOptions)
                        ?? new List<StockRequestLine>();
            using var scope = _scopeFactory.CreateScope();
            var stock = scope.ServiceProvider.GetRequiredService<IStockAvailabilityService>();
            var result = await stock.CheckAsync(storeId, lines);
            return JsonSerializer.Serialize(new
            {
                ok = result.Ok,
                message = result.Message,
                shortages = result.Shortages
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            // Fail open so a transient stock-read error never blocks a sale.
            return JsonSerializer.Serialize(new
            {
                ok = true,
                message = (string?)null,
                shortages = Array.Empty<StockShortage>(),
                error = ex.Message
            }, JsonOptions);
        }
    }

    /// <summary>Transfer-specific stock precheck — like <see cref="CheckStockAsync"/> but
    /// checks the lines against <paramref name="fromLocation"/> via
    /// <see cref="TransferStockCheck"/>.</summary>
    public async Task<string> CheckTransferStockAsync(string fromLocation, string linesJson)
    {
        // Follows the same fail-open pattern as `CheckStockAsync`, but the database context is
        // passed as well.
        try
        {
            var lines = JsonSerializer.Deserialize<List<TransferStockLine>>(linesJson, JsonOptions)
                        ?? new List<TransferStockLine>();
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            // `GetService` is used rather than `GetRequiredService`, so when no stock service is
            // registered `TransferStockCheck` receives null instead of this call throwing.
            var stock = scope.ServiceProvider.GetService<IStockAvailabilityService>();
            var stockCheck = await TransferStockCheck.CheckAsync(db, stock, fromLocation, lines);
            return JsonSerializer.Serialize(new
            {
                ok = stockCheck.Ok,
                message = stockCheck.Message,
                shortages = stockCheck.Shortages
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            // This is the same fail-open payload as `CheckStockAsync`, so a caller cannot tell the
            // two error paths apart by shape.
            return JsonSerializer.Serialize(new
            {
                ok = true,
                message = (string?)null,
                shortages = Array.Empty<StockShortage>(),
                error = ex.Message
            }, JsonOptions);
        }
    }

    /// <summary>
    /// Resolves how an item entry is added to the cart.
    ///
    /// Returns JSON-serialized <see cref="AddLineResolution"/>.
    /// </summary>
    public async Task<string> ResolveAddLineAsync(
        string itemNo,
        string? variantCode,
        decimal quantity,
        string? customerNo)
    {
        using var scope = _scopeFactory.CreateScope();
        var cartLineService = scope.ServiceProvider.GetRequiredService<ICartLineService>();
        // Only an empty `variantCode` becomes null, so a whitespace-only variant such as " " is
        // passed on as is. A whitespace-only `customerNo`, by contrast, becomes null.
        var resolution = await cartLineService.ResolveAddLineAsync(
            itemNo,
            string.IsNullOrEmpty(variantCode) ? null : variantCode,
            quantity,
            string.IsNullOrWhiteSpace(customerNo) ? null : customerNo);
        return JsonSerializer.Serialize(resolution, JsonOptions);
    }

    /// <summary>
    /// Resolves the unit price for an item (or its variant) for the given customer.
    ///
    /// Returns JSON-serialized <see cref="ResolvedLine"/>.
    /// </summary>
    public async Task<string> ResolvePriceAsync(string itemNo, string? variantCode, decimal quantity, string? customerNo)
    {
        using var scope = _scopeFactory.CreateScope();
        var cartLineService = scope.ServiceProvider.GetRequiredService<ICartLineService>();
        // The arguments are normalised the same way as in `ResolveAddLineAsync`, so both calls see
        // identical variant and customer values for identical input.
        var resolved = await cartLineService.ResolvePriceAsync(
            itemNo,
            string.IsNullOrEmpty(variantCode) ? null : variantCode,
            quantity,
            string.IsNullOrWhiteSpace(customerNo) ? null : customerNo);
        return JsonSerializer.Serialize(resolved, JsonOptions);
    }

    public async Task<string> GetStoreSettingsAsync(string storeId)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        // An unknown store gives `countAtCloseOut` false rather than an error.
        var store = await db.Stores.FirstOrDefaultAsync(s => s.Id == storeId);
        return JsonSerializer.Serialize(new { countAtCloseOut = store?.CountAtCloseOut ?? false }, JsonOptions);
    }

    public async Task<string> GetStoreLocationCodeAsync(string storeId)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        var store = await db.Stores.FirstOrDefaultAsync(s => s.Id == storeId);
        // An unknown store or a null code both yield an empty string here, whereas
        // `ResolveOwnLocationCodeAsync` throws in the same cases.
        return JsonSerializer.Serialize(new { locationCode = store?.LocationCode ?? string.Empty }, JsonOptions);
    }

    internal static async Task<string> ResolveOwnLocationCodeAsync(BraratiaDbContext db, string storeId)
    {
        // Only the code column is selected, so a missing store row and a stored null both arrive
        // here as null.
        var locationCode = await db.Stores
            .Where(s => s.Id == storeId)
            .Select(s => s.LocationCode)
            .FirstOrDefaultAsync();
        // Null, empty and whitespace-only codes all throw `InvalidOperationException` with the
        // shared message; otherwise the code is returned untrimmed.
        return string.IsNullOrWhiteSpace(locationCode)
            ? throw new InvalidOperationException(MissingStoreLocationMessage(storeId))
            : locationCode;
    }

    internal static string MissingStoreLocationMessage(string storeId)
        => $"Store {storeId} has no Location Code. Enter it on the Store card in Business Central and sync the till.";

    /// <summary>
    /// Resolves the line discount for an item at the given quantity and unit price.
    /// </summary>
    public async Task<string> ResolveLineDiscountAsync(string itemNo, string? variantCode, double quantity, double unitPrice)
    {
        using var scope = _scopeFactory.CreateScope();
        var svc = scope.ServiceProvider.GetRequiredService<ICartLineService>();
        // The explicit double-to-decimal casts throw `OverflowException` for NaN, infinity or
        // values beyond decimal range. Nothing in this method catches that, so the exception
        // reaches the caller.
        var result = await svc.ResolveLineDiscountAsync(
            itemNo,
            string.IsNullOrEmpty(variantCode) ? null : variantCode,
            (decimal)quantity,
            (decimal)unitPrice);
        // Only the percentage and amount from the service result are sent back.
        return JsonSerializer.Serialize(new { pct = result.Pct, amount = result.Amount }, JsonOptions);
    }

    /// <summary>
    /// Resolves the unit price when the cashier switches an item to another unit of measure.
    ///
    /// Returns JSON-serialized <see cref="UomSwitchResolution"/>.
    /// </summary>
    public async Task<string> ResolveUomSwitchAsync(
        string itemNo, string? variantCode, string uomCode, double currentUnitPrice)
    {
        using var scope = _scopeFactory.CreateScope();
        var svc = scope.ServiceProvider.GetRequiredService<ICartLineService>();
        // `currentUnitPrice` goes through the same double-to-decimal cast, and `variantCode`
        // through the same empty-to-null rule, as `ResolveLineDiscountAsync`.
        var resolution = await svc.ResolveUomSwitchAsync(
            itemNo,
            string.IsNullOrEmpty(variantCode) ? null : variantCode,
            uomCode,
            (decimal)currentUnitPrice);
        return JsonSerializer.Serialize(resolution, JsonOptions);
    }

    public async Task<string> GetReasonsAsync(string purpose, string? storeId = null)
    {
        // `Enum.TryParse` without the ignore-case flag is case-sensitive and also accepts numeric
        // strings. An unrecognised purpose returns an empty JSON array before any scope is
        // created.
        if (!Enum.TryParse<ReasonPurpose>(purpose, out var requested))
            return "[]";

        using var scope = _scopeFactory.CreateScope();
        var reasonService = scope.ServiceProvider.GetRequiredService<IReasonService>();
        var localSettings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        // The store is chosen in this order: an explicit `storeId` (normalised), then the current
        // store from local settings, then the store of the latest open shift below.
        var targetStoreId = !string.IsNullOrWhiteSpace(storeId)
            ? NormalizeCode(storeId)
            : await ResolveCurrentStoreIdAsync(db, localSettings);
        if (string.IsNullOrWhiteSpace(targetStoreId))
        {
            // Among open shifts, the one with the latest start time decides the store. With no
            // open shift the result is null and `targetStoreId` stays blank.
            var latestStoreId = await db.Shifts
                .AsNoTracking()
                .Where(s => s.Status == ShiftStatus.Open)
                .OrderByDescending(s => s.StartDateTime)
                .Select(s => s.StoreId)
                .FirstOrDefaultAsync();
            if (!string.IsNullOrWhiteSpace(latestStoreId))
                targetStoreId = NormalizeCode(latestStoreId);
        }
        // `targetStoreId` can still be null or blank here, and it is passed to the reason service
        // in that state.
        var reasons = await reasonService.GetByPurposeAsync(requested, targetStoreId);
        return JsonSerializer.Serialize(reasons.Select(r => new { code = r.Code, description = r.Description }), JsonOptions);
    }

    public async Task<string> GetRequireVoidReasonAsync()
    {
        using var scope = _scopeFactory.CreateScope();
        var svc = scope.ServiceProvider.GetRequiredService<IPosSettingsService>();
        var required = await svc.GetRequireVoidReasonAsync();
        return JsonSerializer.Serialize(new { required }, JsonOptions);
    }

    public async Task<string> GetCloseShiftReconciliationSettingsAsync(string storeId)
    {
        // The refresher is optional; when it is not registered the refresh is skipped. Its scope
        // is closed before the settings are read, so the read does not share that scope.
        using (var scope = _scopeFactory.CreateScope())
        {
            var refresher = scope.ServiceProvider.GetService<IReconciliationSettingsRefresher>();
            if (refresher != null)
                await refresher.RefreshAsync();
        }

        return await GetReconciliationSettingsAsync(storeId);
    }

    public async Task<string> CloseShiftAsync(string requestJson)
    {
        try
        {
            // A JSON `null` body gives a null request, which is answered as "Invalid request"
            // without calling the close-shift service.
            var req = JsonSerializer.Deserialize<CloseShiftRequest>(requestJson, JsonOptions);
            if (req == null) return JsonSerializer.Serialize(new { success = false, error = "Invalid request" }, JsonOptions);
            using var scope = _scopeFactory.CreateScope();
            var svc = scope.ServiceProvider.GetRequiredService<ICloseShiftService>();
            var result = await svc.CloseShiftAsync(req);
            return JsonSerializer.Serialize(result, JsonOptions);
        }
        catch (Exception ex)
        {
            return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions);
        }
    }

    public async Task<string> GetQuickCashAsync(string paymentMethodCode)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        var localSettings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
        // With no current store, an empty string is passed to the denomination lookup instead of
        // null.
        var storeId = await ResolveCurrentStoreIdAsync(db, localSettings) ?? "";
        var denominations = await StoreDenominations.ForTenderAsync(db, storeId, paymentMethodCode);
        // Each denomination is sent as its description and pay value only, unlike
        // `GetDenominationsAsync`, which serializes the whole objects.
        return JsonSerializer.Serialize(
            denominations.Select(d => new { denomination = d.Description, value = d.PayValue }), JsonOptions);
    }

    public async Task<string> GetTenderDiscountAsync(
        string paymentMethodCode,
        double payableAmountDbl,
        string storeId)
    {
        var normalizedStoreId = NormalizeCode(storeId);
        // The sign of the amount marks a refund, and the rest of the calculation works on its
        // magnitude. For example, -50 becomes a refund of 50.
        var isRefund = payableAmountDbl < 0d;
        var payableAmount = Math.Abs((decimal)payableAmountDbl);
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        // The tender code is mapped for the store first, and both the configuration lookup and the
        // resolver use that mapped code.
        var normalizedPaymentMethodCode = await StoreDenominations.TenderCodeAsync(db, normalizedStoreId, paymentMethodCode);
        var storePaymentMethod = await db.StorePaymentMethods
            .AsNoTracking()
            .FirstOrDefaultAsync(pm => pm.StoreId == normalizedStoreId && pm.PaymentMethodCode == normalizedPaymentMethodCode);
        if (storePaymentMethod == null)
        {
            // This error payload has no `surchargeAmount` property, and it reports the full
            // payable magnitude as the amount due.
            return JsonSerializer.Serialize(new
            {
                ok = false,
                error = $"Payment method {normalizedPaymentMethodCode} is not configured for store {normalizedStoreId}.",
                discount = 0m,
                discountStore = 0m,
                amountDue = payableAmount,
                pct = 0m
            }, JsonOptions);
        }

        var resolver = scope.ServiceProvider.GetRequiredService<ITenderDiscountResolver>();
        // The resolver is called even for refunds, but on that path its amount, store-funded
        // amount and percentage are replaced by zero.
        var resolved = await resolver.ResolveAsync(normalizedStoreId, normalizedPaymentMethodCode, payableAmount);
        var discount = isRefund ? 0m : resolved.Amount;
        var discountStore = isRefund ? 0m : resolved.StoreFundedAmount;
        var pct = isRefund ? 0m : resolved.Percentage;
        var surchargePct = isRefund ? 0m : storePaymentMethod.SurchargePct;
        // The surcharge applies to the amount after discount, and `Math.Round` with two places
        // uses banker's rounding. For example, payable 100, discount 10 and 2% give round(90 ×
        // 0.02) = 1.80, so the amount due is 91.80.
        var surcharge = Math.Round((payableAmount - discount) * (surchargePct / 100m), 2);
        // For a refund both the discount and surcharge are zero, so -50 gives an amount due of 50.
        // The amount stays positive and the caller carries the refund sign.
        var amountDue = payableAmount - discount + surcharge;
        return JsonSerializer.Serialize(new
        {
            ok = true,
            discount,
            discountStore,
            surchargeAmount = surcharge,
            amountDue,
            pct
        }, JsonOptions);
    }

    public async Task<string> GetDenominationsAsync(string storeId, string paymentMethodCode)
    {
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        // Unlike `GetTenderDiscountAsync`, the store ID is passed here without `NormalizeCode`.
        var denominations = await StoreDenominations.ForTenderAsync(db, storeId, paymentMethodCode);
        return JsonSerializer.Serialize(denominations, JsonOptions);
    }

    public async Task<string> CompleteSaleAsync(string requestJson)
    {
        try
        {
            var request = JsonSerializer.Deserialize<CompleteSaleRequest>(requestJson, JsonOptions);
            if (request == null) return JsonSerializer.Serialize(new { success = false, error = "Invalid request" }, JsonOptions);
            using var scope = _scopeFactory.CreateScope();
            var logger = scope.ServiceProvider.GetRequiredService<ILoggerFactory>().CreateLogger<BraratiaBridge>();
            var sw = Stopwatch.StartNew();
            // The startup gate is checked before the sale is saved. When it is not ready, the
            // response carries `notCompleted` true with the gate's reason and nothing is saved.
            var gate = await scope.ServiceProvider.GetRequiredService<IStartupGateService>().EvaluateAsync();
            var gateMs = sw.ElapsedMilliseconds;
            if (!gate.Ready)
                return JsonSerializer.Serialize(new { success = false, error = gate.Reason, notCompleted = true }, JsonOptions);
            var svc = scope.ServiceProvider.GetRequiredService<ISaleCompletionService>();
            var result = await svc.CompleteSaleAsync(request);
            // The gate time is subtracted from the elapsed time to get the commit time. For
            // example, if the gate finishes at 40 ms and the sale at 250 ms, the commit took 210
            // ms. The total is read later, at logging.
            var localCommitMs = sw.ElapsedMilliseconds - gateMs;
            if (result.Success)
            {
                // The sync is started without awaiting, so it runs alongside the logging and
                // receipt printing below.
                StartBackgroundSync();
                logger.LogInformation(
                    "CompleteSale {TransactionNo} timing: gate={GateMs}ms localCommit={LocalCommitMs}ms total={TotalMs}ms",
                    result.TransactionNo,
                    gateMs,
                    localCommitMs,
                    sw.ElapsedMilliseconds);
                // The receipt prints once the sale is saved; its message (null when it went out)
                // comes back beside the completed sale, which a print failure never undoes.
                var warning = await scope.ServiceProvider.GetRequiredService<IReceiptPrinter>().PrintAsync(result.TransactionNo!);
                return JsonSerializer.Serialize(new
                {
                    success = true,
                    transactionNo = result.TransactionNo,
                    idempotencyKey = result.IdempotencyKey,
                    warning
                }, JsonOptions);
            }
            // A failed completion returns the service's reason with no sync run and no receipt
            // print.
            return JsonSerializer.Serialize(new { success = false, error = result.ErrorReason }, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
    }

    /// <summary>
    /// Fire-and-forget sync run after a successful sale; errors are ignored.
    /// </summary>
    private void StartBackgroundSync()
    {
        // The task is discarded and every exception inside it is swallowed. It opens its own scope
        // because the calling method's scope is disposed as soon as that method returns.
        _ = Task.Run(async () =>
        {
            try
            {
                using var scope = _scopeFactory.CreateScope();
                await scope.ServiceProvider.GetRequiredService<IControlPlaneSyncService>()
                    .RunAsync(SyncRunTrigger.Reconnect);
            }
            catch { }
        });
    }

    /// <summary>Find the original sale of a return by its receipt number.</summary>
    public async Task<string> LookupOriginalSaleAsync(string receiptNo, string storeId)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            // On error this returns a `success`/`error` object, whose shape can differ from the
            // service's normal result.
            var result = await scope.ServiceProvider.GetRequiredService<IReturnsService>().LookupOriginalSaleAsync(receiptNo, storeId);
            return JsonSerializer.Serialize(result, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
    }

    /// <summary>The original sale's lines with the quantity still returnable.</summary>
    public async Task<string> GetReturnableLinesAsync(string originalReceiptNo)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            // On success this is the serialized lines object, and on failure a `success`/`error`
            // object, so callers must handle both shapes.
            var lines = await scope.ServiceProvider.GetRequiredService<IReturnsService>().GetReturnableLinesAsync(originalReceiptNo);
            return JsonSerializer.Serialize(lines, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
    }

    public async Task<string> CompleteReturnAsync(string requestJson)
    {
        try
        {
            var request = JsonSerializer.Deserialize<CompleteReturnRequest>(requestJson, JsonOptions);
            if (request == null) return JsonSerializer.Serialize(new { success = false, error = "Invalid request" }, JsonOptions);
            using var scope = _scopeFactory.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IReturnsService>().CompleteReturnAsync(request);
            // A failed return is serialized whole and nothing is printed.
            if (!result.Success) return JsonSerializer.Serialize(result, JsonOptions);
            // The return receipt prints once the return is saved; its message (null when it went
            // out) comes back beside the result, which a print failure never undoes.
            var warning = await scope.ServiceProvider.GetRequiredService<IReceiptPrinter>().PrintAsync(result.ReturnTransactionNo!);
            // The success response lists selected result fields plus the print warning. Their
            // property names come from the result members, as shaped by `JsonOptions`.
            return JsonSerializer.Serialize(new { result.Success, result.ReturnTransactionNo, result.ReceiptNo, result.IdempotencyKey, result.ErrorReason, warning }, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
    }

    /// <summary>The store's return period and maximum, and what was already returned of the original sale.</summary>
    public async Task<string> GetReturnParametersAsync(string storeId, string? originalReceiptNo = null)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            // `originalReceiptNo` may be null, and it is forwarded to the returns service as is.
            var parameters = await scope.ServiceProvider.GetRequiredService<IReturnsService>().GetReturnParametersAsync(storeId, originalReceiptNo);
            return JsonSerializer.Serialize(parameters, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
    }

    public async Task<string> RecordVoidedTransactionAsync(string requestJson)
    {
        try
        {
            var req = JsonSerializer.Deserialize<RecordVoidedTransactionRequest>(requestJson, JsonOptions);
            // A null request gives `success` false with no `error` property and writes nothing.
            if (req == null) return JsonSerializer.Serialize(new { success = false }, JsonOptions);
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            // The request's `LineCount` is stored as `ItemCount`, and `VoidedAt` is stamped in UTC
            // at the time of recording rather than taken from the request.
            var entity = new BRARATIA.App.Data.Entities.VoidedTransaction
            {
                ShiftId = req.ShiftId,
                StoreId = req.StoreId,
                StaffId = req.StaffId,
                ReasonCode = req.ReasonCode,
                ItemCount = req.LineCount,
                AmountInclTax = req.AmountInclTax,
                VoidedAt = DateTime.UtcNow
            };
            db.VoidedTransactions.Add(entity);
            // One save per call writes the single new row; if the save throws, the catch reports
            // `success` false with the message.
            await db.SaveChangesAsync();
            return JsonSerializer.Serialize(new { success = true }, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
    }
}
