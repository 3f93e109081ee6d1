using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Mirrors a local <see cref="LocalDrawerEntry"/> to Business Central so the cash it moves has a BC
/// counterpart in the shift's drawer history. Best-effort and non-fatal: it makes its own
/// <see cref="IBcApiClient"/> POST, carrying the entry's shift, station, and idempotency key.
/// </summary>
public class DrawerEntryPushService : IDrawerEntryPushService
{
    public const string StartingAmountType = "Starting Amount";
    public const string AddToDrawerType = "Add to Drawer";
    public const string RemovedFromDrawerType = "Removed from Drawer";
    public const string ClosingAmountType = "Closing Amount";

    // The endpoint's vocabulary for a pull.
    private const string RemoveFromDrawerEntryType = "Remove from Drawer";

    private const string NoShiftYet = "The shift has not been registered in Business Central yet. The entry will be sent once it is.";
    private const string NoKey = "The sync key on this entry is not valid, so it cannot be sent. Contact your administrator.";
    private const string Offline = "The till is offline. The entry will be sent when the connection returns.";
    private const string UnknownReason = "Business Central did not say why the entry was refused.";

    private readonly BraratiaDbContext _db;
    private readonly IBcApiClient _api;
    private readonly IConnectivityService _connectivity;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<DrawerEntryPushService> _logger;

    public DrawerEntryPushService(
        BraratiaDbContext db,
        IBcApiClient api,
        IConnectivityService connectivity,
        ILocalSettingsService settings,
        ILogger<DrawerEntryPushService> logger)
    {
        _db = db;
        _api = api;
        _connectivity = connectivity;
        _settings = settings;
        _logger = logger;
    }

    public static bool Handles(string documentType) =>
        string.Equals(documentType, StartingAmountType, StringComparison.OrdinalIgnoreCase)
        || string.Equals(documentType, AddToDrawerType, StringComparison.OrdinalIgnoreCase)
        || string.Equals(documentType, RemovedFromDrawerType, StringComparison.OrdinalIgnoreCase)
        || string.Equals(documentType, RemoveFromDrawerEntryType, StringComparison.OrdinalIgnoreCase)
        || string.Equals(documentType, ClosingAmountType, StringComparison.OrdinalIgnoreCase);

    public async Task<DrawerEntryPushOutcome> TryPushAsync(LocalDrawerEntry entry, CancellationToken ct = default)
    {
        try
        {
            // An entry already marked synced reports success without contacting BC again.
            if (entry.SyncedToBC)
                return new DrawerEntryPushOutcome(true, false, null, false);

            // A type this service does not handle is neither sent nor retried, and carries no
            // message for the cashier.
            if (!Handles(entry.DocumentType))
                return new DrawerEntryPushOutcome(false, false, null, false);

            if (!_connectivity.IsOnline)
                return new DrawerEntryPushOutcome(false, true, Offline, false);

            // The key is BC's deduplication handle; refuse to send a movement BC could not dedupe and
            // would then read as a second one on the shift's history.
            var clientKey = await EnsureKeyAsync(entry, ct);
            if (clientKey == Guid.Empty)
            {
                _logger.LogWarning("Drawer entry {Id} has an unusable idempotency key; skipping push.", entry.Id);
                return new DrawerEntryPushOutcome(false, false, NoKey, false);
            }

            // BC's shift identity is its code, not our GUID. Until the shift is registered there this is
            // a wait, not a refusal.
            string? shiftCode = await _db.Shifts
                .Where(s => s.ShiftId == entry.ShiftNo || s.BcShiftCode == entry.ShiftNo)
                .Select(s => s.BcShiftCode)
                .FirstOrDefaultAsync(ct);
            // Matching on either the local shift id or the BC code lets an entry whose ShiftNo
            // already holds the BC code still find its shift.
            if (string.IsNullOrEmpty(shiftCode))
            {
                _logger.LogInformation("Drawer entry {Id} waiting on shift {ShiftId} to sync to BC.", entry.Id, entry.ShiftNo);
                return new DrawerEntryPushOutcome(false, true, NoShiftYet, false);
            }

            string? companyId = await _settings.GetAsync("bc.selectedCompanyId");
            // A missing company id is treated as offline: the result is marked retryable with the
            // offline text, not refused.
            if (string.IsNullOrEmpty(companyId)) return new DrawerEntryPushOutcome(false, true, Offline, false);

            var deviceId = await _settings.GetAsync("pos.deviceId") ?? string.Empty;
            // An unset device id is sent as an empty string rather than stopping the push; only
            // the company id gates it.
            var type = string.Equals(entry.DocumentType, RemovedFromDrawerType, StringComparison.OrdinalIgnoreCase)
                ? RemoveFromDrawerEntryType
                : entry.DocumentType;

            var result = await _api.PostDrawerEntryAsync(
                companyId,
                entry.StoreId,
                deviceId,
                shiftCode,
                entry.StaffId,
                entry.DrawerId,
                type,
                entry.PaymentMethod,
                Math.Abs(entry.Amount),
                entry.ReasonCode ?? string.Empty,
                entry.Comment ?? string.Empty,
                entry.CreatedAt,
                clientKey,
                ct);

            if (IsAccepted(result))
            {
                // Track the parent in this context (see EnsureKeyAsync for why FindAsync, not Attach).
                var tracked = await _db.LocalDrawerEntries.FindAsync([entry.Id], ct);
                // A row missing from the context leaves only the caller's copy marked synced, so
                // the database still holds it as unsent.
                if (tracked != null)
                {
                    tracked.SyncedToBC = true;
                    await _db.SaveChangesAsync(ct);
                }
                entry.SyncedToBC = true;
                _logger.LogInformation("Drawer entry {Id} ({Type}) pushed to BC (drawerHistoryNo {No}, duplicate={Dup}).",
                    entry.Id, entry.DocumentType, result.Data!.DrawerHistoryNo, result.Data.Duplicate);
                return new DrawerEntryPushOutcome(true, false, null, false);
            }

            // When BC gave no verdict of its own the attempt counts as failed and the operator sees the
            // access text; otherwise BC's reason is recorded verbatim and shown to the operator.
            if (!BcOperatorReason.IsVerdict(result))
            {
                _logger.LogWarning("Drawer entry push undelivered for {Id} ({Type}): HTTP {Status} {Detail}",
                    entry.Id, entry.DocumentType, result.StatusCode, result.ErrorMessage);
                // No BC verdict (transport failure or an HTTP error other than 400) is non-retryable
                // here but flagged as a failed attempt, and the cashier sees the access text.
                return new DrawerEntryPushOutcome(false, false, BcOperatorReason.AccessText(result), true);
            }

            // A verdict without a reason still gives the cashier something to read.
            var reason = BcOperatorReason.HttpVerdictReason(result)
                ?? (string.IsNullOrWhiteSpace(result.Data?.Reason) ? UnknownReason : result.Data.Reason!);
            _logger.LogWarning("Drawer entry push refused for {Id} ({Type}): {Reason}", entry.Id, entry.DocumentType, reason);
            return new DrawerEntryPushOutcome(false, false, reason, false);
        }
        catch (Exception ex)
        {
            // Anything unexpected must not be allowed to bring the till down; the entry stays local
            // and can be tried again.
            _logger.LogWarning(ex, "Drawer entry push threw for {Id}; entry remains local-only.", entry.Id);
            // Thrown errors are reported as retryable and failed, with no message for the cashier.
            return new DrawerEntryPushOutcome(false, true, null, true);
        }
    }

    /// <summary>
    /// Returns the entry's idempotency key as a <see cref="Guid"/>, minting and persisting one when the
    /// entry arrived without it. The mint is written back so a later retry is the same POST as this
    /// one rather than a second movement. <see cref="Guid.Empty"/> for a stored value that will not
    /// parse.
    /// </summary>
    private async Task<Guid> EnsureKeyAsync(LocalDrawerEntry entry, CancellationToken ct)
    {
        // A stored key is never replaced, even when it will not parse; replacing it could turn a
        // retry into a second movement.
        if (!string.IsNullOrWhiteSpace(entry.IdempotencyKey))
            return Guid.TryParse(entry.IdempotencyKey, out var parsed) ? parsed : Guid.Empty;

        var minted = Guid.NewGuid();

        // Track the parent rather than Update()ing it: a tracked copy of this row may already exist in
        // the context, and attaching a second one with the same key corrupts the change tracker.
        var tracked = await _db.LocalDrawerEntries.FindAsync([entry.Id], ct);
        // Without a tracked row the minted key could not be saved, so sending it would risk a
        // second movement on a later retry.
        if (tracked == null) return Guid.Empty;

        tracked.IdempotencyKey = minted.ToString();
        // The key is saved before the POST, so a crash after sending still retries with the same
        // key.
        await _db.SaveChangesAsync(ct);

        // Keep the caller's copy in step with the persisted key.
        entry.IdempotencyKey = tracked.IdempotencyKey;
        _logger.LogInformation("Drawer entry {Id} had no idempotency key; minted {Key} before pushing.", entry.Id, minted);
        return minted;
    }

    // Success with status "ok" in the body. A successful response whose body says otherwise has
    // HTTP-succeeded but BC-refused, which is the case the operator's reason has to ride along with.
    internal static bool IsAccepted(BcApiResult<DrawerEntryPushResult> result) =>
        result.Success && result.Data != null &&
        string.Equals(result.Data.Status, "ok", StringComparison.OrdinalIgnoreCase);
}
