/*
 * Sends shift lifecycle events from this till to Business Central. TryPushOpenAsync must succeed
 * first: it asks the server to open the shift and stores the returned shift number in BcShiftCode,
 * and TryPushTransitionAsync will not send anything without that code. A close transition also
 * carries the shift's latest saved reconciliation and its tender lines. Open failures are only
 * logged, plus a one-time UI message when the server rejects the shift. Transition results come
 * back as a ShiftPushOutcome whose failures carry a sentence for the operator.
 */
using System.Security.Cryptography;
using System.Text;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class ShiftPushService : IShiftPushService
{
    private const string KeySeparator = "|";

    private readonly BraratiaDbContext _db;
    private readonly IBcApiClient _api;
    private readonly IConnectivityService _connectivity;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<ShiftPushService> _logger;
    /// <summary>
    /// Optional; without it, refusals are still recorded as reported but no UI message is sent.
    /// </summary>
    private readonly IUiMessageBus? _bus;

    public ShiftPushService(
        BraratiaDbContext db,
        IBcApiClient api,
        IConnectivityService connectivity,
        ILocalSettingsService settings,
        ILogger<ShiftPushService> logger,
        IUiMessageBus? bus = null)
    {
        _db = db;
        _api = api;
        _connectivity = connectivity;
        _settings = settings;
        _logger = logger;
        _bus = bus;
    }
    private static readonly bool ShiftOpenIngestAvailable = true;

    /// <summary>
    /// Static, so it is shared by all instances. It records idempotency key plus reason pairs that
    /// were already announced, and entries are never removed here.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, byte> ReportedRefusals = new();

    private const string UnknownReason = "Business Central did not say why the shift change was refused.";

    /// <summary>
    /// Does not throw: API or save exceptions, cancellation included, are caught and logged. In
    /// that case the shift keeps no BC code, so a later call tries again.
    /// </summary>
    public async Task TryPushOpenAsync(Shift shift, CancellationToken ct = default)
    {
        try
        {
            if (!ShiftOpenIngestAvailable)
            {
                _logger.LogInformation(
                    "Shift-open push skipped for {ShiftId}: BLOCKED on AL endpoint ZALDAREXPosShiftIngest_openShift (not published).",
                    shift.ShiftId);
                return;
            }
            // A shift that already has a BC code is not opened again.
            if (!string.IsNullOrEmpty(shift.BcShiftCode)) return;
            if (!_connectivity.IsOnline) return;

            var companyId = await _settings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId)) return;

            // A key that does not parse as a Guid does not stop the push; clientKey keeps its
            // default value.
            Guid.TryParse(shift.IdempotencyKey, out var clientKey);

            _logger.LogInformation("Shift-open push attempt {ShiftId} (clientKey {ClientKey}, store {Store}).",
                shift.ShiftId, clientKey, shift.StoreId);

            var result = await _api.OpenShiftAsync(
                companyId,
                shift.StoreId,
                shift.StaffId,
                shift.StartDateTime,
                clientKey,
                shift.OwnerUserName ?? string.Empty,
                shift.DeviceId ?? string.Empty,
                ct);

            // A successful call counts only if a shift number comes back; otherwise it takes the
            // failure branch.
            if (result.Success && !string.IsNullOrEmpty(result.Data?.ShiftNo))
            {
                shift.BcShiftCode = result.Data!.ShiftNo;
                shift.SystemModifiedAt = DateTime.UtcNow;
                // This saves through the shared context, so any other changes it is tracking are
                // saved as well.
                await _db.SaveChangesAsync(ct);
                _logger.LogInformation("Shift {ShiftId} opened in BC as {BcShiftCode} (duplicate={Dup}).",
                    shift.ShiftId, shift.BcShiftCode, result.Data.Duplicate);
            }
            else
            {
                _logger.LogWarning(
                    "Shift-open push failed for {ShiftId}: {Reason} (conflictingDevice={ConflictingDevice})",
                    shift.ShiftId,
                    result.ErrorMessage ?? result.Data?.Reason ?? "unknown",
                    result.Data?.ConflictingDevice ?? string.Empty);
                // Only an explicit "rejected" status in a successful response reaches the
                // operator; transport failures are only logged.
                if (result.Success && string.Equals(result.Data?.Status, "rejected", StringComparison.OrdinalIgnoreCase))
                    ReportRefusal(shift, result.Data?.Reason);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Shift-open push threw for {ShiftId}; shift remains local-only.", shift.ShiftId);
        }
    }

    public async Task<ShiftPushOutcome> TryPushTransitionAsync(
        Shift shift, ShiftTransition transition, CancellationToken ct = default)
    {
        var transitionType = ShiftTransitionTokens.For(transition);

        try
        {
            // The transition is addressed by the BC shift code, so it has to wait until the open
            // push has stored one.
            if (string.IsNullOrEmpty(shift.BcShiftCode))
            {
                _logger.LogInformation(
                    "Shift-transition push skipped for {ShiftId}: no BC shift code yet; the open push must mint one first.",
                    shift.ShiftId);
                return ShiftPushOutcome.Failed($"Shift {transitionType} not sent to Business Central: the shift has no BC shift code yet.");
            }

            if (!_connectivity.IsOnline)
                return ShiftPushOutcome.Failed($"Shift {transitionType} not sent to Business Central: offline; it will be retried on reconnect.");

            var companyId = await _settings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId))
                return ShiftPushOutcome.Failed($"Shift {transitionType} not sent to Business Central: no company selected.");

            // The transition time is read from SystemModifiedAt. If the shift is unchanged, a
            // retry sends the same time and so the same client key, which lets the server report a
            // duplicate.
            var transitionAt = shift.SystemModifiedAt;
            var clientKey = TransitionKey(shift, transition, transitionAt);

            // Only a close carries reconciliation data. It stays null when no reconciliation was
            // saved for the shift.
            var reconciliation = transition == ShiftTransition.Close
                ? await BuildReconciliationAsync(shift, ct)
                : null;

            var result = await _api.PushShiftTransitionAsync(
                companyId,
                shift.StoreId,
                shift.DeviceId ?? string.Empty,
                shift.BcShiftCode,
                transitionType,
                shift.OwnerUserName ?? string.Empty,
                transitionAt,
                clientKey,
                ct,
                reconciliation);

            // Acceptance needs both a successful call and the status "ok", compared ignoring case.
            if (result.Success && string.Equals(result.Data?.Status, "ok", StringComparison.OrdinalIgnoreCase))
            {
                _logger.LogInformation("Shift {BcShiftCode} transition {Transition} accepted by BC (duplicate={Dup}).",
                    shift.BcShiftCode, transitionType, result.Data?.Duplicate);
                return ShiftPushOutcome.Ok();
            }

            // A response that is not a server verdict is reported as Business Central being
            // unavailable, not as a refusal.
            if (!BcOperatorReason.IsVerdict(result))
            {
                _logger.LogWarning(
                    "Shift-transition push undelivered for {BcShiftCode} ({Transition}): HTTP {Status} {Detail}",
                    shift.BcShiftCode, transitionType, result.StatusCode, result.ErrorMessage);
                return ShiftPushOutcome.Failed(
                    BcOperatorReason.For(result, BcOperatorReason.Unavailable(BcOperatorReason.ShiftSubject(transition))));
            }

            // An HTTP 400 gives BC's own sentence; otherwise falls back to the status text, then a
            // fixed message, so the operator always sees a reason.
            var reason = BcOperatorReason.HttpVerdictReason(result)
                ?? result.Data?.Reason ?? result.Data?.Status ?? UnknownReason;

            _logger.LogWarning(
                "Shift-transition push rejected for {BcShiftCode} ({Transition}): status={Status} reason={Reason}",
                shift.BcShiftCode, transitionType, result.Data?.Status ?? "n/a", reason);
            return ShiftPushOutcome.Failed(
                $"Business Central refused the {BcOperatorReason.ShiftSubject(transition)} for {shift.BcShiftCode}: {reason}");
        }
        catch (Exception ex)
        {
            // Any exception, cancellation included, becomes an unavailability message instead of
            // propagating.
            _logger.LogWarning(ex, "Shift-transition push threw for {ShiftId}; the drain retries on reconnect.",
                shift.ShiftId);
            return ShiftPushOutcome.Failed(BcOperatorReason.Unavailable(BcOperatorReason.ShiftSubject(transition)));
        }
    }

    /// <summary>
    /// Each refusal is announced once per key and reason. The same shift and same reason publishes
    /// once however many retries fail, but a different reason is announced again.
    /// </summary>
    private void ReportRefusal(Shift shift, string? reason)
    {
        // A blank reason falls back to UnknownReason. Trimming makes reasons that differ only in
        // outer spaces share one entry.
        var text = string.IsNullOrWhiteSpace(reason) ? UnknownReason : reason.Trim();
        if (!ReportedRefusals.TryAdd(shift.IdempotencyKey + KeySeparator + text, 0)) return;

        _bus?.Publish("bcOperationOutcome",
            new
            {
                Scope = "Shift",
                Operation = "openShift",
                SubjectId = shift.ShiftId,
                Severity = "Error",
                Message = $"Business Central refused shift {shift.ShiftId}: {text} Its sales and drawer entries stay on this till and upload once that shift is closed."
            });
    }

    private async Task<ShiftReconciliationPayload?> BuildReconciliationAsync(Shift shift, CancellationToken ct)
    {
        // The reconciliation with the latest ClosedDateTime wins. It is read without tracking and
        // only copied into the payload.
        var header = await _db.ShiftReconciliations
            .AsNoTracking()
            .Include(r => r.Lines)
            .Where(r => r.ShiftId == shift.ShiftId)
            .OrderByDescending(r => r.ClosedDateTime)
            .FirstOrDefaultAsync(ct);
        if (header is null) return null;

        // These are the header store's payment methods that require counting. Each tender line is
        // flagged by matching its code against this list, ignoring case.
        var countedCodes = await _db.StorePaymentMethods
            .AsNoTracking()
            .Where(m => m.StoreId == header.StoreId && m.CountingRequired)
            .Select(m => m.PaymentMethodCode)
            .ToListAsync(ct);

        var tenderLines = header.Lines
            .Select(l => new ShiftReconciliationTenderPayload(
                l.PaymentMethodCode,
                l.ExpectedAmount,
                l.DeclaredAmount,
                l.Variance,
                countedCodes.Contains(l.PaymentMethodCode, StringComparer.OrdinalIgnoreCase),
                l.VarianceReasonCode ?? string.Empty,
                l.Comment ?? string.Empty))
            .ToList();

        return new ShiftReconciliationPayload(
            header.BusinessDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
            header.RegisterId,
            shift.OwnerUserName ?? string.Empty,
            header.CashierName,
            tenderLines);
    }

    /// <summary>
    /// Builds a deterministic Guid: the same store, device, BC code, transition and time always
    /// give the same key. The 16-byte MD5 digest fills the Guid exactly.
    /// </summary>
    private static Guid TransitionKey(Shift shift, ShiftTransition transition, DateTime transitionAtUtc)
    {
        var raw = string.Join(KeySeparator,
            shift.StoreId,
            shift.DeviceId ?? string.Empty,
            shift.BcShiftCode ?? string.Empty,
            ShiftTransitionTokens.For(transition),
            transitionAtUtc.ToUniversalTime().ToString("o"));
        return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(raw)));
    }
}
