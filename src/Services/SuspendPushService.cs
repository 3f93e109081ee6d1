/*
 * Pushes one suspended sale and sorts Business Central's answer into four outcomes: offline,
 * accepted, undelivered and refused. The sale goes out only when the till is online and a company
 * is selected; otherwise nothing is sent. The payload is built by ToPayloadJson, with the lines
 * ordered by LineNo. BcOperatorReason decides whether a failed answer is Business Central's own
 * verdict, and that decides whether Undelivered or a refusal reason is reported.
 */
using System.Text.Json;
using BRARATIA.App.Data.Entities;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// What became of one suspend push. IsOffline: nothing was sent. Undelivered: the send may or may
/// not have reached Business Central. ErrorMessage: Business Central's refusal or access text.
/// </summary>
public sealed record PushSuspendOutcome(
    bool Success,
    string? DocumentNo,
    bool IsOffline,
    string? ErrorMessage,
    bool Undelivered);

/// <summary>
/// Mirrors a suspended sale into Business Central through the suspend-ingest action, so another
/// till can recall it. The suspend's idempotency key makes a resend land on the same document.
/// </summary>
public class SuspendPushService : ISuspendPushService
{
    /// <summary>
    /// Reason shown when a refusal carries neither an HTTP verdict reason nor a non-blank reason in
    /// the reply.
    /// </summary>
    private const string UnknownReason = "Business Central did not say why the suspended sale was refused.";

    private readonly IBcApiClient _api;
    private readonly IConnectivityService _connectivity;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<SuspendPushService> _logger;

    public SuspendPushService(
        IBcApiClient api,
        IConnectivityService connectivity,
        ILocalSettingsService settings,
        ILogger<SuspendPushService> logger)
    {
        _api = api;
        _connectivity = connectivity;
        _settings = settings;
        _logger = logger;
    }

    public async Task<PushSuspendOutcome> TryPushAsync(SuspendedSale suspendedSale, CancellationToken ct = default)
    {
        if (!_connectivity.IsOnline)
            return new PushSuspendOutcome(false, null, true, null, false);

        var companyId = await _settings.GetAsync(LocalSettingsKeys.BcSelectedCompanyId);
        // No selected company is reported the same way as being offline: IsOffline is set and
        // nothing is sent.
        if (string.IsNullOrEmpty(companyId))
            return new PushSuspendOutcome(false, null, true, null, false);

        var result = await _api.PushSuspendAsync(companyId, ToPayloadJson(suspendedSale), ct);

        // Accepted when the call succeeded with a body whose Duplicate flag is set or whose Status
        // is "ok" in any case. On a duplicate, the DocumentNo in the reply is the document the
        // earlier send already created.
        if (result.Success && result.Data is { } data &&
            (data.Duplicate || string.Equals(data.Status, "ok", StringComparison.OrdinalIgnoreCase)))
        {
            _logger.LogInformation("Suspend {SuspendId} pushed to BC as {DocNo} (duplicate={Dup}).",
                suspendedSale.SuspendId, data.DocumentNo, data.Duplicate);
            return new PushSuspendOutcome(true, data.DocumentNo, false, null, false);
        }

        // Any failure that is not a verdict counts as undelivered. The caller cannot tell whether
        // Business Central stored the suspend, so the error text is the access text rather than a
        // reason.
        if (!BcOperatorReason.IsVerdict(result))
        {
            _logger.LogWarning("Suspend push undelivered for {SuspendId}: HTTP {Status} {Detail}",
                suspendedSale.SuspendId, result.StatusCode, result.ErrorMessage);
            return new PushSuspendOutcome(false, null, false, BcOperatorReason.AccessText(result), true);
        }

        // The reason is chosen in order: the HTTP verdict reason first, then the reply's Reason,
        // then UnknownReason when that is blank or whitespace.
        var reason = BcOperatorReason.HttpVerdictReason(result)
            ?? (string.IsNullOrWhiteSpace(result.Data?.Reason) ? UnknownReason : result.Data!.Reason);
        _logger.LogWarning("Suspend push refused for {SuspendId}: {Reason}", suspendedSale.SuspendId, reason);
        return new PushSuspendOutcome(false, null, false, reason, false);
    }

    /// <summary>
    /// The suspend in the shape Business Central lists and resumes it (BcSuspendedSaleDto,
    /// BcResumeLineDto).
    /// </summary>
    private static string ToPayloadJson(SuspendedSale s) => JsonSerializer.Serialize(new
    {
        documentNo = s.DocumentNo ?? string.Empty,
        clientIdempotencyKey = s.IdempotencyKey,
        storeId = s.StoreId,
        deviceId = s.OriginalDeviceId,
        staffId = s.OriginalStaffId,
        sellToCustomerNo = s.CustomerNo,
        sellToCustomerName = s.CustomerName,
        comments = s.Comment,
        salesPersonCode = s.SalesPersonCode,
        amountInclTax = s.AmountInclTax,
        transactionDiscountPct = s.TransactionDiscountPct,
        transactionDiscountAmount = s.TransactionDiscountAmount,
        transactionDiscountReasonCode = s.TransactionDiscountReasonCode,
        suspendedAt = s.SuspendedAt,
        expiresAt = s.ExpiresAt,
        lines = s.Lines.OrderBy(l => l.LineNo).Select(l => new
        {
            lineNo = l.LineNo,
            itemNo = l.ItemNo,
            description = l.Description,
            unitOfMeasure = l.UnitOfMeasure,
            variantCode = l.VariantCode,
            qtyPerUom = l.QtyPerUom,
            quantity = l.Quantity,
            unitPriceExclTax = l.UnitPriceExclTax,
            taxRate = l.TaxRate,
            lineDiscountPct = l.LineDiscountPct,
            lineDiscountAmount = l.LineDiscountAmount,
            lineDiscountReasonCode = l.LineDiscountReasonCode,
        }),
    }, BcApiClient.JsonOptions);
}
