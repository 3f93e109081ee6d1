using System.Text.Json;
using System.Text.Json.Serialization;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Sends completed sales to Business Central's transaction ingest and writes each outcome back on
/// the transaction: accepted sales get BcSyncedAt (and BC's receipt number), refused sales carry
/// BC's reason in BcUploadError, and a setup refusal also stamps BcUploadFailedAt so the sale waits
/// for a manual retry. A transport failure records nothing. The idempotency key makes a resend land
/// on the same BC document.
/// </summary>
public class TransactionPushService : ITransactionPushService
{
    /// <summary>The sale with its lines and payments; navigation back-references are left out.</summary>
    private static readonly JsonSerializerOptions PayloadOptions = new(BcApiClient.JsonOptions)
    {
        ReferenceHandler = ReferenceHandler.IgnoreCycles,
        Converters = { new JsonStringEnumConverter() },
    };

    private readonly BraratiaDbContext _db;
    private readonly IBcApiClient _api;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<TransactionPushService> _logger;

    public TransactionPushService(
        BraratiaDbContext db,
        IBcApiClient api,
        ILocalSettingsService settings,
        ILogger<TransactionPushService> logger)
    {
        _db = db;
        _api = api;
        _settings = settings;
        _logger = logger;
    }

    public async Task<PushAttempt> TryPushAsync(RetailTransaction tx, CancellationToken ct = default)
    {
        var companyId = await _settings.GetAsync(LocalSettingsKeys.BcSelectedCompanyId);
        if (string.IsNullOrEmpty(companyId))
            return new PushAttempt(PushOutcome.NotAttempted);

        var result = await _api.PushTransactionAsync(companyId, ClientKeyOf(tx), tx.StoreId, tx.DeviceId, PayloadOf(tx), ct);
        return await RecordAsync(tx, result, ct);
    }

    /// <summary>
    /// Sends the sales in $batch requests of at most <see cref="TransactionPushBatchResult.MaxOperations"/>;
    /// where the server takes no batches, the rest go one by one. One attempt per sale, in order.
    /// </summary>
    public async Task<IReadOnlyList<PushAttempt>> TryPushBatchAsync(IReadOnlyList<RetailTransaction> txs, CancellationToken ct = default)
    {
        var attempts = new List<PushAttempt>(txs.Count);
        var companyId = await _settings.GetAsync(LocalSettingsKeys.BcSelectedCompanyId);
        if (string.IsNullOrEmpty(companyId))
        {
            attempts.AddRange(txs.Select(_ => new PushAttempt(PushOutcome.NotAttempted)));
            return attempts;
        }

        var batched = true;
        foreach (var chunk in txs.Chunk(TransactionPushBatchResult.MaxOperations))
        {
            if (batched)
            {
                var requests = chunk.Select(t => new TransactionPushRequest(ClientKeyOf(t), t.StoreId, t.DeviceId, PayloadOf(t))).ToList();
                var batch = await _api.PushTransactionsBatchAsync(companyId, requests, ct) ?? TransactionPushBatchResult.NotDelivered;
                if (batch.Delivered)
                {
                    for (var i = 0; i < chunk.Length; i++)
                        attempts.Add(await RecordAsync(chunk[i], batch.Results[i], ct));
                    continue;
                }
                if (!batch.Unsupported)
                {
                    _logger.LogWarning("Sale push batch of {Count} was not delivered.", chunk.Length);
                    attempts.AddRange(chunk.Select(_ => new PushAttempt(PushOutcome.TransportFailed)));
                    continue;
                }
                _logger.LogInformation("Business Central takes no sale batches; sending one by one.");
                batched = false;
            }
            foreach (var tx in chunk)
                attempts.Add(await TryPushAsync(tx, ct));
        }
        return attempts;
    }

    private async Task<PushAttempt> RecordAsync(RetailTransaction tx, BcApiResult<TransactionPushResult> result, CancellationToken ct)
    {
        if (result.Success && result.Data is { } data && IsAccepted(data))
        {
            await StampAsync(tx, t =>
            {
                t.BcSyncedAt = DateTime.UtcNow;
                t.BcReceiptNo = data.AssignedReceiptNo ?? t.BcReceiptNo;
                t.BcUploadError = null;
            }, ct);
            _logger.LogInformation("Sale {No} accepted by BC as {ReceiptNo} ({Outcome}).", tx.No, data.AssignedReceiptNo, data.Outcome);
            return new PushAttempt(PushOutcome.Accepted);
        }

        // A refusal is BC's own verdict: an answer saying why, or an HTTP 400 carrying its error.
        string? reason = result.Success
            ? (string.IsNullOrWhiteSpace(result.Data?.ErrorText) ? result.Data?.Outcome : result.Data!.ErrorText)
            : BcOperatorReason.IsHttpVerdict(result) ? BcOperatorReason.HttpVerdictText(result.ErrorMessage) : null;
        if (string.IsNullOrWhiteSpace(reason))
        {
            _logger.LogWarning("Sale {No} not delivered: HTTP {Status} {Detail}", tx.No, result.StatusCode, result.ErrorMessage);
            return new PushAttempt(PushOutcome.TransportFailed, BcOperatorReason.AccessText(result));
        }

        var permanent = BcConfigurationRejection.IsConfigurationReason(reason);
        await StampAsync(tx, t =>
        {
            t.BcUploadError = reason;
            if (permanent) t.BcUploadFailedAt = DateTime.UtcNow;
        }, ct);
        _logger.LogWarning("Sale {No} refused by BC{Permanent}: {Reason}", tx.No, permanent ? " for good" : string.Empty, reason);
        return new PushAttempt(permanent ? PushOutcome.RejectedPermanently : PushOutcome.Rejected, reason);
    }

    /// <summary>Outcome empty, "ok" or "duplicate" (a resend BC already holds), with no error text.</summary>
    private static bool IsAccepted(TransactionPushResult data) =>
        string.IsNullOrEmpty(data.ErrorText)
        && (string.IsNullOrEmpty(data.Outcome)
            || data.Outcome.Equals("ok", StringComparison.OrdinalIgnoreCase)
            || data.Outcome.Equals("duplicate", StringComparison.OrdinalIgnoreCase));

    /// <summary>Writes the stamps on the caller's sale and on this context's row, then saves.</summary>
    private async Task StampAsync(RetailTransaction tx, Action<RetailTransaction> apply, CancellationToken ct)
    {
        apply(tx);
        var tracked = await _db.RetailTransactions.FindAsync(new object[] { tx.No }, ct);
        if (tracked is null) return;
        if (!ReferenceEquals(tracked, tx)) apply(tracked);
        tracked.SystemModifiedAt = DateTime.UtcNow;
        await _db.SaveChangesAsync(ct);
    }

    private static Guid ClientKeyOf(RetailTransaction tx) =>
        Guid.TryParse(tx.IdempotencyKey, out var key) ? key : tx.SystemId;

    private static string PayloadOf(RetailTransaction tx) => JsonSerializer.Serialize(tx, PayloadOptions);
}
