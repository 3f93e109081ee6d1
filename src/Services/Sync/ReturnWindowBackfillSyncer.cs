/*
 * Pulls paid or posted receipts from the Business Central API and mirrors them into local retail
 * transactions. SyncAsync walks every store with a return period and, for each receipt, either
 * refreshes a matching local header or queues a new one built by MapHeader. BackfillShiftAsync
 * does the same insert-only pass for one shift, with identity supplied by the caller. Both paths
 * share AcceptForBackfill, BcNumberOf and the same four-key match against local headers. New rows
 * stay tracked in the scoped DbContext and are saved once at the end, so each run keeps its own
 * set of queued numbers to avoid adding one twice.
 */
using System.Globalization;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls the return window's receipt history alongside today's sync
/// (spec/bc-integration/06-sync-architecture.md §7).
/// </summary>
public class ReturnWindowBackfillSyncer : IStoreScopedSyncer, IEntitySyncer, ILocalSyncData
{
    /// <summary>
    /// Checked first in SyncAsync: while false, the sync reports an empty success without resolving
    /// the database or calling the API.
    /// </summary>
    private static readonly bool RetailTransactionBackfillAvailable = true;

    /// <summary>
    /// Payment lines and transaction lines are deleted before their headers, so children go first.
    /// ExecuteDeleteAsync runs straight against the database without the change tracker. Only the
    /// header count is returned.
    /// </summary>
    public async Task<int> ClearLocalDataAsync(
        Data.BraratiaDbContext db,
        CancellationToken ct)
    {
        await db.PaymentLines.ExecuteDeleteAsync(ct);
        await db.RetailTransactionLines.ExecuteDeleteAsync(ct);
        return await db.RetailTransactions.ExecuteDeleteAsync(ct);
    }

    /// <summary>
    /// Counts headers only, matching the figure ClearLocalDataAsync returns.
    /// </summary>
    public Task<int> CountLocalDataAsync(Data.BraratiaDbContext db, CancellationToken ct)
        => db.RetailTransactions.CountAsync(ct);

    public string EntityName => "ReturnWindowBackfill";

    public string EntitySet => "posSalesExport";

    public Type LocalEntityType => typeof(RetailTransaction);

    public SyncDirection Direction => SyncDirection.Pull;

    /// <summary>
    /// Pulls each store's receipts for its configured return period, adding
    /// those missing locally and refreshing returned quantities and posted
    /// status on those already present.
    /// </summary>
    public async Task<SyncEntityResult> SyncAsync(SyncContext ctx, CancellationToken ct)
    {
        // The logger category is the entity name plus "Syncer", separate from the "ShiftRecovery"
        // category in BackfillShiftAsync.
        var logger = ctx.Services.GetRequiredService<ILoggerFactory>()
            .CreateLogger(EntityName + "Syncer");

        if (!RetailTransactionBackfillAvailable)
        {
            logger.LogInformation(
                "Return-window backfill skipped: BLOCKED on AL read endpoint (posSalesExport, not published).");
            return SyncEntityResult.Ok(EntityName, 0, 0, 0);
        }

        // A missing company is a failure, while the missing device and store cases below are
        // reported as an empty success.
        if (string.IsNullOrEmpty(ctx.CompanyId))
            return SyncEntityResult.Failed(EntityName, "No company selected — cannot backfill");

        var db = ctx.Services.GetRequiredService<BraratiaDbContext>();
        var api = ctx.Services.GetRequiredService<IBcApiClient>();
        var settings = ctx.Services.GetRequiredService<ILocalSettingsService>();

        try
        {
            // An unconfigured device, an unknown device, or a device without a store all end the
            // run with zero counts rather than a failure.
            var deviceId = await settings.GetAsync("pos.deviceId");
            if (string.IsNullOrEmpty(deviceId))
                return SyncEntityResult.Ok(EntityName, 0, 0, 0);

            var device = await db.PosDevices.FirstOrDefaultAsync(d => d.DeviceId == deviceId, ct);
            if (device is null || string.IsNullOrEmpty(device.StoreId))
                return SyncEntityResult.Ok(EntityName, 0, 0, 0);

            // Stores with no return period or a negative one are excluded. Zero is kept, and it
            // fetches today only. Every qualifying store is processed, not only the device's own
            // store.
            var stores = await db.Stores
                .Where(s => s.ReturnPeriodDays.HasValue && s.ReturnPeriodDays.Value >= 0)
                .ToListAsync(ct);
            if (stores.Count == 0)
                return SyncEntityResult.Ok(EntityName, 0, 0, 0);

            // Midnight UTC today. windowEnd is tomorrow's midnight, so the half-open window
            // [cutoff, windowEnd) still includes all of today.
            var todayUtc = DateTime.UtcNow.Date;
            var windowEnd = todayUtc.AddDays(1);
            var inserted = 0;
            var skipped = 0;
            // Added entities are not saved until after the loop, so the database lookup below
            // cannot see them. This set stops a number returned twice, for example by two stores,
            // from being added twice. Comparison ignores case.
            var queuedNos = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var store in stores)
            {
                ct.ThrowIfCancellationRequested();

                if (string.IsNullOrWhiteSpace(store.Id))
                    continue;

                // For a 30-day return period, the cutoff is today minus 30 days, so the window
                // spans 31 calendar days ending with today.
                var cutoff = todayUtc.AddDays(-store.ReturnPeriodDays!.Value);
                var result = await api.GetRetailTransactionsAsync(
                    ctx.CompanyId, store.Id, string.Empty, cutoff, windowEnd, ct);
                // A failed store is logged and skipped, and the remaining stores still run.
                if (!result.Success)
                {
                    logger.LogWarning("Return-window backfill failed for store {StoreId}: {Error}",
                        store.Id, result.ErrorMessage);
                    continue;
                }

                // A successful result with null Data is treated as an empty list.
                foreach (var dto in result.Data ?? Array.Empty<RetailTransactionPullDto>())
                {
                    ct.ThrowIfCancellationRequested();

                    // Receipts that are not Paid or Posted are counted as skipped.
                    if (!AcceptForBackfill(dto))
                    {
                        skipped++;
                        continue;
                    }

                    var bcNo = BcNumberOf(dto);
                    // Lines are loaded because RefreshReturnedQuantities needs them. A local
                    // header matches on any of the four keys. Empty local BcReceiptNo and
                    // ReceiptNo values are excluded so that blanks don't match blanks, but No is
                    // compared without that guard.
                    var existing = await db.RetailTransactions
                        .Include(t => t.Lines)
                        .FirstOrDefaultAsync(t => t.SystemId == dto.SystemId
                            || (!string.IsNullOrEmpty(t.BcReceiptNo) && t.BcReceiptNo == bcNo)
                            || (!string.IsNullOrEmpty(t.ReceiptNo) && t.ReceiptNo == dto.ReceiptNo)
                            || t.No == dto.No,
                            ct);

                    if (existing is not null)
                    {
                        // Returned quantities are refreshed on every match, whether or not the
                        // posted flag changes. These line changes are saved but never counted.
                        RefreshReturnedQuantities(existing, dto);

                        // Remote posting is recognised from any of three fields, the same rule
                        // MapHeader uses for new headers.
                        var posted = dto.PostedStatus == true
                            || string.Equals(dto.ProcessingStatus, "Posted", StringComparison.OrdinalIgnoreCase)
                            || string.Equals(dto.PosStatus, "Posted", StringComparison.OrdinalIgnoreCase);
                        // Only a change from unposted to posted counts, and it is added to the
                        // inserted total. A local flag that is already true is never reset, even
                        // if BC no longer reports the receipt as posted.
                        if (!existing.BcPostedStatus && posted)
                        {
                            existing.BcPostedStatus = true;
                            inserted++;
                        }
                        else
                        {
                            skipped++;
                        }
                    }
                    else if (!queuedNos.Add(dto.No))
                    {
                        // This branch is reached only when no local header matched, so the
                        // duplicate is one already added earlier in this run.
                        logger.LogInformation(
                            "Return-window backfill skipped transaction {No} for store {StoreId}: already queued in this run.",
                            dto.No, store.Id);
                        skipped++;
                    }
                    else
                    {
                        // The new header, its lines and its payments are only tracked here. They
                        // are written by the single SaveChangesAsync after the loop.
                        db.RetailTransactions.Add(MapHeader(dto));
                        inserted++;
                    }
                }

                logger.LogInformation(
                    "Return-window backfill processed store {StoreId}, window [{From:o}, {To:o}).",
                    store.Id, cutoff, windowEnd);
            }

            // This is the method's only write. An exception or cancellation earlier in the loop
            // returns through the catch before anything is saved.
            await db.SaveChangesAsync(ct);

            logger.LogInformation(
                "Return-window backfill completed for all configured stores: {Inserted} inserted, {Skipped} skipped.",
                inserted, skipped);
            // Posted-flag updates are reported in the inserted figure. Skipped covers rejected
            // statuses, unchanged matches and in-run duplicates.
            return SyncEntityResult.Ok(EntityName, inserted, 0, skipped);
        }
        catch (Exception ex)
        {
            // OperationCanceledException is caught here too, so cancellation comes back as a
            // Failed result instead of being rethrown.
            logger.LogWarning(ex,
                "Return-window backfill failed; local coverage stays whatever it was before this run.");
            // The inner message is preferred because wrapper exceptions such as DbUpdateException
            // carry the database's own error there.
            return SyncEntityResult.Failed(EntityName, ex.InnerException?.Message ?? ex.Message);
        }
    }

    /// <summary>
    /// Reconciles a closing shift's own sales against Business Central,
    /// restoring any that are missing locally.
    ///
    /// This deliberately does not depend on the <see cref="SyncContext"/> a
    /// sync run provides: the caller supplies the company/store/shift
    /// identity directly.
    ///
    /// "Was restored" is the absence check: no local header exists yet for
    /// this remote SystemId/ReceiptNo/No at all. A record present locally,
    /// in any state, is never overwritten.
    /// </summary>
    public async Task<int> BackfillShiftAsync(
        IServiceProvider services,
        string companyId,
        string storeId,
        string? deviceId,
        string shiftId,
        DateTime shiftStartUtc,
        CancellationToken ct = default)
    {
        // Missing identity returns 0 with no log entry, which looks the same as a shift with
        // nothing to restore.
        if (string.IsNullOrWhiteSpace(companyId)
            || string.IsNullOrWhiteSpace(storeId)
            || string.IsNullOrWhiteSpace(shiftId))
            return 0;

        var db = services.GetRequiredService<BraratiaDbContext>();
        var api = services.GetRequiredService<IBcApiClient>();
        var logger = services.GetRequiredService<ILoggerFactory>()
            .CreateLogger(EntityName + "ShiftRecovery");

        try
        {
            // The window runs from the shift start to the current moment rather than to a day
            // boundary. A null device id is sent as an empty string.
            var result = await api.GetRetailTransactionsAsync(
                companyId, storeId, deviceId ?? string.Empty,
                shiftStartUtc, DateTime.UtcNow, ct);
            if (!result.Success)
            {
                logger.LogWarning("Shift sales recovery failed for shift {ShiftId}: {Error}",
                    shiftId, result.ErrorMessage);
                return 0;
            }

            // Filtered by ShiftId itself, not only by the [shiftStartUtc, now]
            // posting-date window used to fetch.
            var remote = (result.Data ?? Array.Empty<RetailTransactionPullDto>())
                .Where(dto => string.Equals(dto.ShiftId, shiftId, StringComparison.OrdinalIgnoreCase))
                .Where(AcceptForBackfill)
                .ToList();
            // Nothing queued and nothing saved when no remote sale belongs to this shift.
            if (remote.Count == 0)
            {
                logger.LogInformation("No remote sales found for shift {ShiftId}.", shiftId);
                return 0;
            }

            var inserted = 0;
            var queuedNos = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var dto in remote)
            {
                ct.ThrowIfCancellationRequested();

                // Presence, not a pending/posted state check: matched by
                // SystemId, BC receipt number, receipt number or transaction number.
                var bcNo = BcNumberOf(dto);
                // Thanks to the short-circuiting &&, a number is added to queuedNos only after it
                // is confirmed absent locally. A second occurrence in the same batch then fails
                // the Add and is not inserted. Existing local headers are never touched on this
                // path.
                if (!await db.RetailTransactions.AnyAsync(
                        t => t.SystemId == dto.SystemId
                            || (!string.IsNullOrEmpty(t.BcReceiptNo) && t.BcReceiptNo == bcNo)
                            || (!string.IsNullOrEmpty(t.ReceiptNo) && t.ReceiptNo == dto.ReceiptNo)
                            || t.No == dto.No,
                        ct)
                    && queuedNos.Add(dto.No))
                {
                    db.RetailTransactions.Add(MapHeader(dto));
                    inserted++;
                }
            }

            // SaveChangesAsync is skipped when nothing was added.
            if (inserted > 0)
            {
                await db.SaveChangesAsync(ct);
            }

            logger.LogInformation(
                "Shift sales recovery completed for shift {ShiftId}: {Inserted} transactions restored.",
                shiftId, inserted);
            // API failures and exceptions also return 0, so callers cannot tell a failure from a
            // shift with no missing sales.
            return inserted;
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Shift sales recovery failed for shift {ShiftId}.", shiftId);
            // Cancellation also lands here and returns 0 rather than propagating.
            return 0;
        }
    }

    /// <summary>
    /// posSalesExport's join key: BC's own receipt number, falling back to
    /// the transaction number (<c>No</c>).
    /// </summary>
    internal static string BcNumberOf(RetailTransactionPullDto dto)
        => string.IsNullOrEmpty(dto.BcReceiptNo) ? dto.No : dto.BcReceiptNo;

    /// <summary>
    /// Maps BC's own POS document type. Credit Memo and Return map to
    /// Return; anything else falls back to Sale.
    /// </summary>
    internal static DocumentType MapDocumentType(string? value)
    {
        // Comparison ignores case. A null or unrecognised value, such as "Invoice", becomes Sale.
        if (string.Equals(value, "Credit Memo", StringComparison.OrdinalIgnoreCase)
            || string.Equals(value, "Return", StringComparison.OrdinalIgnoreCase))
            return DocumentType.Return;

        return DocumentType.Sale;
    }

    /// <summary>
    /// Refreshes already-pulled sale lines' returned quantity from BC. Lines
    /// are matched by SystemId, or else by position when the line counts and
    /// item numbers agree.
    /// </summary>
    internal static void RefreshReturnedQuantities(
        RetailTransaction localTx,
        RetailTransactionPullDto dto)
    {
        // Return documents and receipts with no remote lines are left untouched, and local lines
        // are never added or removed here.
        if (localTx.DocumentType != DocumentType.Sale || dto.Lines.Count == 0)
            return;

        // Both sides are sorted by LineNo so the positional fallback pairs lines at the same
        // index.
        var localLines = localTx.Lines.OrderBy(l => l.LineNo).ToList();
        var dtoLines = dto.Lines.OrderBy(l => l.LineNo).ToList();

        for (var i = 0; i < localLines.Count; i++)
        {
            // A SystemId match wins, with empty Guids excluded. Otherwise index i is used only
            // when both sides have the same line count and the item numbers agree. For example,
            // local lines A,B against remote A,B with empty SystemIds pair by position, but
            // against remote A,B,C only SystemId matches apply.
            var remote = dtoLines.FirstOrDefault(r =>
                r.SystemId != Guid.Empty && r.SystemId == localLines[i].SystemId)
                ?? (localLines.Count == dtoLines.Count && dtoLines[i].ItemNo == localLines[i].ItemNo
                    ? dtoLines[i]
                    : null);

            // The value is assigned only when it differs from BC's returned quantity.
            if (remote is not null && localLines[i].BcReturnedQuantity != remote.ReturnedQty)
                localLines[i].BcReturnedQuantity = remote.ReturnedQty;
        }
    }

    /// <summary>
    /// Accepts only a PosStatus of Paid or Posted, ignoring case. A null status is rejected.
    /// </summary>
    internal static bool AcceptForBackfill(RetailTransactionPullDto dto)
        => string.Equals(dto.PosStatus, "Paid", StringComparison.OrdinalIgnoreCase)
            || string.Equals(dto.PosStatus, "Posted", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Builds a completed local header, with its lines and payments, from the remote receipt. The
    /// idempotency key is the remote SystemId in string form, and PosStatus is always Completed
    /// whatever the remote status says.
    /// </summary>
    internal static RetailTransaction MapHeader(RetailTransactionPullDto dto)
    {
        var tx = new RetailTransaction
        {
            No = dto.No,
            IdempotencyKey = dto.SystemId.ToString(),
            ReceiptNo = dto.ReceiptNo,
            DocumentType = MapDocumentType(dto.DocumentType),
            StoreId = dto.StoreId,
            ShiftId = dto.ShiftId,
            StaffId = dto.StaffId,
            DeviceId = dto.DeviceId,
            Drawer = dto.Drawer,
            PostingDateTime = ParsePostingDateTime(dto.PostingDate, dto.PostingTime),
            CustomerNo = dto.CustomerNo,
            CustomerName = dto.CustomerName,
            SalesPersonCode = dto.SalesPersonCode,
            AmountExclTax = dto.AmountExclTax,
            LineDiscountTotal = dto.LineDiscountTotal,
            TransactionDiscountAmount = dto.TransactionDiscountAmount,
            TransactionDiscountReasonCode = dto.TransactionDiscountReasonCode,
            TaxAmount = dto.TaxAmount,
            AmountInclTax = dto.AmountInclTax,
            TenderDiscountAmount = dto.TenderDiscountAmount,
            PaymentDiscountPct = dto.PaymentDiscountPct,
            RoundedOff = dto.RoundedOff,
            PosStatus = PosStatus.Completed,
            OriginalReceiptNo = dto.OriginalReceiptNo,
            BcSyncedAt = DateTime.UtcNow,
            BcPostedStatus = dto.PostedStatus == true
                || string.Equals(dto.ProcessingStatus, "Posted", StringComparison.OrdinalIgnoreCase)
                || string.Equals(dto.PosStatus, "Posted", StringComparison.OrdinalIgnoreCase),
            BcReceiptNo = BcNumberOf(dto),
            SystemId = dto.SystemId,
            SystemModifiedAt = dto.SystemModifiedAt,
        };

        // Every line and payment is tied to the header through dto.No. Unrecognised line enum
        // strings become the enum's default value.
        foreach (var line in dto.Lines)
        {
            tx.Lines.Add(new RetailTransactionLine
            {
                TransactionNo = dto.No,
                LineNo = line.LineNo,
                ItemNo = line.ItemNo,
                Description = line.Description,
                UnitOfMeasure = line.UnitOfMeasure,
                VariantCode = line.VariantCode,
                Quantity = line.Quantity,
                UnitPriceExclTax = line.UnitPriceExclTax,
                LineDiscountPct = line.LineDiscountPct,
                LineDiscountAmount = line.LineDiscountAmount,
                LineDiscountReasonCode = line.LineDiscountReasonCode,
                LineAmountExclTax = line.LineAmountExclTax,
                TaxRate = line.TaxRate,
                TaxAmount = line.TaxAmount,
                LineAmountInclTax = line.LineAmountInclTax,
                Voided = line.Voided,
                PosStatus = ParseEnum<RetailLinePosStatus>(line.PosStatus),
                LineStatus = ParseEnum<RetailLineStatus>(line.LineStatus),
                TransactionType = ParseEnum<RetailLineTransactionType>(line.TransactionType),
                VoidReasonCode = line.VoidReasonCode,
                VoidReasonComment = line.VoidReasonComment,
                OriginalLineNo = line.OriginalLineNo,
                BcReturnedQuantity = line.ReturnedQty,
                SystemId = line.SystemId,
                SystemModifiedAt = line.SystemModifiedAt,
            });
        }

        // Payments are copied field for field, with no status filtering.
        foreach (var payment in dto.Payments)
        {
            tx.Payments.Add(new PaymentLine
            {
                TransactionNo = dto.No,
                LineNo = payment.LineNo,
                PaymentMethodCode = payment.PaymentMethodCode,
                AmountTendered = payment.AmountTendered,
                AmountApplied = payment.AmountApplied,
                ChangeGiven = payment.ChangeGiven,
                SurchargeAmount = payment.SurchargeAmount,
                TenderDiscount = payment.TenderDiscount,
                PaymentCurrency = payment.PaymentCurrency,
                ExchangeRate = payment.ExchangeRate,
                ExchangeRateAmount = payment.ExchangeRateAmount,
                SystemId = payment.SystemId,
                SystemModifiedAt = payment.SystemModifiedAt,
            });
        }

        return tx;
    }

    /// <summary>
    /// Parsing ignores case. Null or unknown text yields default(TEnum), and numeric strings are
    /// accepted by Enum.TryParse even when no member has that value.
    /// </summary>
    private static TEnum ParseEnum<TEnum>(string? value) where TEnum : struct, Enum
        => Enum.TryParse<TEnum>(value, ignoreCase: true, out var parsed) ? parsed : default;

    /// <summary>
    /// The date and time are parsed separately with the invariant culture, and any time part in the
    /// date string is dropped. A valid date with a bad time gives midnight. A bad date gives
    /// DateTime.MinValue plus whatever time parsed.
    /// </summary>
    private static DateTime ParsePostingDateTime(string? postingDate, string? postingTime)
    {
        var datePart = DateTime.TryParse(postingDate, CultureInfo.InvariantCulture,
            DateTimeStyles.None, out var parsedDate) ? parsedDate.Date : DateTime.MinValue;
        var timePart = TimeSpan.TryParse(postingTime, CultureInfo.InvariantCulture, out var parsedTime)
            ? parsedTime
            : TimeSpan.Zero;
        return datePart + timePart;
    }
}
