using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Pushes a local Cash Drop / Bank Drop entry to Business Central using the
/// drawer drops endpoint. The local idempotency key is sent with the drop and
/// BC returns its own documentNo.
///
/// The shift's permanent code is resolved from the local shift row; a
/// local-only shift (BcShiftCode null) cannot be identified to BC yet, so
/// the entry stays pending and TryPushAsync reports it as waiting on the
/// shift instead of treating the situation as a failure.
/// </summary>
public class CashDropPushService : ICashDropPushService
{
    private const string SafeDropType = "Safe";
    private const string BankDropType = "Bank";
    private const string NoShiftYet = "The shift has not been registered in Business Central yet. The drop will be sent once it is.";
    private const string NoKey = "The sync key on this drop is not valid, so it cannot be sent. Contact your administrator.";
    private const string Offline = "The till is offline. The drop will be sent when the connection returns.";
    private const string UnknownReason = "Business Central did not say why the drop was refused.";

    private readonly BraratiaDbContext _db;
    private readonly IBcApiClient _api;
    private readonly IConnectivityService _connectivity;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<CashDropPushService> _logger;

    public CashDropPushService(
        BraratiaDbContext db,
        IBcApiClient api,
        IConnectivityService connectivity,
        ILocalSettingsService settings,
        ILogger<CashDropPushService> logger)
    {
        _db = db;
        _api = api;
        _connectivity = connectivity;
        _settings = settings;
        _logger = logger;
    }

    public async Task<DrawerEntryPushOutcome> TryPushAsync(LocalDrawerEntry entry, CancellationToken ct = default)
    {
        try
        {
            // The checks run in this order so an already synced entry reports success and a
            // recorded failure reports its stored error, both before the online state is
            // consulted.
            if (entry.SyncedToBC)
                return new DrawerEntryPushOutcome(true, false, null, false);

            if (entry.UploadFailedAt != null)
                return new DrawerEntryPushOutcome(false, false, entry.UploadError, false);

            // Only safe and bank drops are pushed; any other drawer entry is neither pending nor
            // an error.
            if (entry.DocumentType != "Safe Drop" && entry.DocumentType != "Bank Drop")
                return new DrawerEntryPushOutcome(false, false, null, false);

            if (!_connectivity.IsOnline)
                return new DrawerEntryPushOutcome(false, true, Offline, false);

            // An empty GUID is refused as well, since the key is what makes a resent drop
            // recognisable as the same drop.
            if (!Guid.TryParse(entry.IdempotencyKey, out var clientKey) || clientKey == Guid.Empty)
            {
                _logger.LogWarning("Cash Drop entry {Id} has no valid idempotency key; skipping push.", entry.Id);
                return new DrawerEntryPushOutcome(false, false, NoKey, false);
            }

            // Resolve the shift's code; a local-only shift waits for the shift push to finish.
            var shiftCode = await _db.Shifts
                .Where(s => s.ShiftId == entry.ShiftNo || s.BcShiftCode == entry.ShiftNo)
                .Select(s => s.BcShiftCode)
                .FirstOrDefaultAsync(ct);
            // A matched shift without a Business Central code, or no matching shift at all, is
            // reported as pending rather than failed.
            if (string.IsNullOrEmpty(shiftCode))
            {
                _logger.LogInformation("Cash Drop entry {Id} waiting on shift {ShiftId} to sync to BC.", entry.Id, entry.ShiftNo);
                return new DrawerEntryPushOutcome(false, true, NoShiftYet, false);
            }

            var companyId = await _settings.GetAsync("bc.selectedCompanyId");
            // With no company selected nothing can be posted, so the drop stays pending and the
            // operator sees the offline text.
            if (string.IsNullOrEmpty(companyId))
                return new DrawerEntryPushOutcome(false, true, Offline, false);
            var deviceId = await _settings.GetAsync("pos.deviceId") ?? string.Empty;

            var typeName = entry.DocumentType == "Safe Drop" ? SafeDropType : BankDropType;
            var result = await _api.PostCashDropAsync(
                companyId,
                entry.StoreId,
                deviceId,
                shiftCode,
                entry.StaffId,
                entry.DrawerId,
                typeName,
                entry.PaymentMethod,
                Math.Abs(entry.Amount),
                DrawerHistoryMerger.DropDescription(entry.Comment, entry.Description, entry.PaymentMethod),
                clientKey,
                ct);

            // Only an explicit "ok" status counts as accepted, in any letter case; a successful
            // call with another status falls through to the refusal handling.
            if (result.Success && result.Data is { Status: var status } accepted &&
                string.Equals(status, "ok", StringComparison.OrdinalIgnoreCase))
            {
                // Reload the entity inside this context: TryPushAsync must never
                // mark the caller's instance modified, or a later SaveChangesAsync
                // persists the whole caller object graph on the wrong connection.
                var local = await _db.LocalDrawerEntries.FindAsync(new object[] { entry.Id }, ct);
                if (local != null)
                {
                    local.SyncedToBC = true;
                    await _db.SaveChangesAsync(ct);
                }
                // The caller's copy is updated in memory only, so it matches the database without
                // being tracked by this context.
                entry.SyncedToBC = true;

                // The staged operation is recorded only after the synced flag is saved.
                await StagedOperations.RecordAsync(_db, "CashEntry", entry.DocumentType,
                    clientKey, entry.DrawerId, Math.Abs(entry.Amount), ct);

                _logger.LogInformation("Cash Drop entry {Id} pushed to BC (documentNo {DocNo}, duplicate={Dup}).",
                    entry.Id, accepted.DocumentNo, accepted.Duplicate);
                return new DrawerEntryPushOutcome(true, false, null, false);
            }

            // A result that is not a verdict is reported as undelivered with
            // the operator-facing access text.
            if (!BcOperatorReason.IsVerdict(result))
            {
                _logger.LogWarning("Cash Drop push undelivered for {Id}: HTTP {Status} {Detail}",
                    entry.Id, result.StatusCode, result.ErrorMessage);
                return new DrawerEntryPushOutcome(false, false, BcOperatorReason.AccessText(result), true);
            }
            // A refusal without a reason is logged and shown with fixed text, so the operator
            // never sees a blank message.
            var reason = BcOperatorReason.HttpVerdictReason(result)
                ?? (string.IsNullOrWhiteSpace(result.Data?.Reason) ? UnknownReason : result.Data!.Reason!);
            _logger.LogWarning("Cash Drop push refused for {Id}: {Reason}", entry.Id, reason);

            // A BC configuration rejection is recorded as a failed attempt
            // straight away; other refusals are left for a later retry.
            if (BcConfigurationRejection.IsConfigurationReason(reason))
            {
                var failed = await _db.LocalDrawerEntries.FindAsync(new object[] { entry.Id }, ct);
                if (failed != null)
                {
                    // Setting UploadFailedAt stops every later attempt at the second check, until
                    // something clears it.
                    failed.UploadFailedAt = DateTime.UtcNow;
                    failed.UploadError = reason;
                    await _db.SaveChangesAsync(ct);
                }
                // The caller's copy takes the same timestamp that was saved when the row was
                // found.
                entry.UploadFailedAt = failed?.UploadFailedAt ?? DateTime.UtcNow;
                entry.UploadError = reason;
            }

            return new DrawerEntryPushOutcome(false, false, reason, false);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Cash Drop push threw for entry {Id}; entry remains local-only.", entry.Id);
            // Any exception leaves the entry unsynced and reports it as pending and undelivered,
            // with no operator text.
            return new DrawerEntryPushOutcome(false, true, null, true);
        }
    }
}
