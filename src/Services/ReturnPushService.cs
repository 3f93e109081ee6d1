using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Pushes a confirmed (POSTed) sales return to BC's AL return-ingest endpoint: builds the
/// return envelope from POS_Return_Header/Line (returned amounts + idempotency key), sends
/// it via <see cref="IBcApiClient.PushReturnAsync"/>, and persists the synchronous ack.
///
/// Best-effort, server-first, queue-first: runs online only, after the local return save (which
/// works offline). `ralvarex_pos_sync_queue` already guarantees eventual delivery — there is no
/// dedicated `SalesReturn` resource job and the custom return endpoints are deliberately
/// NOT pull jobs (Architecture §19.4) — so this is a best-effort fast path you can call
/// periodically; a failed push is simply retried later and the idempotency key dedupes any
/// repeat.
/// </summary>
public class ReturnPushService : IReturnPushService
{
    /// <summary>
    /// Whether BC's AL return-ingest endpoint is published. While it is not, every push is
    /// skipped and delivery is left to the sync queue.
    /// </summary>
    private static readonly bool ReturnIngestAvailable = false;

    private readonly BraratiaDbContext _db;
    private readonly IBcApiClient _api;
    private readonly IConnectivityService _connectivity;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<ReturnPushService> _logger;

    public ReturnPushService(
        BraratiaDbContext db,
        IBcApiClient api,
        IConnectivityService connectivity,
        ILocalSettingsService settings,
        ILogger<ReturnPushService> logger)
    {
        _db = db;
        _api = api;
        _connectivity = connectivity;
        _settings = settings;
        _logger = logger;
    }

    /// <summary>
    /// Best-effort: returns without acting (logging at most) when BC's return-ingest endpoint
    /// isn't available yet, the app is offline, no company is selected, or the push fails.
    /// </summary>
    /// <param name="returnTransaction">The confirmed return just saved by <c>PostReturnAsync</c>.</param>
    /// <param name="ct">Cancellation.</param>
    public async Task TryPushAsync(RetailTransaction returnTransaction, CancellationToken ct = default)
    {
        // While the flag is false, every call logs and returns here, so nothing below runs and
        // delivery rests on the sync queue.
        if (!ReturnIngestAvailable)
        {
            _logger.LogInformation(
                "Return push skipped for {No}: BLOCKED on AL return-ingest endpoint (not published).",
                returnTransaction.No);
            return;
        }
        // Offline returns silently; the local return is already saved, and the queue delivers it
        // later.
        if (!_connectivity.IsOnline)
            return;

        string? companyId = await _settings.GetAsync("bc.selectedCompanyId");
        if (string.IsNullOrEmpty(companyId))
            return;

        // The TryParse result is ignored: a missing or malformed key leaves Guid.Empty, which is
        // then sent as the idempotency key.
        Guid.TryParse(returnTransaction.IdempotencyKey, out var idempotencyKey);
        var result = await _api.PushReturnAsync(companyId, returnTransaction.No, idempotencyKey, ct);

        // A failed push is only logged, never thrown, so the caller's return save is unaffected
        // and a later retry can use the same key.
        if (!result.Success)
        {
            _logger.LogWarning(
                "Return push failed for {No}: {Reason}",
                returnTransaction.No, result.ErrorMessage ?? result.Data?.Reason ?? "unknown");
        }
    }
}
