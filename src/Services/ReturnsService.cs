/*
 * Records customer returns against earlier sales on the till. It finds the original sale in the
 * local database and, when the sale is missing there, fetches it from Business Central and stores
 * it. It then works out how much of each sale line is still returnable. The last step checks store
 * limits and refund tenders and saves the return with its lines, refund payments, tender discount
 * shares and cash drawer rows in a single save. Every method shares one BraratiaDbContext, and
 * CompleteReturnAsync reads only local data, so the sale must be found or back-filled through
 * LookupOriginalSaleAsync before a return on it can be completed.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class ReturnsService : IReturnsService
{
    private readonly BraratiaDbContext _db;
    private readonly ILogger<ReturnsService> _logger;
    private readonly ILocalSettingsService _settings;
    private readonly INumberSeriesService _numbers;
    /// <summary>
    /// Optional: when either this or _connectivity is null, the Business Central lookup is skipped
    /// and a sale missing locally is reported as not found.
    /// </summary>
    private readonly IBcApiClient? _api;
    private readonly IConnectivityService? _connectivity;

    /// <summary>
    /// The API client and connectivity service default to null, so the service also works with the
    /// local database alone.
    /// </summary>
    public ReturnsService(
        BraratiaDbContext db,
        ILogger<ReturnsService> logger,
        ILocalSettingsService settings,
        INumberSeriesService numbers,
        IBcApiClient? api = null,
        IConnectivityService? connectivity = null)
    {
        _db = db;
        _logger = logger;
        _settings = settings;
        _numbers = numbers;
        _api = api;
        _connectivity = connectivity;
    }

    /// <summary>
    /// Tries to find a posted Sale in Business Central by its receipt number and
    /// back-fill it into the local DB. Second element: <c>true</c> when Business Central
    /// was offline, no BC company is selected, or it could not be contacted;
    /// <c>false</c> when the API client is unavailable or the receipt is not a sale in BC.
    /// </summary>
    private async Task<(RetailTransaction? txn, bool offlineOrError)> FetchFromBusinessCentralAsync(string receiptNo)
    {
        // A false second element makes the caller report "NotFound" rather than "NotInBC", because
        // nothing could be asked.
        if (_api == null || _connectivity == null) return (null, false);
        if (!_connectivity.IsOnline) return (null, true);

        // With no company chosen, no request can be sent, so this counts as unavailable, the same
        // as being offline.
        var companyId = await _settings.GetAsync("bc.selectedCompanyId");
        if (string.IsNullOrEmpty(companyId)) return (null, true);

        var sales = await _api.LookupReceiptAsync(companyId, receiptNo);
        if (!sales.Success || sales.Data == null)
        {
            _logger.LogWarning("Receipt {ReceiptNo} lookup in Business Central failed: {Error}",
                receiptNo, sales.ErrorMessage);
            // A null or zero status means no HTTP response came back and counts as unreachable;
            // any real status, such as 404 or 500, counts as an answer with no sale.
            return (null, sales.StatusCode is null or 0); // status 0 = could not contact BC (offline/network)
        }

        // The lookup may return several documents for the number; only the first one that maps to
        // a sale is used, so returns with the same receipt number are ignored.
        var first = sales.Data.FirstOrDefault(d =>
            ReturnWindowBackfillSyncer.MapDocumentType(d.DocumentType) == DocumentType.Sale);
        if (first == null) return (null, false);

        // Upsert by No (BC posted nos are unique across the company). If we have
        // already received this txn through the upload pull, just return it.
        var existing = await _db.RetailTransactions
            .Include(t => t.Payments)
            .Include(t => t.Lines)
            .FirstOrDefaultAsync(t => t.SystemId == first.SystemId || t.No == first.No);

        // A match on either SystemId or No counts as the same transaction, so a sale that arrived
        // earlier by another sync is updated instead of inserted twice.
        if (existing != null)
        {
            // Refresh posted receipt number each time we touch it, then recompute
            // returned quantities so the POS sees consumption from later down-sync returns.
            if (!string.IsNullOrEmpty(first.ReceiptNo))
                existing.ReceiptNo = first.ReceiptNo;
            // The receipt number is overwritten only when BC sends a non-empty one, but the BC
            // number and the returned quantities are refreshed on every fetch.
            existing.BcReceiptNo = ReturnWindowBackfillSyncer.BcNumberOf(first);
            ReturnWindowBackfillSyncer.RefreshReturnedQuantities(existing, first);
            await _db.SaveChangesAsync();
            return (existing, false);
        }

        // A sale seen for the first time is built from the BC document and saved at once, so later
        // local lookups and GetReturnableLinesAsync can find it.
        var txn = ReturnWindowBackfillSyncer.MapHeader(first);
        _db.RetailTransactions.Add(txn);
        await _db.SaveChangesAsync();

        _logger.LogInformation(
            "Receipt {ReceiptNo} from store {StoreId} fetched from Business Central for a return.",
            receiptNo, txn.StoreId);
        return (txn, false);
    }

    /// <summary>
    /// The sale is matched on No, ReceiptNo or BcReceiptNo, and return documents are excluded, so a
    /// return's own number never resolves to a sale.
    /// </summary>
    public async Task<OriginalSaleLookupResult> LookupOriginalSaleAsync(string receiptNo, string storeId)
    {
        // A null receipt number is treated as empty, and surrounding spaces are removed before any
        // lookup.
        var trimmed = (receiptNo ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(trimmed))
            return new() { Reason = "Empty", Message = "Enter the receipt number of the sale." };

        // Try to find the sale locally first. We search the *universal* number
        // space (No / ReceiptNo / BcReceiptNo) — receipt numbers are globally
        // unique, so a sale posted at any store stands on its own.
        var txn = await _db.RetailTransactions
            .Include(t => t.Payments)
            .FirstOrDefaultAsync(t => t.DocumentType != DocumentType.Return &&
                (t.No == trimmed || t.ReceiptNo == trimmed || t.BcReceiptNo == trimmed));

        // If not found locally, ask Business Central. The receipt may have been
        // posted at a different store than this one.
        if (txn == null)
        {
            // Business Central is asked only when no local sale matched.
            var (bcTxn, bcUnavailable) = await FetchFromBusinessCentralAsync(trimmed);
            txn = bcTxn;
            if (txn == null)
                return bcUnavailable
                    ? new() { Reason = "NotInBC", Message = $"Receipt {trimmed} is not on this till and Business Central could not be reached to look it up." }
                    : new() { Reason = "NotFound", Message = $"No sale with receipt {trimmed} was found." };
        }

        // If no staff record matches the sale's StaffId, the summary carries an empty name instead
        // of null.
        var staffName = await _db.Staff.Where(s => s.Id == txn.StaffId).Select(s => s.Name).FirstOrDefaultAsync();

        // For a sale just fetched from BC, these are whatever payments MapHeader put on the new
        // transaction.
        var payments = txn.Payments
            .Select(p => new OriginalSalePaymentDto(p.PaymentMethodCode, p.AmountApplied))
            .ToList();

        return new OriginalSaleLookupResult
        {
            Found = true,
            Sale = new OriginalSaleSummary(txn.No, txn.PostingDateTime, txn.StaffId,
                staffName ?? string.Empty, txn.AmountInclTax, payments),
        };
    }

    /// <summary>
    /// Returns the list of lines on a given sale that can still be returned —
    /// i.e. original quantity minus what has already been returned against this
    /// sale. Used by the POS to filter the lookup result and present a
    /// per-line "remaining" view to the cashier.
    /// </summary>
    /// <remarks>
    /// We deliberately accept either the user-facing receipt number or the
    /// internal BC document number here, so callers can pass whichever one
    /// they happen to have without leaking the "only receipt number is allowed"
    /// rule into the POS layer.
    /// </remarks>
    public async Task<IReadOnlyList<ReturnableLineDto>> GetReturnableLinesAsync(string originalReceiptNo)
        => await GetReturnableLinesInternalAsync(originalReceiptNo);

    /// <summary>
    /// Takes a receipt number, ReceiptNo or BC number and returns each non-voided line that still
    /// has quantity left to return, with its amounts from the original sale. A blank key, or a key
    /// that matches no local sale, gives an empty list.
    /// </summary>
    private async Task<IReadOnlyList<ReturnableLineDto>> GetReturnableLinesInternalAsync(string originalReceiptNo)
    {
        var key = originalReceiptNo?.Trim();
        if (string.IsNullOrEmpty(key)) return Array.Empty<ReturnableLineDto>();

        var originalTxn = await _db.RetailTransactions.AsNoTracking()
            .Include(t => t.Lines)
            .Include(t => t.Payments)
            .FirstOrDefaultAsync(t => t.DocumentType != DocumentType.Return && (t.No == key || t.ReceiptNo == key || t.BcReceiptNo == key));
        if (originalTxn == null) return Array.Empty<ReturnableLineDto>();

        // Aggregate over every key the sale is known by (No, ReceiptNo,
        // BcReceiptNo): a return may reference the sale by any of them.
        var origNo = originalTxn.No;
        var origReceipt = originalTxn.ReceiptNo;
        var origBcReceipt = originalTxn.BcReceiptNo;

        // Finds return lines whose header points at any of the sale's three numbers. The null
        // checks stop a sale with no ReceiptNo or BcReceiptNo from matching returns whose
        // OriginalReceiptNo is empty.
        var returnLines = await _db.RetailTransactionLines.AsNoTracking()
            .Where(l => l.TransactionNavigation.DocumentType == DocumentType.Return
                && (l.TransactionNavigation.OriginalReceiptNo == origNo
                    || (origReceipt != null && l.TransactionNavigation.OriginalReceiptNo == origReceipt)
                    || (origBcReceipt != null && l.TransactionNavigation.OriginalReceiptNo == origBcReceipt)))
            .Select(l => new { l.OriginalLineNo, l.Quantity, Synced = l.TransactionNavigation.BcSyncedAt != null })
            .ToListAsync();

        // All local returns, and separately the ones Business Central does not know yet:
        // those come on top of the quantity BC already reports as returned.
        var returnedMap = returnLines
            .GroupBy(l => l.OriginalLineNo ?? 0)
            .ToDictionary(g => g.Key, g => g.Sum(l => -l.Quantity));

        // Returns that have not reached Business Central yet have a null BcSyncedAt.
        var unsyncedMap = returnLines
            .Where(l => !l.Synced)
            .GroupBy(l => l.OriginalLineNo ?? 0)
            .ToDictionary(g => g.Key, g => g.Sum(l => -l.Quantity));

        var originalCardTypeCode = await OriginalCardTypeCodeAsync(originalTxn);

        return originalTxn.Lines
            .Where(l => !l.Voided)
            .Select(l =>
            {
                // The larger of two counts is used so that synced local returns, which BC already
                // includes, are not counted twice. Example: quantity 5, BC reports 2 returned, and
                // there is one synced and one unsynced local return of 1 each. The local total is
                // 2 and BC plus unsynced is 3, so 3 counts as returned and 2 remain.
                var returned = Math.Max(returnedMap.GetValueOrDefault(l.LineNo), l.BcReturnedQuantity + unsyncedMap.GetValueOrDefault(l.LineNo));
                var remaining = l.Quantity - returned;
                return new ReturnableLineDto(
                    OriginalLineNo: l.LineNo,
                    ItemNo: l.ItemNo,
                    Description: l.Description,
                    UnitOfMeasure: l.UnitOfMeasure,
                    OriginalQuantity: l.Quantity,
                    AlreadyReturnedQuantity: returned,
                    ReturnableQuantity: remaining,
                    UnitPriceExclTax: l.UnitPriceExclTax,
                    LineDiscountPct: l.LineDiscountPct,
                    LineDiscountAmount: l.LineDiscountAmount,
                    TaxRate: l.TaxRate,
                    TenderDiscountAmount: originalTxn.TenderDiscountAmount,
                    OriginalGrossExclTax: l.Quantity * l.UnitPriceExclTax,
                    OriginalLineAmountExclTax: l.LineAmountExclTax,
                    OriginalLineTaxAmount: l.TaxAmount,
                    OriginalLineAmountInclTax: l.LineAmountInclTax,
                    OriginalCardTypeCode: originalCardTypeCode);
            })
            .Where(l => l.ReturnableQuantity > 0)
            .ToList();
    }

    /// <summary>
    /// Validates the requested lines against the current returnable quantities, then the store
    /// limits, then the refund tenders, before any number is reserved. A request that fails any
    /// check leaves no rows behind.
    /// </summary>
    public async Task<CompleteReturnResult> CompleteReturnAsync(CompleteReturnRequest request)
    {
        var key = request.OriginalReceiptNo?.Trim() ?? "";

        // The returnable quantities are computed again here rather than taken from the caller, so
        // a return saved since the cashier's lookup is taken into account.
        var returnableMap = (await GetReturnableLinesAsync(key))
            .ToDictionary(l => l.OriginalLineNo);

        foreach (var rLine in request.Lines)
        {
            // A line is missing from the map when it is voided, already fully returned, unknown,
            // or when the sale is not in the local database.
            if (!returnableMap.TryGetValue(rLine.OriginalLineNo, out var available))
                return new CompleteReturnResult { ErrorReason = $"Line {rLine.OriginalLineNo} is not returnable" };
            if (rLine.QuantityToReturn > available.ReturnableQuantity)
                return new CompleteReturnResult { ErrorReason = $"Line {rLine.OriginalLineNo}: quantity exceeds remaining" };
        }

        var originalTxn = await _db.RetailTransactions.AsNoTracking()
            .Include(t => t.Lines)
            .Include(t => t.Payments)
            .FirstOrDefaultAsync(t => t.DocumentType != DocumentType.Return && (t.No == key || t.ReceiptNo == key || t.BcReceiptNo == key));

        if (originalTxn == null)
            return new CompleteReturnResult { ErrorReason = "Original sale not found" };

        // Each line's incl-tax amount is scaled by quantity. Example: 2 of 3 units on a 30.00 line
        // give 20.00. The total is used only for the maximum-amount check.
        var returnAmount = request.Lines.Sum(l => l.QuantityToReturn * returnableMap[l.OriginalLineNo].OriginalLineAmountInclTax / returnableMap[l.OriginalLineNo].OriginalQuantity);
        var alreadyReturnedAmount = await GetAlreadyReturnedAmountAsync(originalTxn);

        // What earlier returns already took from each sale line, so the last units
        // returned carry exactly what is left of the line amounts.
        var returnedLines = await _db.RetailTransactionLines.AsNoTracking()
            .Where(l => l.TransactionNavigation.DocumentType == DocumentType.Return
                && (l.TransactionNavigation.OriginalReceiptNo == originalTxn.No
                    || (originalTxn.ReceiptNo != null && l.TransactionNavigation.OriginalReceiptNo == originalTxn.ReceiptNo)
                    || (originalTxn.BcReceiptNo != null && l.TransactionNavigation.OriginalReceiptNo == originalTxn.BcReceiptNo)))
            .Select(l => new { l.OriginalLineNo, l.Quantity, l.LineAmountExclTax, l.LineDiscountAmount, l.LineAmountInclTax })
            .ToListAsync();
        var returnedTotals = returnedLines
            .GroupBy(l => l.OriginalLineNo ?? 0)
            .ToDictionary(g => g.Key, g => (
                Quantity: g.Sum(l => -l.Quantity),
                AmountExclTax: g.Sum(l => -l.LineAmountExclTax),
                DiscountAmount: g.Sum(l => -l.LineDiscountAmount),
                AmountInclTax: g.Sum(l => -l.LineAmountInclTax)));

        // The store maximum applies to the running total of all returns against this sale,
        // including this one.
        var error = await ValidateReturnParametersAsync(request.StoreId, originalTxn.PostingDateTime, alreadyReturnedAmount + returnAmount);
        if (error != null)
            return new CompleteReturnResult { ErrorReason = error };

        // A tender whose method is not set up for the store throws an InvalidOperationException
        // instead of returning an error text, and nothing in this method catches it.
        var returnTenderError = await ValidateRefundTendersAsync(request.StoreId, request.RefundTenders);
        if (returnTenderError != null)
            return new CompleteReturnResult { ErrorReason = returnTenderError };

        string returnNo, receiptNo;
        try
        {
            // Numbers are reserved only after every check has passed. A failure is reported to the
            // cashier with the exception message, and nothing is saved.
            returnNo = await _numbers.ReserveNextAsync(NumberCounterType.Transaction, request.StoreId);
            receiptNo = await _numbers.ReserveNextAsync(NumberCounterType.ReturnReceipt, request.StoreId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Return refused: no number could be issued for store {StoreId}.", request.StoreId);
            return new CompleteReturnResult { ErrorReason = ex.Message };
        }
        var now = DateTime.Now;
        var precision = await PosRounding.AmountPrecisionAsync(_db);
        // A non-empty device id stored in local settings takes priority over the id the request
        // sends.
        var deviceId = await _settings.GetAsync("pos.deviceId") is { Length: > 0 } bound ? bound : request.DeviceId;

        var returnTxn = new RetailTransaction
        {
            No = returnNo,
            IdempotencyKey = Guid.NewGuid().ToString(),
            DocumentType = DocumentType.Return,
            StoreId = request.StoreId,
            ShiftId = request.ShiftId,
            DeviceId = deviceId,
            Drawer = request.DrawerId,
            StaffId = request.StaffId,
            PostingDateTime = now,
            ReceiptNo = receiptNo,
            OriginalReceiptNo = key,
            CustomerNo = originalTxn.CustomerNo,
            CustomerName = originalTxn.CustomerName,
            SalesPersonCode = originalTxn.SalesPersonCode,
            PosStatus = PosStatus.Completed,
            SystemId = Guid.NewGuid(),
            SystemModifiedAt = now,
        };

        var returnLineNo = 0;
        foreach (var rLine in request.Lines)
        {
            var avail = returnableMap[rLine.OriginalLineNo];
            var origLine = originalTxn.Lines.First(l => l.LineNo == rLine.OriginalLineNo);
            var done = returnedTotals.GetValueOrDefault(rLine.OriginalLineNo);

            var remainingQty = origLine.Quantity - done.Quantity;
            var remainingExclTax = origLine.LineAmountExclTax - done.AmountExclTax;
            var remainingDiscount = origLine.LineDiscountAmount - done.DiscountAmount;
            var remainingInclTax = origLine.LineAmountInclTax - done.AmountInclTax;

            // When this return takes all the quantity still left, it gets the exact remaining
            // amounts, so all returns together add up to the original line. Example: a line of 3
            // units at 10.00 excl. tax returned 1 then 2 gives 3.33 and then 6.67. The zero test
            // guards against dividing by zero.
            var isLast = remainingQty == 0m || rLine.QuantityToReturn >= remainingQty;
            var lineAmountExclTax = isLast ? remainingExclTax
                : PosRounding.Round(remainingExclTax * rLine.QuantityToReturn / remainingQty, precision);
            var lineDiscountAmount = isLast ? remainingDiscount
                : PosRounding.Round(remainingDiscount * rLine.QuantityToReturn / remainingQty, precision);
            var lineAmountInclTax = isLast ? remainingInclTax
                : PosRounding.Round(remainingInclTax * rLine.QuantityToReturn / remainingQty, precision);

            // Amounts are stored negative, and tax is taken as incl minus excl so that each line
            // stays consistent after rounding.
            returnTxn.Lines.Add(new RetailTransactionLine
            {
                TransactionNo = returnNo,
                LineNo = ++returnLineNo,
                ItemNo = avail.ItemNo,
                VariantCode = origLine.VariantCode,
                Description = avail.Description,
                UnitOfMeasure = avail.UnitOfMeasure,
                Quantity = -rLine.QuantityToReturn,
                UnitPriceExclTax = avail.UnitPriceExclTax,
                LineDiscountPct = avail.LineDiscountPct,
                LineDiscountAmount = -lineDiscountAmount,
                LineAmountExclTax = -lineAmountExclTax,
                TaxRate = avail.TaxRate,
                TaxAmount = -(lineAmountInclTax - lineAmountExclTax),
                LineAmountInclTax = -lineAmountInclTax,
                OriginalLineNo = rLine.OriginalLineNo,
                SystemId = Guid.NewGuid(),
                SystemModifiedAt = now,
            });
        }
        // The header totals are sums of the negative line amounts, so they are negative as well.
        returnTxn.AmountExclTax = returnTxn.Lines.Sum(l => l.LineAmountExclTax);
        returnTxn.AmountInclTax = returnTxn.Lines.Sum(l => l.LineAmountInclTax);
        returnTxn.TaxAmount = returnTxn.Lines.Sum(l => l.TaxAmount);
        returnTxn.LineDiscountTotal = returnTxn.Lines.Sum(l => l.LineDiscountAmount);

        // The returned lines' share of the tender discount the original sale received.
        var originalLinesInclTax = originalTxn.Lines.Where(l => !l.Voided).Sum(l => l.LineAmountInclTax);
        // Example: sale lines total 100.00 incl. tax with a 5.00 tender discount, and the return
        // is 20.00, so 1.00 of the discount goes with it. A zero sale total gives zero and avoids
        // dividing by zero.
        var discountReceived = originalLinesInclTax == 0m ? 0m
            : PosRounding.Round(originalTxn.TenderDiscountAmount * -returnTxn.AmountInclTax / originalLinesInclTax, precision);

        var paymentLineNo = 0;
        // The shares come back in the same order as RefundTenders and are read by index below.
        var refundDiscounts = AssignTenderDiscountShares(
            originalTxn.Payments, request.RefundTenders, discountReceived, precision);
        // In a foreign currency, the tendered amount is the absolute foreign amount negated; the
        // applied amount always stays in local currency. The exchange fields are zeroed when there
        // is no currency.
        var refundTenders = request.RefundTenders.Select((t, i) => new PaymentLine {
            TransactionNo = returnNo,
            LineNo = ++paymentLineNo,
            PaymentMethodCode = t.PaymentMethodCode,
            AmountTendered = string.IsNullOrWhiteSpace(t.PaymentCurrency) ? -t.Amount : -Math.Abs(t.ForeignAmount),
            AmountApplied = -t.Amount,
            TenderDiscount = -refundDiscounts[i],
            CardTypeCode = string.IsNullOrWhiteSpace(t.CardTypeCode) ? null : t.CardTypeCode,
            PaymentCurrency = string.IsNullOrWhiteSpace(t.PaymentCurrency) ? string.Empty : t.PaymentCurrency,
            ExchangeRate = string.IsNullOrWhiteSpace(t.PaymentCurrency) ? 0m : t.ExchangeRate,
            ExchangeRateAmount = string.IsNullOrWhiteSpace(t.PaymentCurrency) ? 0m : t.ExchangeRateAmount,
            SystemId = Guid.NewGuid(),
            SystemModifiedAt = now,
        }).ToList();
        returnTxn.Payments = refundTenders;
        // The header tender discount is the sum of the negated shares, so it is negative too.
        returnTxn.TenderDiscountAmount = refundTenders.Sum(p => p.TenderDiscount);

        // Cash paid out of the drawer goes onto the local drawer ledger in the same save, as a
        // negative row, the way a completed sale records its cash.
        var cashCode = await ResolveCashCodeAsync(request.StoreId);
        // Only non-zero tenders of the store's cash method produce a drawer row.
        foreach (var t in request.RefundTenders.Where(t => t.Amount != 0m && ExpectedCashCalculator.IsCash(t.PaymentMethodCode, cashCode)))
        {
            // The drawer row is always negative whatever sign the tender has, rounded to two
            // decimals away from zero. For example, 12.345 becomes -12.35.
            _db.LocalDrawerEntries.Add(new LocalDrawerEntry
            {
                ShiftNo = request.ShiftId,
                DrawerId = request.DrawerId,
                DocumentType = "Return",
                Description = "Return " + receiptNo,
                PaymentMethod = t.PaymentMethodCode,
                CurrencyCode = t.PaymentCurrency ?? string.Empty,
                Amount = -Math.Round(Math.Abs(t.Amount), 2, MidpointRounding.AwayFromZero),
                PostingDate = now.ToString("yyyy-MM-dd"),
                PostingTime = now.ToString("HH:mm:ss"),
                StaffId = request.StaffId,
                StoreId = request.StoreId,
                ReasonCode = request.ReturnReasonCode ?? "",
                CreatedAt = DateTime.UtcNow,
            });
        }

        // Adding the transaction last lets this one SaveChangesAsync write the header, lines,
        // payments and drawer rows together.
        _db.RetailTransactions.Add(returnTxn);
        await _db.SaveChangesAsync();

        return new CompleteReturnResult
        {
            Success = true,
            ReturnTransactionNo = returnNo,
            ReceiptNo = receiptNo,
            IdempotencyKey = returnTxn.IdempotencyKey,
        };
    }

    /// <summary>
    /// Gives the store's return period and maximum amount, which are null when the store is not
    /// found, plus the total already returned against the given receipt. The total is 0 when no
    /// receipt is given or no local sale matches it.
    /// </summary>
    public async Task<ReturnParametersDto> GetReturnParametersAsync(string storeId, string? originalReceiptNo = null)
    {
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == storeId);
        decimal alreadyReturnedAmount = 0;
        if (!string.IsNullOrWhiteSpace(originalReceiptNo))
        {
            var original = await _db.RetailTransactions
                .FirstOrDefaultAsync(t => t.DocumentType != DocumentType.Return && (t.No == originalReceiptNo
                    || t.ReceiptNo == originalReceiptNo || t.BcReceiptNo == originalReceiptNo));
            if (original != null)
                alreadyReturnedAmount = await GetAlreadyReturnedAmountAsync(original);
        }
        return new ReturnParametersDto(store?.ReturnPeriodDays, store?.MaxReturnAmount, alreadyReturnedAmount);
    }

    /// <summary>
    /// Sums the incl-tax totals of every return pointing at any non-blank number of the sale.
    /// Return totals are negative, so the absolute value is taken. Example: returns of -20.00 and
    /// -15.00 give 35.00.
    /// </summary>
    private async Task<decimal> GetAlreadyReturnedAmountAsync(RetailTransaction originalTxn)
    {
        var originalKeys = new[] { originalTxn.No, originalTxn.ReceiptNo, originalTxn.BcReceiptNo }
            .Where(k => !string.IsNullOrWhiteSpace(k)).ToList();
        var totals = await _db.RetailTransactions
            .Where(t => originalKeys.Contains(t.OriginalReceiptNo)
                && t.DocumentType == DocumentType.Return)
            .Select(t => t.AmountInclTax)
            .ToListAsync();
        return Math.Abs(totals.Sum());
    }

    /// <summary>
    /// Returns null when the return is allowed, or a "Code:limit" text for the caller to parse. An
    /// unknown store, or an empty limit, means no check.
    /// </summary>
    private async Task<string?> ValidateReturnParametersAsync(string storeId, DateTime originalPurchaseDate, decimal returnAmountInclTax)
    {
        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == storeId);
        if (store == null) return null;

        if (store.ReturnPeriodDays.HasValue)
        {
            // Only calendar dates are compared, so a sale made at 23:59 yesterday counts as one
            // day old.
            var days = (DateTime.Now.Date - originalPurchaseDate.Date).Days;
            if (days > store.ReturnPeriodDays.Value)
                return $"ReturnPeriodExceeded:{store.ReturnPeriodDays.Value}";
        }

        if (store.MaxReturnAmount.HasValue)
        {
            if (Math.Abs(returnAmountInclTax) > store.MaxReturnAmount.Value)
                return $"MaxReturnAmountExceeded:{store.MaxReturnAmount.Value}";
        }

        return null;
    }

    /// <summary>
    /// Every tender with a non-zero amount must use a method the store allows for returns; the
    /// first one that fails stops the check.
    /// </summary>
    private async Task<string?> ValidateRefundTendersAsync(string storeId, IReadOnlyList<RefundTenderDto> refundTenders)
    {
        foreach (var tender in refundTenders)
        {
            if (tender.Amount == 0) continue;

            var method = await ResolveStorePaymentMethodAsync(storeId, tender.PaymentMethodCode)
                ?? throw new InvalidOperationException(
                    $"Payment method {tender.PaymentMethodCode} is not configured for store {storeId}");
            if (!method.AllowReturn)
                return "This payment method is not allowed for return";
        }

        return null;
    }

    private Task<StorePaymentMethod?> ResolveStorePaymentMethodAsync(string storeId, string paymentMethodCode)
        => _db.StorePaymentMethods.FirstOrDefaultAsync(pm =>
            pm.StoreId == storeId && pm.PaymentMethodCode == paymentMethodCode);

    /// <summary>
    /// Takes the first payment in line order that has a card type and whose method the store marks
    /// as a card method. It returns null when no payment qualifies.
    /// </summary>
    private async Task<string?> OriginalCardTypeCodeAsync(RetailTransaction originalTxn)
    {
        // OriginalCardTypeCode is single-valued downstream but the ordinary sale can be
        // finished with more than one tender, so pick the first payment line that
        // carries a card type AND belongs to a card-role method.
        var withCardType = originalTxn.Payments
            .Where(p => !string.IsNullOrWhiteSpace(p.CardTypeCode))
            .OrderBy(p => p.LineNo)
            .ToList();
        if (withCardType.Count == 0)
            return null;

        var cardMethods = await CardMethodsAsync(originalTxn.StoreId);

        return withCardType.FirstOrDefault(p => cardMethods.Contains(p.PaymentMethodCode))?.CardTypeCode;
    }

    /// <summary>
    /// Method codes whose default function is "Card", compared without regard to case, so later
    /// lookups ignore case as well.
    /// </summary>
    private async Task<HashSet<string>> CardMethodsAsync(string storeId)
    {
        var methods = await _db.StorePaymentMethods
            .Where(m => m.StoreId == storeId)
            .Select(m => new { m.PaymentMethodCode, m.DefaultFunction })
            .ToListAsync();
        return methods
            .Where(m => string.Equals(m.DefaultFunction, "Card", StringComparison.OrdinalIgnoreCase))
            .Select(m => m.PaymentMethodCode)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Splits the tender discount share of a return over its refund tenders. Each payment
    /// method that carried a tender discount on the original sale gets its proportional
    /// part (the last method takes the rounding rest), booked on the first refund tender of
    /// the same method, or on the largest refund tender when that method is not refunded.
    /// </summary>
    internal static decimal[] AssignTenderDiscountShares(
        IEnumerable<PaymentLine> originalPayments,
        IReadOnlyList<RefundTenderDto> refundTenders,
        decimal tenderDiscountShare,
        decimal amountPrecision)
    {
        // Every share is zero when there is no discount to split or no refund tender to carry it.
        var shares = new decimal[refundTenders.Count];
        if (tenderDiscountShare == 0m || refundTenders.Count == 0) return shares;

        // Tender discount per method on the original sale.
        var origNet = originalPayments
            .Where(p => p.TenderDiscount != 0m)
            .GroupBy(p => p.PaymentMethodCode, StringComparer.OrdinalIgnoreCase)
            .Select(g => (Method: g.Key, Net: g.Sum(p => p.TenderDiscount)))
            .ToList();
        var denom = origNet.Sum(m => m.Net);

        // On equal absolute amounts, the earliest refund tender counts as the largest.
        var largestRefunded = 0;
        decimal assigned;
        for (var k = 1; k < refundTenders.Count; k++)
            if (Math.Abs(refundTenders[k].Amount) > Math.Abs(refundTenders[largestRefunded].Amount)) largestRefunded = k;

        if (denom == 0m)
        {
            // No tender discount to weigh by: the largest refund tender takes it all.
            shares[largestRefunded] = tenderDiscountShare;
            return shares;
        }

        assigned = 0m;
        // Example: a share of 3.00, original discounts card 2.00 and voucher 1.00, and refunds of
        // cash 50 and card 10. Card gets round(3 × 2 / 3) = 2.00 on the card tender, and voucher
        // gets the rest, 1.00, on cash because voucher is not refunded. The result is [1.00,
        // 2.00].
        for (var m = 0; m < origNet.Count; m++)
        {
            var share = m == origNet.Count - 1
                ? tenderDiscountShare - assigned
                : PosRounding.Round(tenderDiscountShare * origNet[m].Net / denom, amountPrecision);
            assigned += share;

            var target = -1;
            for (var k = 0; k < refundTenders.Count && target < 0; k++)
                if (string.Equals(refundTenders[k].PaymentMethodCode, origNet[m].Method, StringComparison.OrdinalIgnoreCase))
                    target = k;

            shares[target < 0 ? largestRefunded : target] += share;
        }

        return shares;
    }

    /// <summary>
    /// Returns the first method whose default function matches "Cash" according to
    /// TenderRoleService, or an empty string when the store has no such method.
    /// </summary>
    private async Task<string> ResolveCashCodeAsync(string storeId)
    {
        var methods = await _db.StorePaymentMethods
            .Where(m => m.StoreId == storeId)
            .Select(m => new { m.PaymentMethodCode, m.DefaultFunction })
            .ToListAsync();
        return methods.FirstOrDefault(m => TenderRoleService.Matches(m.DefaultFunction, "Cash"))?.PaymentMethodCode
            ?? string.Empty;
    }
}
