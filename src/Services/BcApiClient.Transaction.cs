/*
 * Sends a list of sale payloads to the remote OData service as one JSON $batch request, with one
 * POST insert per sale, and maps the reply back onto the input order. Configuration and an access
 * token are loaded first, and if either is missing the method returns NotDelivered without sending
 * anything. The batch-level HTTP status decides between NotSupported, NotDelivered and a
 * per-request result list. Each operation's id, "tx" plus its list index, is the only link between
 * a request and its response entry.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using BRARATIA.App.Services;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public partial class BcApiClient
{
    /// <summary>
    /// v1.0.30 — Pushes several close-spool items inside ONE OData
    /// $batch; each part is one <c>posTransactionIngest</c> insert and
    /// BC delivers the whole batch in one metadata-cache pass instead
    /// of resolving the cache once per sale. Soft like the others:
    /// <see cref="TransactionPushBatchResult.NotDelivered"/> = auth / transport
    /// failure (retried later), <see cref="TransactionPushBatchResult.NotSupported"/>
    /// = a pre-v1.0.30 extension without the action (drain one-by-one
    /// for the session), otherwise per-request results positionally
    /// aligned with <paramref name="requests"/>.
    /// </summary>
    public async Task<TransactionPushBatchResult> PushTransactionsBatchAsync(
        string companyId, IReadOnlyList<TransactionPushRequest> requests, CancellationToken ct)
    {
        var config = await _configService.LoadAsync();
        var token = await _authService.GetAccessTokenAsync();
        if (config == null || token is null) return TransactionPushBatchResult.NotDelivered;

        // The ids "tx0", "tx1", … come from the list index, and the loop at the end reads
        // ops[i].id, so ops must stay in the same order as requests.
        var ops = requests.Select((req, i) => new
        {
            id = $"tx{i}",
            method = "POST",
            // Relative to the $batch root, so the company travels in each op's URL.
            url = $"companies({companyId})/posTransactionIngest",
            headers = new Dictionary<string, string> { ["Content-Type"] = "application/json" },
            body = new
            {
                clientKey = req.ClientKey,
                storeNo = req.StoreId,
                posTerminalNo = req.DeviceId,
                payload = req.PayloadJson
            }
        }).ToList();
        var url = BuildDelcitUrl(config, companyId, "posTransactionIngest");
        // BuildDelcitUrl produces ".../companies(<id>)/posTransactionIngest";
        // the $batch endpoint sits in front of the /companies( segment.
        url = url[..url.IndexOf("/companies(", StringComparison.Ordinal)] + "/$batch";
        _logger.LogInformation("Sale push $batch of {Count} operation(s)", requests.Count);
        try
        {
            // The body has the shape {"requests":[...]}, and JsonOptions applies to both the outer
            // object and the nested op bodies.
            using var req = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(JsonSerializer.Serialize(new { requests = ops }, JsonOptions),
                    System.Text.Encoding.UTF8, "application/json")
            };
            req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            req.Headers.Accept.ParseAdd("application/json");
            using var response = await SendAuthorizedAsync(req, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            _logger.LogInformation("Sale push $batch HTTP {Status}", (int)response.StatusCode);
            // These four statuses are read as a missing action or endpoint rather than a transient
            // failure, so they are kept apart from the generic failure below.
            if (response.StatusCode is HttpStatusCode.BadRequest or HttpStatusCode.NotFound
                or HttpStatusCode.MethodNotAllowed or HttpStatusCode.NotImplemented)
            {
                // Pre-v1.0.30 extension (no posTransactionIngest) or
                // batch-less gateway — caller falls back one-by-one.
                return TransactionPushBatchResult.NotSupported;
            }
            if (!response.IsSuccessStatusCode)
            {
                return TransactionPushBatchResult.NotDelivered;
            }
            // Malformed JSON, a missing "responses" array or duplicate ids all throw into the
            // catch, so the whole batch becomes NotDelivered. Clone detaches each element from
            // doc, whose buffers are released when it is disposed.
            using var doc = JsonDocument.Parse(body);
            var responseCopies = doc.RootElement.GetProperty("responses")
                .EnumerateArray()
                .ToDictionary(r => r.GetProperty("id").GetString() ?? string.Empty,
                              r => r.Clone());
            var results = new List<BcApiResult<TransactionPushResult>>(requests.Count);
            for (var i = 0; i < requests.Count; i++)
            {
                // A request with no matching response entry fails with no status code or message.
                if (!responseCopies.TryGetValue(ops[i].id, out var r))
                {
                    results.Add(new BcApiResult<TransactionPushResult> { Success = false });
                    continue;
                }
                var status = r.GetProperty("status").GetInt32();
                // A success entry with no body yields an empty string, and Deserialize throws on
                // that, which turns the whole batch into NotDelivered.
                var innerBody = r.TryGetProperty("body", out var b) ? b.GetRawText() : string.Empty;
                if (status is >= 200 and < 300)
                {
                    // A body of literal null deserializes to null and is reported as unparseable.
                    var data = JsonSerializer.Deserialize<TransactionPushResult>(innerBody, JsonOptions);
                    results.Add(data is null
                        ? new BcApiResult<TransactionPushResult>
                        {
                            Success = false,
                            StatusCode = status,
                            ErrorMessage = $"Unparseable response: {innerBody}"
                        }
                        : new BcApiResult<TransactionPushResult>
                        {
                            Success = true,
                            StatusCode = status,
                            Data = data
                        });
                    continue;
                }
                // When IsThrottled reports the status, ErrorMessage stays null; otherwise, for
                // example, status 500 gives "posTransactionIngest insert failed: HTTP 500."
                // followed by the raw body.
                results.Add(new BcApiResult<TransactionPushResult>
                {
                    Success = false,
                    StatusCode = status,
                    ErrorMessage = IsThrottled((HttpStatusCode)status) ? null : $"posTransactionIngest insert failed: HTTP {status}. {innerBody}"
                });
            }
            // results holds exactly one entry per request, with index i matching requests[i].
            return new TransactionPushBatchResult(true, false, results);
        }
        catch (Exception ex)
        {
            // Every exception, including cancellation through ct, ends here as NotDelivered.
            _logger.LogWarning(ex, "Sale push $batch was not delivered");
            return TransactionPushBatchResult.NotDelivered;
        }
    }
}
