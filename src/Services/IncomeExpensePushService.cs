/*
 * Pushes one local Income or Expense drawer entry to BC and marks it synced only when the response
 * is accepted. Checks run in order: already synced, document type, connectivity, idempotency key,
 * selected company, then the shift's BC code. Each unmet check returns quietly. Rejections and
 * exceptions are only logged, so SyncedToBC stays false and the same entry can be passed in again
 * later. IsAccepted decides what counts as success.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class IncomeExpensePushService : IIncomeExpensePushService
{
    /// <summary>
    /// Supplies both the LocalDrawerEntries rows that get updated and the Shifts rows that resolve
    /// the BC shift code.
    /// </summary>
    private readonly BraratiaDbContext _db;
    private readonly IBcApiClient _api;
    private readonly IConnectivityService _connectivity;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<IncomeExpensePushService> _logger;

    public IncomeExpensePushService(
        BraratiaDbContext db,
        IBcApiClient api,
        IConnectivityService connectivity,
        ILocalSettingsService settings,
        ILogger<IncomeExpensePushService> logger)
    {
        _db = db;
        _api = api;
        _connectivity = connectivity;
        _settings = settings;
        _logger = logger;
    }

    public async Task TryPushAsync(LocalDrawerEntry entry, CancellationToken ct = default)
    {
        try
        {
            if (entry.SyncedToBC) return;                                   // idempotent short-circuit
            // Other document types are ignored here and never marked synced.
            if (entry.DocumentType != "Income" && entry.DocumentType != "Expense") return;
            if (!_connectivity.IsOnline) return;                            // stays local-only
            if (!Guid.TryParse(entry.IdempotencyKey, out var clientKey) || clientKey == Guid.Empty)
            {
                // Mint + persist so a retry is stable.
                clientKey = Guid.NewGuid();
                entry.IdempotencyKey = clientKey.ToString();
                // The key is written through the row found by Id; if no row exists, only the
                // passed object holds it, and a freshly loaded copy would mint a different key.
                var tracked = await _db.LocalDrawerEntries.FindAsync(new object[] { entry.Id }, ct);
                if (tracked is not null) { tracked.IdempotencyKey = entry.IdempotencyKey; await _db.SaveChangesAsync(ct); }
            }

            var companyId = await _settings.GetAsync("bc.selectedCompanyId");
            // Without a selected company there is no target, so the API is never called.
            if (string.IsNullOrEmpty(companyId)) return;
            // A missing device id is sent as an empty string rather than blocking the push.
            var deviceId = await _settings.GetAsync("pos.deviceId") ?? string.Empty;

            // Post the shift's bcShiftCode. A shift without a bcShiftCode yet WAITS:
            // an empty shiftDocumentNo would otherwise post an untraceable row when the
            // shift later syncs.
            var shiftCode = await _db.Shifts
                .Where(s => s.ShiftId == entry.ShiftNo || s.BcShiftCode == entry.ShiftNo)
                .Select(s => s.BcShiftCode)
                .FirstOrDefaultAsync(ct);
            // Only entries that name a shift wait; an entry with an empty ShiftNo posts with an
            // empty shift code.
            if (!string.IsNullOrEmpty(entry.ShiftNo) && string.IsNullOrEmpty(shiftCode))
            {
                _logger.LogInformation("Income/Expense entry {Id} waiting on shift {ShiftId} to sync to BC.",
                    entry.Id, entry.ShiftNo);
                return;
            }

            // The sign is dropped, so amounts of -25.00 and 25.00 both post as 25.00.
            var req = new IncomeExpenseRequest(clientKey, entry.ReasonCode, Math.Abs(entry.Amount),
                entry.Description, shiftCode ?? string.Empty, entry.DrawerId);
            var result = await _api.PostIncomeExpenseAsync(companyId, entry.StoreId, entry.StaffId, deviceId, req, ct);

            if (IsAccepted(result))
            {
                // Marks both the stored row and the caller's object, so a repeat call returns at
                // the first check.
                var tracked = await _db.LocalDrawerEntries.FindAsync(new object[] { entry.Id }, ct);
                if (tracked is not null) { tracked.SyncedToBC = true; await _db.SaveChangesAsync(ct); }
                entry.SyncedToBC = true;
                // IsAccepted has already required non-null Data.
                _logger.LogInformation("Income/Expense entry {Id} pushed to BC (AssignedDocumentNo {DocNo}).",
                    entry.Id, result.Data!.AssignedDocumentNo);
            }
            else
            {
                // The logged reason falls back from the transport error, to the body's error text,
                // to "unknown".
                _logger.LogWarning("Income/Expense push failed for entry {Id}: {Reason}",
                    entry.Id, result.ErrorMessage ?? result.Data?.ErrorText ?? "unknown");
                // SyncedToBC stays false so a later push can retry.
            }
        }
        catch (Exception ex)
        {
            // Every exception, cancellation included, stops here, so callers never see a push
            // failure.
            _logger.LogWarning(ex, "Income/Expense push threw for entry {Id}; entry remains local-only.", entry.Id);
        }
    }

    /// <summary>Success = a body whose outcome is empty or "ok" and that has no errorText.</summary>
    internal static bool IsAccepted(BcApiResult<IncomeExpensePostResult> result) =>
        result.Success
        && result.Data is not null
        && (string.IsNullOrEmpty(result.Data.Outcome) || result.Data.Outcome.Equals("ok", StringComparison.OrdinalIgnoreCase))
        && string.IsNullOrEmpty(result.Data.ErrorText);
}
