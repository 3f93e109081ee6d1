/*
 * Keeps a store's suspended sales in the local database and mirrors them to the BC back office.
 * SuspendAsync prices and numbers a cart, saves it, then tries a push and sets PushedToRemote when
 * the push succeeds. The list methods run ExpireOldSuspendsAsync first, then merge today's local
 * rows with the server listing, hiding any remote row that matches a local document number,
 * suspend id, "BC:" id or idempotency key. Recall, cancel and delete drop the local row and call
 * the server's resume action through CallResumeRemoteWithFallbackAsync. All methods share the one
 * injected DbContext, and the day window comes from LocalDayStartUtc.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Suspend, recall, cancel and expire. Cross-till: a transaction suspended on any register of
    /// the store can be resumed by any clerk. Offline-first -- the transaction is saved locally
    /// first and then pushed to Business Central.
    /// </summary>
    public partial class SuspendService : ISuspendService
    {
        /// <summary>
        /// Shared context for every read and write here. Entities loaded in one call stay tracked,
        /// so a later SaveChangesAsync on this context persists removals queued earlier in the same
        /// method.
        /// </summary>
        private readonly BraratiaDbContext _db;
        /// <summary>
        /// Performs the actual upload of a saved SuspendedSale; SuspendAsync and the background
        /// retry in GetStoreSuspendsAsync call it.
        /// </summary>
        private readonly ISuspendPushService _suspendPushService;
        /// <summary>
        /// Reads the store's remote suspend listing and sends resume requests, which this class
        /// also uses to cancel and delete remote copies.
        /// </summary>
        private readonly IBcApiClient _api;
        /// <summary>
        /// IsOnline is checked before every remote step, so offline calls fall back to purely local
        /// behaviour.
        /// </summary>
        private readonly IConnectivityService _connectivity;
        /// <summary>
        /// Supplies the settings keys "bc.selectedCompanyId", "bc.selectedCompanyName" and
        /// "pos.deviceId" read below.
        /// </summary>
        private readonly ILocalSettingsService _settings;
        /// <summary>
        /// Issues suspend document numbers per store when the caller brings none.
        /// </summary>
        private readonly INumberSeriesService _numbers;
        /// <summary>
        /// Optional. When present, the background retry push opens its own scope and context
        /// instead of reusing _db from the calling request.
        /// </summary>
        private readonly IServiceScopeFactory? _scopeFactory;
        private readonly ILogger<SuspendService> _logger;

        /// <summary>
        /// The scope factory comes last with a null default, so the service can be built without
        /// one; only the background retry push changes behaviour then.
        /// </summary>
        public SuspendService(
            BraratiaDbContext db,
            ISuspendPushService suspendPushService,
            IBcApiClient api,
            IConnectivityService connectivity,
            ILocalSettingsService settings,
            INumberSeriesService numbers,
            ILogger<SuspendService> logger,
            IServiceScopeFactory? scopeFactory = null)
        {
            _db = db;
            _suspendPushService = suspendPushService;
            _api = api;
            _connectivity = connectivity;
            _settings = settings;
            _numbers = numbers;
            _logger = logger;
            _scopeFactory = scopeFactory;
        }

        /// <summary>
        /// Refuses an empty cart or a failed number reservation without writing anything; otherwise
        /// saves header and lines, attempts a push, and reports Success true even when the push
        /// failed, with the reason in PushWarning.
        /// </summary>
        public async Task<SuspendResult> SuspendAsync(SuspendRequest request)
        {
            // Checked before a number is reserved, so an empty cart never consumes a suspend
            // number.
            if (request.Lines.Count == 0)
            {
                return new SuspendResult { Success = false, ErrorReason = "Cart is empty" };
            }

            var now = DateTime.UtcNow;
            // Two separate GUIDs: the suspend id is the local key, while the idempotency key is
            // sent along and later compared, in the default "D" format, against
            // ClientIdempotencyKey on remote rows to spot this till's own echoes.
            var suspendId = Guid.NewGuid().ToString();
            var idempotencyKey = Guid.NewGuid().ToString();

            // Suspend number. If no number can be issued the suspend is refused, because an
            // unnumbered suspend could never be recalled.
            var docNo = request.DocumentNo;
            // A document number supplied by the caller is kept as is; only a null, empty or
            // whitespace value triggers a reservation.
            if (string.IsNullOrWhiteSpace(docNo))
            {
                try
                {
                    // Reserved against the Suspend counter of the request's store. On any
                    // exception the method returns the exception message as ErrorReason and
                    // nothing has been saved.
                    docNo = await _numbers.ReserveNextAsync(
                        NumberCounterType.Suspend, request.StoreId);
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex,
                        "Suspend refused for store {StoreId}: no suspend number could be issued.",
                        request.StoreId);
                    return new SuspendResult
                    {
                        Success = false,
                        ErrorReason = ex.Message
                    };
                }
            }

            // Accumulates each line's net amount including tax, after line discounts but before
            // the transaction discount.
            decimal totalAmountInclTax = 0;
            var lineNo = 0;
            var lines = new List<SuspendedSaleLine>();

            // Line numbers start at 1 and follow request order, and the same numbers drive the
            // OrderBy on recall.
            foreach (var line in request.Lines)
            {
                lineNo++;
                // A zero or negative pack size is treated as 1. For example, Quantity 2 with
                // QtyPerUom 6 gives baseQty 12; with QtyPerUom 0 it gives 2.
                var qtyPerUom = line.QtyPerUom <= 0 ? 1m : line.QtyPerUom;
                var baseQty = line.Quantity * qtyPerUom;
                // Falls back to the SKU price for lines without a price basis.
                var extendedExcl = baseQty * (line.UomPriceBasis ?? line.UnitPriceExclTax);
                // The stored line discount is excluding tax: a percentage wins over the fixed
                // amount, so 10% of an extendedExcl of 50.00 gives 5.00, and without a percentage
                // LineDiscountAmount is taken as given.
                var lineDiscountAmount = line.LineDiscountPct > 0
                    ? extendedExcl * (line.LineDiscountPct / 100m)
                    : line.LineDiscountAmount;
                // Gross incl. tax, less the line's own discount, split into the net amount incl. tax.
                var lineGross = DiscountMath.LineGrossInclTax(
                    (double)line.Quantity, (double)(qtyPerUom * (line.UomPriceBasis ?? line.UnitPriceExclTax)), (double)line.TaxRate);
                // Only this incl.-tax discount, not lineDiscountAmount above, feeds the total; the
                // percent flag tells DiscountMath which of percentage or amount to apply.
                var lineOwnDiscountInclTax = DiscountMath.OwnDiscountInclTax(
                    line.LineDiscountPct > 0, (double)line.LineDiscountPct, (double)line.LineDiscountAmount, lineGross, (double)line.TaxRate);
                // DiscountMath works in double; only NetInclTax is converted back to decimal and
                // added, so the running total carries no per-line rounding.
                totalAmountInclTax += (decimal)DiscountMath.SplitInclTaxLine(lineGross, lineOwnDiscountInclTax, (double)line.TaxRate).NetInclTax;

                // The line keeps the raw inputs (unit price, tax rate, discount percent and
                // amount, pack size, price basis) rather than computed totals, so a recall can
                // rebuild the cart exactly; only LineDiscountAmount is rounded, to 2 decimals.
                lines.Add(new SuspendedSaleLine
                {
                    SuspendId = suspendId,
                    LineNo = lineNo,
                    ItemNo = line.ItemNo,
                    Description = line.Description,
                    UnitOfMeasure = line.UnitOfMeasure,
                    VariantCode = line.VariantCode,
                    QtyPerUom = qtyPerUom,
                    UomPriceBasis = line.UomPriceBasis,
                    Quantity = line.Quantity,
                    UnitPriceExclTax = line.UnitPriceExclTax,
                    TaxRate = line.TaxRate,
                    LineDiscountPct = line.LineDiscountPct,
                    LineDiscountAmount = Math.Round(lineDiscountAmount, 2),
                    LineDiscountReasonCode = line.LineDiscountReasonCode,
                    LineDiscountOverrideStaffId = line.LineDiscountOverrideStaffId,
                    SystemId = Guid.NewGuid(),
                    SystemModifiedAt = now
                });
            }

            // Transaction discount
            // As with lines, a percentage wins over a fixed amount. For example, a 10% discount on
            // 100.00 gives 10.00.
            var txDiscount = request.TransactionDiscountPct > 0
                ? totalAmountInclTax * (request.TransactionDiscountPct / 100m)
                : request.TransactionDiscountAmount;

            // The transaction discount is taken off the running total after all line discounts, so
            // a percentage applies to the already discounted amount.
            totalAmountInclTax -= txDiscount;

            // Suspends live until midnight of the calendar day in the POS time zone.
            var expiresAt = LocalDayStartUtc().AddDays(1);

            // Header and its Lines collection are added together, so one SaveChangesAsync inserts
            // both. LineCount counts request lines, and the amount and transaction discount are
            // rounded to 2 decimals only here.
            var suspended = new SuspendedSale
            {
                SuspendId = suspendId,
                DocumentNo = docNo,
                IdempotencyKey = idempotencyKey,
                StoreId = request.StoreId,
                OriginalStaffId = request.StaffId,
                OriginalDeviceId = request.DeviceId,
                SuspendedAt = now,
                ExpiresAt = expiresAt,
                Status = SuspendStatus.Active,
                CustomerNo = request.CustomerNo,
                CustomerName = request.CustomerName,
                SalesPersonCode = request.SalesPersonCode,
                SalesPersonName = request.SalesPersonName,
                Comment = request.Comment,
                LineCount = request.Lines.Count,
                AmountInclTax = Math.Round(totalAmountInclTax, 2),
                TransactionDiscountPct = request.TransactionDiscountPct,
                TransactionDiscountAmount = Math.Round(txDiscount, 2),
                TransactionDiscountReasonCode = request.TransactionDiscountReasonCode,
                TransactionDiscountOverrideStaffId = request.TransactionDiscountOverrideStaffId,
                Lines = lines,
                SystemId = Guid.NewGuid(),
                SystemModifiedAt = now
            };

            // Saved before any push is tried, so the sale survives on this till whatever the push
            // does.
            _db.SuspendedSales.Add(suspended);
            await _db.SaveChangesAsync();

            _logger.LogInformation("Suspended sale {SuspendId} ({DocNo}) by staff {StaffId}: {LineCount} lines, total {Amount}",
                suspendId, docNo, request.StaffId, request.Lines.Count, totalAmountInclTax);

            // Try to push to Back Office immediately
            PushSuspendOutcome? pushOutcome;
            try
            {
                // TryPushAsync may return null; an exception is caught so a push problem never
                // fails the suspend itself.
                pushOutcome = await _suspendPushService.TryPushAsync(suspended);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Push failed for suspend {SuspendId}", suspendId);
                // A thrown push is reported as undelivered, not offline, since delivery is
                // unknown.
                pushOutcome = new PushSuspendOutcome(false, null, false, null, Undelivered: true);
            }
            // A null outcome becomes a failure whose IsOffline mirrors current connectivity, so
            // the warning below can still pick the offline wording.
            pushOutcome ??= new PushSuspendOutcome(false, null, !_connectivity.IsOnline, null, false);

            // Operator-facing wording by cause: off-line, delivery undetermined, or an explicit
            // Back Office refusal.
            string? pushWarning = null;
            // If the push failed but is neither offline, undelivered nor carrying an error
            // message, pushWarning stays null and the caller only sees PushedToRemote false.
            if (!pushOutcome.Success)
            {
                if (pushOutcome.IsOffline)
                {
                    pushWarning = "The transaction was saved locally, but could not be sent to the Back Office server because the POS terminal is offline. It will not be visible on other registers until connection is restored.";
                }
                else if (pushOutcome.Undelivered)
                {
                    pushWarning = BcOperatorReason.SavedOnTillUndelivered("transaction", pushOutcome.ErrorMessage);
                }
                else if (!string.IsNullOrWhiteSpace(pushOutcome.ErrorMessage))
                {
                    pushWarning = BcOperatorReason.SavedOnTillRefused("transaction", pushOutcome.ErrorMessage);
                }
            }
            else
            {
                // Mark pushed
                suspended.PushedToRemote = true;
                // PushedToRemote matters later: GetStoreSuspendsAsync only deletes a local row
                // missing from the remote listing when this flag is set.
                _db.SuspendedSales.Update(suspended);
                await _db.SaveChangesAsync();
            }

            // Success reflects the local save alone; push status is reported separately through
            // PushedToRemote, PushWarning and IsOffline.
            return new SuspendResult
            {
                Success = true,
                SuspendId = suspendId,
                IdempotencyKey = idempotencyKey,
                PushedToRemote = pushOutcome.Success,
                PushWarning = pushWarning,
                IsOffline = pushOutcome.IsOffline
            };
        }

        /// <summary>
        /// Same merged list as GetStoreSuspendsAsync, with its operator message discarded.
        /// </summary>
        public async Task<IReadOnlyList<SuspendedSaleSummary>> GetActiveSuspendsForStoreAsync(string storeId)
        {
            var result = await GetStoreSuspendsAsync(storeId);
            return result.Suspends;
        }

        /// <summary>
        /// Returns today's suspends for the store plus an optional operator message. Local rows are
        /// returned alone when offline, unconfigured or when BC fails; otherwise they are merged
        /// with remote ones, and pushed local rows no longer listed remotely are deleted.
        /// </summary>
        public async Task<StoreSuspendsResult> GetStoreSuspendsAsync(string storeId)
        {
            // Runs first so rows at or past their expiry are already Expired and drop out of the
            // Active filter below.
            await ExpireOldSuspendsAsync();

            var nowUtc = DateTime.UtcNow;
            var todayLocalStartUtc = LocalDayStartUtc();

            // 1. Get local suspended sales
            var staffMap = await _db.Staff
                .ToDictionaryAsync(s => s.Id, s => s.Name);

            // Besides Active and unexpired, SuspendedAt must fall on or after the start of today's
            // local day, so a row from an earlier day is hidden even before expiry marks it.
            var localSales = await _db.SuspendedSales
                .Include(s => s.Lines)
                .Where(s => s.StoreId == storeId &&
                           s.Status == SuspendStatus.Active &&
                           s.ExpiresAt > nowUtc &&
                           s.SuspendedAt >= todayLocalStartUtc)
                .OrderByDescending(s => s.SuspendedAt)
                .ToListAsync();

            // Built up front as the fallback list returned by every early exit and by the outer
            // catch.
            var localSuspends = localSales.Select(s =>
            {
                // A staff id missing from the map shows as "Staff {id}".
                staffMap.TryGetValue(s.OriginalStaffId, out var staffName);
                return new SuspendedSaleSummary(
                    s.SuspendId,
                    s.OriginalStaffId,
                    staffName ?? $"Staff {s.OriginalStaffId}",
                    s.SuspendedAt,
                    s.ExpiresAt,
                    s.LineCount,
                    s.AmountInclTax,
                    s.CustomerName,
                    s.Comment,
                    s.DocumentNo);
            }).ToList();

            if (!_connectivity.IsOnline)
            {
                return new StoreSuspendsResult(localSuspends, "The POS terminal is currently offline. Only local suspended transactions are available; transactions from other registers cannot be displayed until a connection is restored.");
            }

            // 2. Query remote store sales from BC
            var companyId = await _settings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId))
            {
                return new StoreSuspendsResult(localSuspends, "Back Office company is not configured.");
            }

            try
            {
                var sinceUtc = todayLocalStartUtc;
                // Asks only for suspends since the start of today's local day; the per-row checks
                // below narrow this further.
                var remoteResult = await _api.GetStoreSuspendedSalesAsync(companyId, storeId, sinceUtc);

                // A failed call or null data keeps the local list; BcOperatorReason.For chooses
                // the operator text from the result, with the given sentence passed in as the
                // fallback.
                if (!remoteResult.Success || remoteResult.Data == null)
                {
                    _logger.LogWarning("Suspended sales read from BC failed for store {StoreId}: HTTP {Status} {Detail}",
                        storeId, remoteResult.StatusCode, remoteResult.ErrorMessage);
                    return new StoreSuspendsResult(localSuspends, BcOperatorReason.For(
                        remoteResult,
                        "Business Central could not be reached right now. Only transactions saved on this till are shown. If this keeps happening, contact your administrator."));
                }

                var remoteSuspends = remoteResult.Data;

                // All three indexes compare case-insensitively, so "s-001" and "S-001" count as
                // the same document.
                var localDocNos = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var localSuspendIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var localIdempotencyKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var merged = new List<SuspendedSaleSummary>();

                // Build index of local suspensions by document number and id
                foreach (var local in localSales)
                {
                    // Values are trimmed before indexing because remote document numbers are
                    // trimmed before lookup too.
                    var docNo = local.DocumentNo?.Trim();
                    var sid = local.SuspendId?.Trim();
                    if (!string.IsNullOrEmpty(docNo)) localDocNos.Add(docNo);
                    if (!string.IsNullOrEmpty(sid)) localSuspendIds.Add(sid);
                    if (!string.IsNullOrEmpty(local.IdempotencyKey)) localIdempotencyKeys.Add(local.IdempotencyKey.Trim());

                    staffMap.TryGetValue(local.OriginalStaffId, out var staffName);
                    merged.Add(new SuspendedSaleSummary(
                        local.SuspendId ?? string.Empty,
                        local.OriginalStaffId,
                        staffName ?? $"Staff {local.OriginalStaffId}",
                        local.SuspendedAt,
                        local.ExpiresAt,
                        local.LineCount,
                        local.AmountInclTax,
                        local.CustomerName,
                        local.Comment,
                        local.DocumentNo));
                }

                // 3. Reconcile remote and local.
                // A sale recalled on another register is no longer returned by the server, while this
                // till's local copy would still say Active. A local row whose document is still listed
                // remotely stays; one whose listing is gone was resumed elsewhere and is removed, unless
                // it was never pushed (the server cannot have seen it). Remote rows are presented under
                // the "BC:" form, so matching includes that form to avoid two rows for one sale.
                var remoteActive = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // Each remote row is skipped if it has no document number or fails the date
                // checks, recorded in remoteActive otherwise, and added to the list only when no
                // local row matches it.
                foreach (var r in remoteSuspends)
                {
                    var remoteDocNo = r.DocumentNo?.Trim();
                    if (string.IsNullOrEmpty(remoteDocNo)) continue;

                    // The checks skip a row created 24 hours or more ago, before today's local
                    // start, or on an earlier local calendar date; any one of them is enough.
                    var createdUtc = r.SystemCreatedAt;
                    // Remote rows get midnight UTC after their creation date as expiry; a sale
                    // created at 15:00 UTC shows an expiry of 00:00 UTC the next day, which is a
                    // UTC day, not the POS local day.
                    var boundaryUtc = createdUtc.Date.AddDays(1);

                    // Only show remote suspends created today
                    if (createdUtc.AddHours(24) <= nowUtc ||
                        createdUtc < todayLocalStartUtc ||           // Created before today's local start
                        createdUtc.ToLocalTime().Date < DateTime.Today) // Created yesterday or earlier (local time)
                        continue;

                    // Recorded before the duplicate test, so a remote row that matches a local one
                    // still marks that local row as present on the server.
                    remoteActive.Add(remoteDocNo);

                    // A remote document number counts as a duplicate if it equals a local document
                    // number, a local suspend id, or a local id of the form "BC:{docNo}".
                    var isDuplicate = localDocNos.Contains(remoteDocNo) || localSuspendIds.Contains(remoteDocNo) || localSuspendIds.Contains("BC:" + remoteDocNo);
                    if (r.ClientIdempotencyKey.HasValue && localIdempotencyKeys.Contains(r.ClientIdempotencyKey.Value.ToString("D")))
                    {
                        // A remote suspend whose client idempotency key matches one this till created
                        // is this till's own transaction echoed back under "BC:{docNo}"; skip it so one
                        // suspension is not shown twice.
                        isDuplicate = true;
                    }

                    if (!isDuplicate)
                    {
                        // Added to the indexes so a second remote row with the same document
                        // number in one listing is not shown twice.
                        localDocNos.Add(remoteDocNo);
                        localSuspendIds.Add("BC:" + remoteDocNo);

                        // Name order: the server's staff name, then the local staff table by id,
                        // then "Staff {id}".
                        var staffName = r.StaffName;
                        if (string.IsNullOrEmpty(staffName))
                        {
                            staffMap.TryGetValue(r.StaffId, out staffName);
                        }
                        var staffDisplay = staffName ?? $"Staff {r.StaffId}";

                        // Remote rows use "BC:{docNo}" as their id; RecallAsync and DeleteAsync
                        // recognise this prefix and strip it. A missing line count shows as 0.
                        merged.Add(new SuspendedSaleSummary(
                            $"BC:{remoteDocNo}",
                            r.StaffId,
                            staffDisplay,
                            r.SystemCreatedAt,
                            boundaryUtc,
                            r.LineCount ?? 0,
                            r.AmountInclTax,
                            r.SellToCustomerName,
                            r.Comments,
                            remoteDocNo));
                    }
                }

                // Set when at least one local row is queued for deletion, so the context is saved
                // once after the loop.
                var removedResumed = false;
                // Local rows with a blank document number are never reconciled. A remote row
                // skipped by the date checks is not in remoteActive, so its local counterpart is
                // treated as gone.
                foreach (var local in localSales)
                {
                    var doc = local.DocumentNo?.Trim();
                    var localSuspendId = local.SuspendId;
                    if (string.IsNullOrEmpty(doc) || remoteActive.Contains(doc)) continue;

                    if (local.PushedToRemote)
                    {
                        // Only queued here on the tracked entity; the summary with the same
                        // SuspendId is dropped from the merged list at once.
                        _db.SuspendedSales.Remove(local);
                        merged.RemoveAll(m => m.SuspendId == local.SuspendId);
                        removedResumed = true;
                    }
                    else
                    {
                        // Not yet pushed to BC, so the server knows nothing about it. Try to push it
                        // in the background now, and whether that succeeds or not, keep the Active row.
                        _ = Task.Run(async () =>
                        {
                            try
                            {
                                // With a scope factory the row is reloaded in a fresh scope, since
                                // a DbContext cannot be used from two threads and the request's
                                // context may be gone when the task runs; it is pushed only if
                                // still Active.
                                if (_scopeFactory != null)
                                {
                                    using var scope = _scopeFactory.CreateScope();
                                    var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
                                    var pushService = scope.ServiceProvider.GetRequiredService<ISuspendPushService>();
                                    
                                    var scopedSuspended = await db.SuspendedSales
                                        .Include(s => s.Lines)
                                        .FirstOrDefaultAsync(s => s.SuspendId == localSuspendId);
                                    if (scopedSuspended != null && scopedSuspended.Status == SuspendStatus.Active)
                                    {
                                        await pushService.TryPushAsync(scopedSuspended);
                                    }
                                }
                                else
                                {
                                    // Without a scope factory the injected push service receives
                                    // the entity already loaded by this request.
                                    await _suspendPushService.TryPushAsync(local);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Retry failures are only logged; the caller already has its
                                // result and keeps the local row either way.
                                _logger.LogWarning(ex, "Background retry push failed for suspend {DocNo}", doc);
                            }
                        });
                    }
                }

                // A failed save is logged only; the returned list already lacks the removed rows,
                // which stay in the database until a later pass removes them.
                if (removedResumed)
                {
                    try
                    {
                        await _db.SaveChangesAsync();
                    }
                    catch (Exception ex)
                    {
                        _logger.LogWarning(ex, "Failed to persist remote-resumed status for local suspended sales");
                    }
                }

                // Local and remote rows are returned newest first by SuspendedAt.
                return new StoreSuspendsResult(merged.OrderByDescending(s => s.SuspendedAt).ToList(), null);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to query remote store suspended sales from BC");
                // Any exception during the remote phase, including in reconciliation, falls back
                // to the local-only list with the exception text appended.
                return new StoreSuspendsResult(localSuspends, "Unable to retrieve suspended transactions from the Back Office server: " + ex.Message + ". Only local transactions are shown.");
            }
        }

        /// <summary>
        /// Returns the recalled cart or null. A local Active row is used directly, after claiming
        /// it remotely when it was pushed; anything else, including "BC:" ids and local ids of rows
        /// not Active, goes to the server by document number.
        /// </summary>
        public async Task<RecalledSale?> RecallAsync(string suspendId, int recallingStaffId)
        {
            // Try local first. When online and already pushed, claim the sale in BC to prevent double-recall across tills.
            if (!suspendId.StartsWith("BC:", StringComparison.OrdinalIgnoreCase))
            {
                // Lines are loaded in LineNo order so the rebuilt cart keeps the original
                // sequence.
                var suspended = await _db.SuspendedSales
                    .Include(s => s.Lines.OrderBy(l => l.LineNo))
                    .FirstOrDefaultAsync(s => s.SuspendId == suspendId);

                // A row that is missing or not Active falls through to the remote path below, with
                // suspendId itself used as the document number.
                if (suspended != null && suspended.Status == SuspendStatus.Active)
                {
                    // Attempt to claim/release in BC if online and it has a DocumentNo
                    if (_connectivity.IsOnline && !string.IsNullOrEmpty(suspended.DocumentNo) && suspended.PushedToRemote)
                    {
                        try
                        {
                            // A null result means no company is configured; the recall then
                            // proceeds locally.
                            var resumeResult = await CallResumeRemoteWithFallbackAsync(suspended.StoreId, suspended.DocumentNo!, recallingStaffId);

                            if (resumeResult != null && !resumeResult.Success)
                            {
                                var reason = resumeResult.ErrorMessage ?? resumeResult.Data?.Reason ?? string.Empty;
                                // The failure text is matched by substring. Any of these phrases
                                // means another till already took the sale, so the local copy is
                                // deleted and null returned.
                                if (reason.Contains("no longer available", StringComparison.OrdinalIgnoreCase) ||
                                    reason.Contains("not available", StringComparison.OrdinalIgnoreCase) ||
                                    reason.Contains("already claimed", StringComparison.OrdinalIgnoreCase) ||
                                    reason.Contains("already resumed", StringComparison.OrdinalIgnoreCase))
                                {
                                    _logger.LogWarning("Remote claim in BC failed for local recall {DocNo}: {Reason}. Transaction already claimed or unavailable.", suspended.DocumentNo, reason);
                                    _db.SuspendedSales.Remove(suspended);
                                    await _db.SaveChangesAsync();
                                    return null;
                                }
                                // Other remote failures, and any exception below, do not block the
                                // local recall.
                                _logger.LogInformation("Remote release in BC failed non-critically for local recall {DocNo}: {Reason}. Proceeding with local recall.", suspended.DocumentNo, reason);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.LogWarning(ex, "Exception releasing remote suspend in BC for local recall {DocNo}", suspended.DocumentNo);
                        }
                    }

                    // Rebuilt from the stored raw inputs, including reason codes, override staff,
                    // variant, pack size and price basis, so the cart reprices as it was
                    // suspended.
                    var recalledSale = new RecalledSale(
                        suspended.SuspendId,
                        suspended.TransactionDiscountPct,
                        suspended.TransactionDiscountAmount,
                        suspended.TransactionDiscountReasonCode,
                        suspended.TransactionDiscountOverrideStaffId,
                        suspended.Lines.Select(l => new RecalledSaleLineDto(
                            l.LineNo, l.ItemNo, l.Description, l.UnitOfMeasure, l.Quantity,
                            l.UnitPriceExclTax, l.TaxRate, l.LineDiscountPct, l.LineDiscountAmount,
                            l.LineDiscountReasonCode, l.LineDiscountOverrideStaffId, l.VariantCode,
                            l.QtyPerUom, l.UomPriceBasis)).ToList(),
                        suspended.CustomerNo,
                        suspended.CustomerName,
                        suspended.Comment,
                        suspended.DocumentNo,
                        suspended.SalesPersonCode,
                        suspended.SalesPersonName);

                    // Recall consumes the suspend: the row and its lines are deleted, not marked,
                    // so it cannot be recalled twice from this till.
                    _db.SuspendedSales.Remove(suspended);
                    await _db.SaveChangesAsync();

                    _logger.LogInformation("Recalled and removed local suspend {SuspendId} originally by {OriginalStaffId}, now by {RecallingStaffId}",
                        suspendId, suspended.OriginalStaffId, recallingStaffId);

                    return recalledSale;
                }
            }

            // Cross-till or remote suspend: fetch lines from server
            var docNo = suspendId.StartsWith("BC:", StringComparison.OrdinalIgnoreCase)
                ? suspendId.Substring(3)
                : suspendId;

            // Offline, a remote suspend cannot be fetched, so null is returned; this also covers a
            // local id whose row was not Active.
            if (!_connectivity.IsOnline)
            {
                return null;
            }

            // Store id comes from this device's registered store via "pos.deviceId", else the
            // first store row, else an empty string.
            var storeIdStr = string.Empty;
            var deviceId = await _settings.GetAsync("pos.deviceId");
            if (!string.IsNullOrEmpty(deviceId))
            {
                storeIdStr = await _db.PosDevices
                    .Where(d => d.DeviceId == deviceId)
                    .Select(d => d.StoreId)
                    .FirstOrDefaultAsync() ?? string.Empty;
            }
            if (string.IsNullOrEmpty(storeIdStr))
            {
                storeIdStr = await _db.Stores
                    .Select(s => s.Id)
                    .FirstOrDefaultAsync() ?? string.Empty;
            }

            try
            {
                // This resume call both claims the sale on the server and returns its lines; staff
                // id is the recalling clerk.
                var remoteResult = await CallResumeRemoteWithFallbackAsync(storeIdStr, docNo, recallingStaffId);

                // Failure, a missing result (no company configured), or a result with no lines all
                // end in null.
                if (remoteResult == null || !remoteResult.Success || remoteResult.Data?.Lines == null || remoteResult.Data.Lines.Count == 0)
                {
                    _logger.LogWarning("Remote recall failed for {DocNo}: {Reason}", docNo, remoteResult?.ErrorMessage ?? remoteResult?.Data?.Reason);

                    // The local copy is deleted only on an explicit not-found status; a transport
                    // failure leaves it in place.
                    if (IsRemoteNotFound(remoteResult))
                    {
                        // Matches a local row by document number or by suspend id, since docNo may
                        // be either.
                        var staleLocal = await _db.SuspendedSales
                            .FirstOrDefaultAsync(s => s.DocumentNo == docNo || s.SuspendId == docNo);
                        if (staleLocal != null)
                        {
                            _db.SuspendedSales.Remove(staleLocal);
                            await _db.SaveChangesAsync();
                        }
                    }
                    return null;
                }

                // After a successful remote recall the local copy, if any, is deleted so the sale
                // does not reappear in the list.
                var localRow = await _db.SuspendedSales
                    .FirstOrDefaultAsync(s => s.DocumentNo == docNo || s.SuspendId == docNo);
                if (localRow != null)
                {
                    _db.SuspendedSales.Remove(localRow);
                    await _db.SaveChangesAsync();
                }

                var data = remoteResult.Data;
                // Remote lines carry no reason codes, override staff or price basis, so those are
                // null; a variant of "NA" becomes null and a non-positive pack size becomes 1.
                var lines = data.Lines.Select(l => new RecalledSaleLineDto(
                    l.LineNo,
                    l.ItemNo,
                    l.Description,
                    l.UnitOfMeasure,
                    l.Quantity,
                    l.UnitPriceExclTax,
                    l.TaxRate,
                    l.LineDiscountPct,
                    l.LineDiscountAmount,
                    null,
                    null,
                    string.Equals(l.VariantCode, "NA", StringComparison.OrdinalIgnoreCase) ? null : l.VariantCode,
                    l.QtyPerUom <= 0 ? 1m : l.QtyPerUom,
                    null)).ToList();

                // The server's document number, or the requested one, serves as both suspend id
                // and document number; transaction reason code, override staff and sales person
                // are not returned remotely and stay null.
                return new RecalledSale(
                    data.DocumentNo ?? docNo,
                    data.TransactionDiscountPct,
                    data.TransactionDiscountAmount,
                    null,
                    null,
                    lines,
                    data.CustomerNo,
                    data.CustomerName,
                    data.Comment,
                    data.DocumentNo ?? docNo,
                    null,
                    null);
            }
            catch (Exception ex)
            {
                // Exceptions end in null after an error log, so callers only ever see null for any
                // failed remote recall.
                _logger.LogError(ex, "Exception during remote recall of {DocNo}", docNo);
                return null;
            }
        }

        /// <summary>
        /// Only a local Active row can be cancelled; an unknown id, a "BC:" id or a non-Active row
        /// returns false without touching the server.
        /// </summary>
        public async Task<bool> CancelSuspendAsync(string suspendId)
        {
            var suspended = await _db.SuspendedSales
                .FirstOrDefaultAsync(s => s.SuspendId == suspendId);

            if (suspended == null || suspended.Status != SuspendStatus.Active)
            {
                return false;
            }

            // Deleted locally before the remote step, so the cancel stands even if the server
            // cannot be reached.
            _db.SuspendedSales.Remove(suspended);
            await _db.SaveChangesAsync();

            // The server is sent a resume with staff id 0 for the sale's store; its result is
            // discarded and a failure is only logged, so the method still returns true.
            if (_connectivity.IsOnline && !string.IsNullOrEmpty(suspended.DocumentNo))
            {
                try
                {
                    _ = await CallResumeRemoteWithFallbackAsync(suspended.StoreId, suspended.DocumentNo!, 0);
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Failed to cancel remote suspend {DocNo}", suspended.DocumentNo);
                }
            }

            return true;
        }

        /// <summary>
        /// Deletes Active suspends for a store, for one clerk when staffId is given. Online, each
        /// local document and each listed remote document gets a resume with staff id 0; local rows
        /// are deleted at the end whatever the server answered.
        /// </summary>
        public async Task DeleteAllActiveAsync(string storeId, int? staffId = null)
        {
            var suspendedSales = await _db.SuspendedSales
                .Where(x => x.StoreId == storeId &&
                            x.Status == SuspendStatus.Active &&
                            (!staffId.HasValue || x.OriginalStaffId == staffId.Value))
                .ToListAsync();

            // Offline, nothing is sent to the server and only the local rows are deleted.
            if (_connectivity.IsOnline)
            {
                // 1. Cancel/delete the local suspends on the remote server
                foreach (var sale in suspendedSales.Where(s => !string.IsNullOrEmpty(s.DocumentNo)))
                {
                    try
                    {
                        // Each failure is caught per sale so one bad document does not stop the
                        // rest.
                        _ = await CallResumeRemoteWithFallbackAsync(storeId, sale.DocumentNo!, 0);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogWarning(ex, "Failed to remote-cancel suspended sale {DocNo}", sale.DocumentNo);
                    }
                }

                // 2. Query remote store sales from BC and delete all active remote suspends
                var companyId = await _settings.GetAsync("bc.selectedCompanyId");
                // Without a configured company id the remote listing is skipped, though step 1 may
                // still have reached the server via the company name.
                if (!string.IsNullOrEmpty(companyId))
                {
                    try
                    {
                        var todayLocalStartUtc = LocalDayStartUtc();
                        // Lists remote suspends since today's local start, then applies the same
                        // staff filter; a document already handled in step 1 is sent a second
                        // resume here.
                        var remoteResult = await _api.GetStoreSuspendedSalesAsync(companyId, storeId, todayLocalStartUtc);
                        if (remoteResult.Success && remoteResult.Data != null)
                        {
                            var filteredSuspends = remoteResult.Data.Where(r => !staffId.HasValue || r.StaffId == staffId.Value);
                            foreach (var remoteSale in filteredSuspends)
                            {
                                if (!string.IsNullOrEmpty(remoteSale.DocumentNo))
                                {
                                    try
                                    {
                                        _ = await CallResumeRemoteWithFallbackAsync(storeId, remoteSale.DocumentNo!, 0);
                                    }
                                    catch (Exception ex)
                                    {
                                        _logger.LogWarning(ex, "Failed to remote-cancel BC suspended sale {DocNo}", remoteSale.DocumentNo);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogWarning(ex, "Failed to query and remote-cancel store suspended sales from BC");
                    }
                }
            }

            // 3. Delete all locally
            if (suspendedSales.Count > 0)
            {
                // Removed in one save, and only when there is something to remove.
                _db.SuspendedSales.RemoveRange(suspendedSales);
                await _db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Same merge as GetStoreSuspendsAsync but as DTOs with an optional staff filter. It never
        /// deletes local rows or starts retry pushes, and every failure silently returns the local
        /// list.
        /// </summary>
        public async Task<List<SuspendedTransactionDto>> GetActiveTransactionsAsync(string storeId, int? staffId = null)
        {
            await ExpireOldSuspendsAsync();

            var nowUtc = DateTime.UtcNow;
            // Computes the same value as LocalDayStartUtc, inline.
            var todayLocalStartUtc = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Local).ToUniversalTime();
            var localSales = await _db.SuspendedSales
                .Where(x => x.StoreId == storeId &&
                            x.Status == SuspendStatus.Active &&
                            (!staffId.HasValue || x.OriginalStaffId == staffId.Value) &&
                            x.ExpiresAt > nowUtc &&
                            x.SuspendedAt >= todayLocalStartUtc)
                .OrderByDescending(x => x.SuspendedAt)
                .ToListAsync();

            // A local row without a document number shows its suspend id in DocumentNo.
            var result = localSales.Select(x => new SuspendedTransactionDto
            {
                SuspendId = x.SuspendId,
                DocumentNo = string.IsNullOrWhiteSpace(x.DocumentNo) ? x.SuspendId : x.DocumentNo!,
                CustomerName = x.CustomerName,
                Comment = x.Comment,
                StaffId = x.OriginalStaffId,
                Amount = x.AmountInclTax,
                SuspendedAt = x.SuspendedAt,
                LineCount = x.LineCount
            }).ToList();

            if (!_connectivity.IsOnline)
            {
                return result;
            }

            var companyId = await _settings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId))
            {
                return result;
            }

            try
            {
                var sinceUtc = LocalDayStartUtc();
                var remoteResult = await _api.GetStoreSuspendedSalesAsync(companyId, storeId, sinceUtc);

                if (!remoteResult.Success || remoteResult.Data == null) return result;

                var remoteSuspends = remoteResult.Data;

                var localDocNos = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var localSuspendIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var localIdempotencyKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var merged = new List<SuspendedTransactionDto>();

                foreach (var local in localSales)
                {
                    var docNo = local.DocumentNo?.Trim();
                    var sid = local.SuspendId?.Trim();
                    if (!string.IsNullOrEmpty(docNo)) localDocNos.Add(docNo);
                    if (!string.IsNullOrEmpty(sid)) localSuspendIds.Add(sid);
                    if (!string.IsNullOrEmpty(local.IdempotencyKey)) localIdempotencyKeys.Add(local.IdempotencyKey.Trim());

                    merged.Add(new SuspendedTransactionDto
                    {
                        SuspendId = local.SuspendId ?? string.Empty,
                        DocumentNo = string.IsNullOrWhiteSpace(local.DocumentNo) ? (local.SuspendId ?? string.Empty) : local.DocumentNo!,
                        CustomerName = local.CustomerName,
                        Comment = local.Comment,
                        StaffId = local.OriginalStaffId,
                        Amount = local.AmountInclTax,
                        SuspendedAt = local.SuspendedAt,
                        LineCount = local.LineCount
                    });
                }

                foreach (var r in remoteSuspends)
                {
                    var remoteDocNo = r.DocumentNo?.Trim();
                    if (string.IsNullOrEmpty(remoteDocNo)) continue;

                    // The staff filter is applied to remote rows here, as the query above did for
                    // local rows.
                    if (staffId.HasValue && r.StaffId != staffId.Value) continue;

                    var createdUtc = r.SystemCreatedAt;

                    // Same three date checks as in GetStoreSuspendsAsync; any one of them skips
                    // the row.
                    if (createdUtc.AddHours(24) <= nowUtc ||
                        createdUtc < todayLocalStartUtc ||           // Created before today's local start
                        createdUtc.ToLocalTime().Date < DateTime.Today) // Created yesterday or earlier (local time)
                        continue;

                    if (r.ClientIdempotencyKey.HasValue && localIdempotencyKeys.Contains(r.ClientIdempotencyKey.Value.ToString("D")))
                    {
                        // Echo of a transaction this till suspended (see GetStoreSuspendsAsync).
                        continue;
                    }

                    // Same duplicate test as the summary list: a local document number, a local
                    // suspend id, or a "BC:" id.
                    if (!localDocNos.Contains(remoteDocNo) && !localSuspendIds.Contains(remoteDocNo) && !localSuspendIds.Contains("BC:" + remoteDocNo))
                    {
                        localDocNos.Add(remoteDocNo);
                        localSuspendIds.Add("BC:" + remoteDocNo);

                        merged.Add(new SuspendedTransactionDto
                        {
                            SuspendId = "BC:" + remoteDocNo,
                            DocumentNo = remoteDocNo,
                            CustomerName = r.SellToCustomerName,
                            Comment = r.Comments,
                            StaffId = r.StaffId,
                            Amount = r.AmountInclTax,
                            SuspendedAt = r.SystemCreatedAt,
                            LineCount = r.LineCount ?? 0
                        });
                    }
                }

                // Newest first, like the summary list.
                return merged.OrderByDescending(s => s.SuspendedAt).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to query remote suspended transactions from BC");
                return result;
            }
        }

        /// <summary>
        /// Removes at most one local row and, when online, sends a resume with staff id 0 for the
        /// document. Always returns true, whether or not anything was found or the server answered.
        /// </summary>
        public async Task<bool> DeleteAsync(string suspendId)
        {
            // A "BC:" prefix is stripped; a plain id is used as the document number unchanged.
            var targetDocNo = suspendId.StartsWith("BC:", StringComparison.OrdinalIgnoreCase)
                ? suspendId.Substring(3)
                : suspendId;

            // Matches by suspend id, by the raw id as a document number, or by the stripped
            // document number.
            var local = await _db.SuspendedSales
                .FirstOrDefaultAsync(x => x.SuspendId == suspendId || x.DocumentNo == suspendId || x.DocumentNo == targetDocNo);
            if (local != null)
            {
                _db.SuspendedSales.Remove(local);
                await _db.SaveChangesAsync();
            }

            if (_connectivity.IsOnline)
            {
                // The store id for the remote call comes from device settings or the first store,
                // not from the deleted row, which may not exist.
                var storeIdStr = string.Empty;
                var deviceId = await _settings.GetAsync("pos.deviceId");
                if (!string.IsNullOrEmpty(deviceId))
                {
                    storeIdStr = await _db.PosDevices
                        .Where(d => d.DeviceId == deviceId)
                        .Select(d => d.StoreId)
                        .FirstOrDefaultAsync() ?? string.Empty;
                }
                if (string.IsNullOrEmpty(storeIdStr))
                {
                    storeIdStr = await _db.Stores
                        .Select(s => s.Id)
                        .FirstOrDefaultAsync() ?? string.Empty;
                }

                try
                {
                    _ = await CallResumeRemoteWithFallbackAsync(storeIdStr, targetDocNo, 0);
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Failed to remote-delete suspended sale {DocNo} in BC", targetDocNo);
                }
            }

            return true;
        }

        /// <summary>
        /// Marks every Active row whose ExpiresAt has passed as Expired rather than deleting it,
        /// stamps SystemModifiedAt, and returns how many changed; saves only when there was at
        /// least one.
        /// </summary>
        public async Task<int> ExpireOldSuspendsAsync()
        {
            var now = DateTime.UtcNow;
            var expired = await _db.SuspendedSales
                .Where(s => s.Status == SuspendStatus.Active && s.ExpiresAt <= now)
                .ToListAsync();
            foreach (var sale in expired)
            {
                sale.Status = SuspendStatus.Expired;
                sale.SystemModifiedAt = now;
            }
            if (expired.Count > 0)
            {
                await _db.SaveChangesAsync();
                _logger.LogInformation("Expired {Count} suspended sale(s) past their expiry.", expired.Count);
            }
            return expired.Count;
        }

        /// <summary>
        /// Sends a resume for one document using company name first, then company id. Returns null
        /// when neither setting is set, and lets exceptions from the API client reach the caller.
        /// </summary>
        private async Task<BcApiResult<BcResumeResultDto>?> CallResumeRemoteWithFallbackAsync(string storeId, string docNo, int staffId)
        {
            var companyId = await _settings.GetAsync("bc.selectedCompanyId");
            var companyName = await _settings.GetAsync("bc.selectedCompanyName");

            if (string.IsNullOrEmpty(companyId) && string.IsNullOrEmpty(companyName))
            {
                return null;
            }

            // Name wins over id. The fallback is the id only when both are set and differ ignoring
            // case; with only an id set there is no fallback.
            var primaryCompany = !string.IsNullOrWhiteSpace(companyName) ? companyName : companyId!;
            var fallbackCompany = !string.IsNullOrWhiteSpace(companyName) &&
                                  !companyName.Equals(companyId, StringComparison.OrdinalIgnoreCase) &&
                                  !string.IsNullOrWhiteSpace(companyId)
                                    ? companyId
                                    : null;

            var result = await _api.ResumeRemoteSuspendAsync(primaryCompany!, storeId, docNo, staffId);

            if (!result.Success)
            {
                // Only a 404 triggers the fallback; any other failure, or a 404 without a
                // fallback, is returned as is.
                if (result.StatusCode == 404 && fallbackCompany != null)
                {
                    _logger.LogInformation("Remote suspend action with '{Primary}' returned 404, attempting fallback with '{Fallback}'",
                        primaryCompany, fallbackCompany);
                    result = await _api.ResumeRemoteSuspendAsync(fallbackCompany!, storeId, docNo, staffId);
                }
            }

            return result;
        }

        /// <summary>
        /// Start of the current calendar day in the POS time zone, expressed in UTC. Suspends
        /// live until midnight of the POS calendar day.
        /// </summary>
        internal static DateTime LocalDayStartUtc()
            => DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Local).ToUniversalTime();

        /// <summary>
        /// True when Business Central reports the sale gone. A transport failure also reads as
        /// failure but must never drive a local delete -- it only proves BC did not answer.
        /// </summary>
        internal static bool IsRemoteNotFound(BcApiResult<BcResumeResultDto>? result)
            => result != null && !result.Success && result.ErrorMessage == null
                && string.Equals(result.Data?.Status, "not-found", StringComparison.OrdinalIgnoreCase);
    }
}
