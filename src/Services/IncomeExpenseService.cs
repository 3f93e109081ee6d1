#nullable enable

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;

namespace BRARATIA.App.Services
{
    public class IncomeExpenseService : IIncomeExpenseService
    {
        private readonly BraratiaDbContext _db;
        private readonly IBcApiClient _apiClient;
        private readonly ILocalSettingsService _localSettings;
        private readonly IIncomeExpensePushService _pushService;
        private readonly ILogger<IncomeExpenseService> _logger;

        public IncomeExpenseService(
            BraratiaDbContext db,
            IBcApiClient apiClient,
            ILocalSettingsService localSettings,
            IIncomeExpensePushService pushService,
            ILogger<IncomeExpenseService> logger)
        {
            _db = db;
            _apiClient = apiClient;
            _localSettings = localSettings;
            _pushService = pushService;
            _logger = logger;
        }

        public async Task<IReadOnlyList<IncomeExpenseAccount>> GetAccountsAsync(string storeId, CancellationToken ct = default)
        {
            if (string.IsNullOrEmpty(storeId)) return Array.Empty<IncomeExpenseAccount>();
            
            // Normalize store IDs to uppercase for comparison against database
            string normalizedId = storeId.Trim().ToUpperInvariant();
            string hyphenatedId = normalizedId.Replace(" ", "-");
            string spacedId = normalizedId.Replace("-", " ");
            
            // Matches the stored id in three spellings after trimming and upper-casing, so "main
            // store", "MAIN-STORE" and "Main Store" all find the same rows. An empty or null id
            // returns an empty list rather than throwing.
            return await _db.IncomeExpenseAccounts
                .Where(x => x.StoreId.ToUpper() == normalizedId || x.StoreId.ToUpper() == hyphenatedId || x.StoreId.ToUpper() == spacedId)
                .OrderBy(x => x.Name)
                .ToListAsync(ct);
        }

        public async Task<IncomeExpensePostResult> PostTransactionAsync(string storeId, int staffId, string deviceId, string reasonCode, decimal amount, string notes, string? shiftId = null, string? drawerId = null, string? type = null, CancellationToken ct = default)
        {
            // The real cash tender code (per the store), so the BC payment doc lands against cash
            // rather than guessing a currency code from the account number.
            string cashCode = await ResolveCashCodeAsync(storeId);

            var companyId = await _localSettings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId) || string.IsNullOrEmpty(storeId) || string.IsNullOrEmpty(deviceId))
            {
                throw new InvalidOperationException("Missing POS context required to post transaction.");
            }

            // When shiftId is null this matches only shifts whose ShiftId or BcShiftCode is null,
            // so posting without a shift may still pick up such a row's code.
            var shiftNo = await _db.Shifts.Where(s => s.ShiftId == shiftId || s.BcShiftCode == shiftId)
                                     .Select(s => s.BcShiftCode)
                                     .FirstOrDefaultAsync(ct);

            // A shift that exists locally but has no Business Central code is refused here, before
            // anything is sent. Without a shift the request goes out with an empty shift number.
            if (!string.IsNullOrEmpty(shiftId) && string.IsNullOrEmpty(shiftNo))
            {
                _logger.LogWarning("Income/expense refused locally: shift {ShiftId} has no Business Central shift number yet.", shiftId);
                return new IncomeExpensePostResult(null, "rejected",
                    BcOperatorReason.ShiftNotRegisteredYet("entry"));
            }

            // Unlike the account list and the offline path, this lookup compares the store id
            // exactly, so a differently spelled store id finds no account and falls back to the
            // reason code and the type argument.
            var account = await _db.IncomeExpenseAccounts
                .FirstOrDefaultAsync(x => x.StoreId == storeId && x.ReasonCode == reasonCode, ct);

            // The UI decides Income vs Expense by which mode the user raised; never guess it from
            // the account number.
            bool isExpense = string.Equals(type, IncomeExpenseType.Expense.ToString(), StringComparison.OrdinalIgnoreCase)
                || account?.Type == IncomeExpenseType.Expense;
            string docType = isExpense ? IncomeExpenseType.Expense.ToString() : IncomeExpenseType.Income.ToString();

            // Non-sale documents share one range with the fiscal series, so refuse rather than
            // clash with a receipt on this till.
            var seriesBlocked = TillReadinessService.SeriesBlock(
                await _db.Stores.AsNoTracking().FirstOrDefaultAsync(s => s.Id == storeId, ct),
                storeId,
                isExpense ? TillSeriesAction.Expense : TillSeriesAction.Income);
            // A blocked series returns "rejected" without throwing and before any key is made or
            // request sent, so nothing is stored locally.
            if (seriesBlocked != null)
            {
                _logger.LogWarning("Income/expense refused locally for store {StoreId}: {Reason}", storeId, seriesBlocked);
                return new IncomeExpensePostResult(null, "rejected", seriesBlocked);
            }

            // Generate a shared key for idempotency across local state and BC
            var clientKey = Guid.NewGuid();
            var request = new IncomeExpenseRequest(
                clientKey,
                reasonCode,
                amount,
                notes,
                shiftNo ?? string.Empty,
                drawerId ?? string.Empty
            );
            var result = await _apiClient.PostIncomeExpenseAsync(companyId, storeId, staffId, deviceId, request, ct);
            // An undelivered post saves nothing locally; the operator retries, and a retry gets a
            // new client key.
            if (!result.Success || result.Data is null)
            {
                _logger.LogError("Income/expense post undelivered: HTTP {Status} {Detail}", result.StatusCode, result.ErrorMessage);
                return new IncomeExpensePostResult(null, "error",
                    BcOperatorReason.For(result, BcOperatorReason.TryAgain("entry")));
            }

            // Keep a local record of the accepted cash movement for the shift's reports.
            var entryNow = DateTime.Now;
            // A delivered response can still carry ErrorText; then no local entry or staged
            // operation is written and the response goes back to the caller as is.
            if (string.IsNullOrEmpty(result.Data.ErrorText))
            {
                // Marked SyncedToBC because the back office already holds it; the push service
                // should not resend it. The amount sign follows the document type, so an expense
                // of 25 or -25 is stored as -25.
                _db.LocalDrawerEntries.Add(new LocalDrawerEntry
                {
                    ShiftNo = shiftId ?? string.Empty,
                    DrawerId = drawerId ?? string.Empty,
                    DocumentType = docType,
                    Description = account?.Name ?? reasonCode,
                    PaymentMethod = cashCode,
                    Amount = isExpense ? -Math.Abs(amount) : Math.Abs(amount),
                    PostingDate = entryNow.ToString("yyyy-MM-dd"),
                    PostingTime = entryNow.ToString("HH:mm:ss"),
                    StaffId = staffId,
                    StoreId = storeId,
                    ReasonCode = reasonCode,
                    Comment = notes ?? string.Empty,
                    SyncedToBC = true,
                    IdempotencyKey = request.ClientKey.ToString(),
                    CreatedAt = DateTime.UtcNow
                });

                // Saved before the staged operation is recorded; if recording fails, the drawer
                // entry stays saved.
                await _db.SaveChangesAsync(ct);

                // Track the accepted movement in the shift's staged operations; the idempotency key
                // rides along with it.
                await StagedOperations.RecordAsync(
                    _db, "CashEntry", docType, request.ClientKey, reasonCode, amount, ct);
            }

            return result.Data;
        }

        /// <summary>
        /// Always saves first and returns "Success" with the local key, whether or not the
        /// immediate push gets through; entries not yet pushed stay with SyncedToBC false.
        /// </summary>
        public async Task<IncomeExpensePostResult> PostTransactionOfflineAsync(string storeId, int staffId, string deviceId, string reasonCode, decimal amount, string notes, string? shiftId = null, string? drawerId = null, string? type = null, CancellationToken ct = default)
        {
            if (string.IsNullOrEmpty(storeId) || string.IsNullOrEmpty(deviceId))
            {
                throw new InvalidOperationException("Missing POS context required to post transaction.");
            }

            // The real cash tender code (per the store), so pending queue entries land against cash on sync.
            var cashCode = await ResolveCashCodeAsync(storeId);

            // The account is matched by upper-cased id or exact id, but without the hyphen and
            // space variants used by the account list.
            var normalizedStore = (storeId ?? string.Empty).Trim().ToUpperInvariant();
            var account = await _db.IncomeExpenseAccounts
                .FirstOrDefaultAsync(x => (x.StoreId.ToUpper() == normalizedStore || x.StoreId == storeId) && x.ReasonCode == reasonCode, ct);

            // The UI decides Income vs Expense by which mode the user raised; never guess it from
            // the account number.
            bool isExpense = string.Equals(type, IncomeExpenseType.Expense.ToString(), StringComparison.OrdinalIgnoreCase) ||
                             account?.Type == IncomeExpenseType.Expense;
            string docType = isExpense ? IncomeExpenseType.Expense.ToString() : IncomeExpenseType.Income.ToString();
            decimal signedAmount = isExpense ? -Math.Abs(amount) : Math.Abs(amount);

            var clientKey = Guid.NewGuid();
            // Date and time come from two separate clock reads, so near midnight the date can be
            // the earlier day paired with a time from the next.
            var date = DateTime.Today.ToString("yyyy-MM-dd");
            var time = DateTime.Now.ToString("HH:mm:ss");

            // Save locally so the entry appears instantly in the shift report.
            // `drawerId` may be null for drawerless tills; the store id is used then.
            var localEntry = new LocalDrawerEntry
            {
                ShiftNo = shiftId ?? string.Empty,
                DrawerId = drawerId ?? storeId,
                DocumentType = docType,
                Description = string.IsNullOrWhiteSpace(notes) ? (account?.Name ?? reasonCode) : notes,
                PaymentMethod = cashCode,
                Amount = signedAmount,
                PostingDate = date,
                PostingTime = time,
                StaffId = staffId,
                StoreId = storeId,
                ReasonCode = reasonCode,
                SyncedToBC = false,
                IdempotencyKey = clientKey.ToString(),
                CreatedAt = DateTime.UtcNow
            };

            _db.LocalDrawerEntries.Add(localEntry);
            await _db.SaveChangesAsync(ct);

            _logger.LogInformation("Income/Expense {DocType} entry {Id} saved locally for store {Store}, amount {Amount}",
                docType, localEntry.Id, storeId, signedAmount);

            // Runs after the save so the entry already has its Id and key; the push is given the
            // saved row.
            await _pushService.TryPushAsync(localEntry, ct);

            return new IncomeExpensePostResult(localEntry.IdempotencyKey, "Success", null);
        }

        /// <summary>
        /// Resolve the cash tender code for a store from its payment-method config, by the shared role
        /// rule. The POS would otherwise guess a currency code out of the account number and post against nothing.
        /// </summary>
        private async Task<string> ResolveCashCodeAsync(string storeId)
        {
            var methods = await _db.StorePaymentMethods.Where(m => m.StoreId == storeId)
                .Select(m => new { m.PaymentMethodCode, m.DefaultFunction })
                .ToListAsync(default);
            // Takes the first method whose default function matches the cash role; with none, the
            // code is empty and entries carry an empty payment method.
            return methods.FirstOrDefault(m => TenderRoleService.Matches(m.DefaultFunction, "Cash"))
                ?.PaymentMethodCode ?? string.Empty;
        }
    }
}
