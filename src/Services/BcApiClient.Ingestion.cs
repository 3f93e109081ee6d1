/*
 * Sends point-of-sale records and queries to BC over HTTP. Each method loads the configuration and
 * an access token, and returns a failed BcApiResult without any network call if either is missing.
 * It then builds a URL with BuildODataActionUrl or BuildSolreliaUrl, sends the request with the
 * token and turns the reply into a BcApiResult. Most OData actions take their record as a JSON
 * string under a payload property, and may return their result as a string in a value field that
 * is unwrapped before parsing. Suspend and resume retry transient failures up to three times; the
 * rest make one attempt.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using BRARATIA.App.Configuration;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// POSTs ingestion calls to BC's OData action endpoints. Every call requires a
/// signed-in user; the bearer token comes from the auth service.
/// </summary>
public partial class BcApiClient : IBcApiClient
{
    /// <summary>
    /// Records an income or expense entry. Store, terminal and staff come from the arguments, while
    /// amount, reason, notes, shift and drawer come from request. request.ClientKey is sent with
    /// the record and written to both log lines, so a push can be matched with its HTTP result.
    /// HTTP errors go through ExtractBcErrorMessage, whereas the other pushes here put the raw
    /// response body in ErrorMessage.
    /// </summary>
    public async Task<BcApiResult<IncomeExpensePostResult>> PostIncomeExpenseAsync(
        string companyId, string storeId, int staffId, string deviceId,
        IncomeExpenseRequest request, CancellationToken ct = default)
    {
        // Configuration is checked before the token. A missing configuration yields "Not
        // configured" with no StatusCode, while a missing token yields a synthetic 401 although no
        // request was made.
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var url = BuildODataActionUrl(config, "DLCPOSIncomeExpenseAPI_postIncomeExpense", companyId);

        // The record is first serialized into its own JSON string. A null Notes is sent as an
        // empty string rather than null, and staffId keeps its parameter name as the field name,
        // subject to JsonOptions.
        var innerPayload = JsonSerializer.Serialize(new
        {
            clientKey = request.ClientKey,
            storeNo = storeId,
            posTerminalNo = deviceId,
            staffId,
            reasonCode = request.ReasonCode,
            amount = request.Amount,
            notes = request.Notes ?? string.Empty,
            shiftNo = request.ShiftNo,
            drawerId = request.DrawerId,
        }, JsonOptions);

        // Serializing that string again as the payload property escapes it, so the body sent is
        // one property whose value is a string, e.g. {"payload":"{\"clientKey\":...}"}, not a
        // nested object.
        var wrapper = JsonSerializer.Serialize(new { payload = innerPayload }, JsonOptions);

        _logger.LogInformation(
            "Income/Expense push POST {Url} (clientKey {ClientKey})", url, request.ClientKey);

        try
        {
            using var httpRequest = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(wrapper, Encoding.UTF8, "application/json"),
            };
            httpRequest.Headers.Authorization =
                new AuthenticationHeaderValue("Bearer", accessToken);

            // The Bearer header is already set when the request reaches SendAuthorizedAsync, and
            // ct applies to both the send and the body read.
            using var response = await SendAuthorizedAsync(httpRequest, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            _logger.LogInformation(
                "Income/Expense push HTTP {Status} (clientKey {ClientKey})",
                (int)response.StatusCode, request.ClientKey);

            // On a non-success status the body is not parsed as a result; the numeric status and
            // the message ExtractBcErrorMessage derives from the body are returned instead.
            if (!response.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = ExtractBcErrorMessage(body, (int)response.StatusCode),
                };

            // The body is first read as an OData action reply whose Value carries the result as a
            // JSON string. If that parse gives null, as for a literal null body, or Value is null,
            // the whole body is parsed instead. For example {"value":"{\"a\":1}"} is parsed as
            // {"a":1}. Invalid JSON throws and is turned into a failure by the catch below.
            var odata = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
            var innerJson = odata?.Value ?? body;
            var data = JsonSerializer.Deserialize<IncomeExpensePostResult>(innerJson, JsonOptions);
            // Success is reported only when the unwrapped JSON deserializes to a non-null result;
            // the error message keeps the raw body, not the unwrapped part.
            if (data is null)
                return new() { Success = false, ErrorMessage = $"Unparseable response: {body}" };

            return new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            // Any exception from sending, reading or parsing, including cancellation through ct,
            // ends here and is returned as a failed result instead of being thrown to the caller.
            return BcApiResult<IncomeExpensePostResult>.Failure(ex);
        }
    }

    /// <summary>
    /// Pushes a cash drop for a shift and drawer. Every field arrives as a separate parameter, and
    /// clientKey is a Guid, serialized by System.Text.Json in its standard hyphenated form.
    /// dropType is logged next to clientKey so drops of different types can be told apart in the
    /// log.
    /// </summary>
    public async Task<BcApiResult<CashDropPushResult>> PostCashDropAsync(
        string companyId, string storeId, string deviceId, string shiftNo,
        int staffId, string drawerId, string dropType, string paymentMethod,
        decimal amount, string reference, Guid clientKey,
        CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var payload = JsonSerializer.Serialize(new
        {
            clientKey,
            storeNo = storeId,
            posTerminalNo = deviceId,
            shiftNo,
            staffId,
            drawerId,
            dropType,
            paymentMethod,
            amount,
            reference,
        }, JsonOptions);

        var url = BuildODataActionUrl(config, "DLCCashDropIngest_postCashDrop", companyId);
        // new { payload } takes its property name from the local variable, so renaming that
        // variable would change the field the action receives.
        var wrapper = JsonSerializer.Serialize(new { payload }, JsonOptions);

        _logger.LogInformation(
            "Cash Drop push POST {Url} (clientKey {ClientKey}, dropType {DropType})",
            url, clientKey, dropType);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(wrapper, Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            _logger.LogInformation(
                "Cash Drop push HTTP {Status} (clientKey {ClientKey})",
                (int)response.StatusCode, clientKey);

            // The error message embeds the status code and the raw response body as is, with no
            // extraction step.
            if (!response.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"postCashDrop failed: HTTP {(int)response.StatusCode}. {body}",
                };

            var odata = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
            var innerJson = odata?.Value ?? body;
            var data = JsonSerializer.Deserialize<CashDropPushResult>(innerJson, JsonOptions);
            if (data is null)
                return new() { Success = false, ErrorMessage = $"Unparseable response: {body}" };

            return new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            return BcApiResult<CashDropPushResult>.Failure(ex);
        }
    }

    /// <summary>
    /// Pushes a single drawer entry by the same flow as PostCashDropAsync, adding entry type,
    /// reason code, comment and a posting timestamp.
    /// </summary>
    public async Task<BcApiResult<DrawerEntryPushResult>> PostDrawerEntryAsync(
        string companyId, string storeId, string deviceId, string shiftNo,
        int staffId, string drawerId, string entryType, string paymentMethod,
        decimal amount, string reasonCode, string comment,
        DateTime postedAtUtc, Guid clientKey,
        CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // postedAtUtc is normalized with ToUniversalTime and written in the round-trip "O" format.
        // A value of kind Utc is kept, Local is converted, and Unspecified is treated as local
        // time and shifted. So a UTC value passed with kind Unspecified is moved by the machine's
        // offset.
        var payload = JsonSerializer.Serialize(new
        {
            clientKey,
            storeNo = storeId,
            posTerminalNo = deviceId,
            shiftNo,
            staffId,
            drawerId,
            entryType,
            paymentMethod,
            amount,
            reasonCode,
            comment,
            postedAtUtc = postedAtUtc.ToUniversalTime().ToString("O"),
        }, JsonOptions);

        var url = BuildODataActionUrl(config, "DLCDrawerEntryIngest_postDrawerEntry", companyId);
        var wrapper = JsonSerializer.Serialize(new { payload }, JsonOptions);

        _logger.LogInformation(
            "Drawer entry push POST {Url} (clientKey {ClientKey}, entryType {EntryType})",
            url, clientKey, entryType);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(wrapper, Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            _logger.LogInformation(
                "Drawer entry push HTTP {Status} (clientKey {ClientKey})",
                (int)response.StatusCode, clientKey);

            if (!response.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"postDrawerEntry failed: HTTP {(int)response.StatusCode}. {body}",
                };

            var odata = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
            var innerJson = odata?.Value ?? body;
            var data = JsonSerializer.Deserialize<DrawerEntryPushResult>(innerJson, JsonOptions);
            if (data is null)
                return new() { Success = false, ErrorMessage = $"Unparseable response: {body}" };

            return new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            return BcApiResult<DrawerEntryPushResult>.Failure(ex);
        }
    }

    /// <summary>
    /// POSTs a standalone sale transaction to the posTransactionIngest endpoint.
    /// </summary>
    public async Task<BcApiResult<TransactionPushResult>> PushTransactionAsync(
        string companyId, Guid clientKey, string storeId, string deviceId,
        string payloadJson, CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // Sales use the Solrelia route rather than an OData action, so the caller's payloadJson is
        // carried as a string field next to the routing keys.
        var url = BuildSolreliaUrl(config, companyId, "posTransactionIngest");
        // payloadJson is neither parsed nor checked here; as a string it is escaped into the
        // payload field, so a malformed payload is only rejected by the server. clientKey, storeNo
        // and posTerminalNo sit beside it at the top level, whereas the OData calls place such
        // keys inside the payload string.
        var body = JsonSerializer.Serialize(new
        {
            clientKey, storeNo = storeId, posTerminalNo = deviceId, payload = payloadJson,
        }, JsonOptions);

        _logger.LogInformation(
            "Sale push POST {Url} (clientKey {ClientKey}, store {Store}, device {Device})",
            url, clientKey, storeId, deviceId);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(body, Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            using var response = await SendAuthorizedAsync(request, ct);
            var responseBody = await response.Content.ReadAsStringAsync(ct);
            _logger.LogInformation(
                "Sale push HTTP {Status} (clientKey {ClientKey})",
                (int)response.StatusCode, clientKey);

            if (!response.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"posTransactionIngest insert failed: HTTP {(int)response.StatusCode}. {responseBody}",
                };

            // The response is deserialized directly, with no OData value unwrapping, so the
            // endpoint's JSON must match TransactionPushResult at its top level.
            var result = JsonSerializer.Deserialize<TransactionPushResult>(responseBody, JsonOptions);
            if (result is null)
                return new() { Success = false, ErrorMessage = $"Unparseable response: {responseBody}" };

            return new() { Success = true, Data = result };
        }
        catch (Exception ex)
        {
            return BcApiResult<TransactionPushResult>.Failure(ex);
        }
    }

    /// <summary>
    /// Sends a return identified only by its local number and client key. No store, terminal or
    /// staff fields go into the payload, and this path writes no log entries.
    /// </summary>
    public async Task<BcApiResult<ReturnPushResult>> PushReturnAsync(
        string companyId, string localReturnNo, Guid clientKey,
        CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var payload = JsonSerializer.Serialize(
            new { localReturnNo, clientKey }, JsonOptions);
        var url = BuildODataActionUrl(config, "DLCPosReturnIngest_ingestReturn", companyId);
        var wrapper = JsonSerializer.Serialize(new { payload }, JsonOptions);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(wrapper, Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);

            if (!response.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"ingestReturn failed: HTTP {(int)response.StatusCode}. {body}",
                };

            var odata = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
            var innerJson = odata?.Value ?? body;
            var data = JsonSerializer.Deserialize<ReturnPushResult>(innerJson, JsonOptions);
            if (data is null)
                return new() { Success = false, ErrorMessage = $"Unparseable response: {body}" };

            return new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            return BcApiResult<ReturnPushResult>.Failure(ex);
        }
    }

    /// <summary>
    /// Calls DLCPosSuspendIngest_ingestSuspend to mirror a local suspend into BC.
    ///
    /// Endpoint is the per-procedure OData route
    /// <c>{companyId}/DLCPosSuspendIngest_ingestSuspend</c> with body
    /// <c>{"payload":"&lt;json string&gt;"}</c>.
    /// </summary>
    public async Task<BcApiResult<SuspendPushResult>> PushSuspendAsync(
        string companyId, string payloadJson,
        CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // The URL and access token are computed once and reused by every attempt; this method does
        // not fetch a new token between attempts.
        var url = BuildODataActionUrl(config, "DLCPosSuspendIngest_ingestSuspend", companyId);
        // Three attempts in total. The wait before the second is 800 ms and before the third 1600
        // ms, so at most 2.4 seconds of delay are added, and the third attempt never waits.
        const int maxAttempts = 3;

        for (var attempt = 1; attempt <= maxAttempts; attempt++)
        {
            try
            {
                // A new HttpRequestMessage with freshly serialized content is built on each
                // attempt, because HttpClient refuses to send the same request message twice.
                using var request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = new StringContent(
                        JsonSerializer.Serialize(new { payload = payloadJson }, JsonOptions),
                        Encoding.UTF8, "application/json"),
                };
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

                using var response = await SendAuthorizedAsync(request, ct);
                var body = await response.Content.ReadAsStringAsync(ct);

                if (response.IsSuccessStatusCode)
                {
                    var odata = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
                    var innerJson = odata?.Value ?? body;
                    var data = JsonSerializer.Deserialize<SuspendPushResult>(innerJson, JsonOptions);
                    if (data is null)
                        return new() { Success = false, ErrorMessage = $"Unparseable response: {body}" };
                    return new() { Success = true, Data = data };
                }

                // Retry transient codes.
                var status = (int)response.StatusCode;
                // Only 404, 502, 503 and 504 are retried, and only while attempts remain and ct is
                // not cancelled. Any other status, or any status on the third attempt, is returned
                // at once with the raw body.
                if ((status == 404 || status == 502 || status == 503 || status == 504)
                    && attempt < maxAttempts
                    && !ct.IsCancellationRequested)
                {
                    // Task.Delay observes ct, so cancelling during the wait throws
                    // OperationCanceledException. The first catch filter then fails on
                    // IsCancellationRequested, and the second catch returns the exception as a
                    // failure.
                    await Task.Delay(attempt * 800, ct);
                    continue;
                }

                return new()
                {
                    Success = false,
                    StatusCode = status,
                    ErrorMessage = $"ingestSuspend failed: HTTP {status}. {body}",
                };
            }
            catch (Exception ex) when (ex is not Services.BcAccessDeniedException
                && attempt < maxAttempts && !ct.IsCancellationRequested)
            {
                // Network blip. Wait briefly and try again.
                await Task.Delay(attempt * 800, ct);
                // The filter also catches JSON errors from parsing a success response on the first
                // two attempts, so such a reply leads to the suspend being sent again.
                // BcAccessDeniedException is never retried and goes straight to the catch below.
                continue;
            }
            catch (Exception ex)
            {
                // Reached by BcAccessDeniedException on any attempt, by any exception on the third
                // attempt, and by any exception once ct is cancelled.
                return BcApiResult<SuspendPushResult>.Failure(ex);
            }
        }
        // Every path on the third attempt returns inside the loop, so this line only gives the
        // method its final return after the loop.
        return new() { Success = false, ErrorMessage = "ingestSuspend failed after multiple retries." };
    }

    /// <summary>
    /// Asks BC to resume the requested suspended document and returns the
    /// result metadata so the client can verify it before taking it over.
    /// </summary>
    public async Task<BcApiResult<BcResumeResultDto>> ResumeRemoteSuspendAsync(
        string companyId, string storeId, string documentNo, int staffId,
        CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // The inner payload and its wrapper are serialized once before the loop and reused as the
        // same string on each attempt, while the request message itself is rebuilt per attempt.
        var innerPayload = JsonSerializer.Serialize(
            new { storeNo = storeId, documentNo, staffId }, JsonOptions);
        var url = BuildODataActionUrl(config, "DLCPosResumeAction_resumeSuspend", companyId);
        var wrapper = JsonSerializer.Serialize(new { payload = innerPayload }, JsonOptions);

        // Transient guard mirrors PushSuspendAsync.
        const int maxAttempts = 3;
        for (var attempt = 1; attempt <= maxAttempts; attempt++)
        {
            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = new StringContent(wrapper, Encoding.UTF8, "application/json"),
                };
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

                using var response = await SendAuthorizedAsync(request, ct);
                var body = await response.Content.ReadAsStringAsync(ct);

                if (response.IsSuccessStatusCode)
                {
                    var odata = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
                    var innerJson = odata?.Value ?? body;
                    var data = JsonSerializer.Deserialize<BcResumeResultDto>(innerJson, JsonOptions);
                    if (data is null)
                        return new() { Success = false, ErrorMessage = $"Unparseable response: {body}" };
                    // Here, unlike the other calls, Success is taken from the parsed result. An
                    // HTTP 200 with success=false yields a failed result that still carries Data
                    // for the caller, and it is not retried.
                    return new() { Success = data.Success, Data = data };
                }

                // Three more codes are retried than in PushSuspendAsync: 408, 429 and 500 join
                // 404, 502, 503 and 504. The attempt count, 800 ms-per-attempt delays and
                // cancellation checks are the same.
                var status = (int)response.StatusCode;
                // Retry transients (wake-up, timeouts, throttles, generic 5xx).
                // AL business-error responses come back as 200 with success=false,
                // so they never reach this branch.
                if ((status == 404 || status == 408 || status == 429
                    || status == 500 || status == 502 || status == 503 || status == 504)
                    && attempt < maxAttempts
                    && !ct.IsCancellationRequested)
                {
                    await Task.Delay(attempt * 800, ct);
                    continue;
                }

                return new()
                {
                    Success = false,
                    StatusCode = status,
                    ErrorMessage = $"resumeSuspend failed: HTTP {status}. {body}",
                };
            }
            catch (Exception ex) when (ex is not Services.BcAccessDeniedException
                && attempt < maxAttempts && !ct.IsCancellationRequested)
            {
                await Task.Delay(attempt * 800, ct);
                continue;
            }
            catch (Exception ex)
            {
                return BcApiResult<BcResumeResultDto>.Failure(ex);
            }
        }
        return new() { Success = false, ErrorMessage = "resumeSuspend failed after multiple retries." };
    }

    // ---------- Shift / Drawer ----------

    /// <summary>
    /// Manager verification by name and password. Sends them to
    /// DLCVerifyManagerOverride_verifyManagerOverrideByName, where BC checks
    /// the approver for the requested operation and store.
    /// </summary>
    public async Task<BcApiResult<ManagerOverrideVerification>> VerifyManagerOverrideByNameAsync(
        string companyId, string approverName, string approverPassword, string operation, string storeId,
        CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // approverName and approverPassword go into the inner payload string together with
        // operation and storeNo; this method writes no log entries.
        var innerPayload = JsonSerializer.Serialize(new
        {
            approverName,
            approverPassword,
            operation,
            storeNo = storeId,
        }, JsonOptions);

        var url = BuildODataActionUrl(config, "DLCVerifyManagerOverride_verifyManagerOverrideByName", companyId);
        var wrapper = JsonSerializer.Serialize(new { payload = innerPayload }, JsonOptions);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(wrapper, Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);

            if (!response.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"verifyManagerOverrideByName failed: HTTP {(int)response.StatusCode}. {body}",
                };

            var odata = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
            var innerJson = odata?.Value ?? body;
            var data = JsonSerializer.Deserialize<ManagerOverrideVerification>(innerJson, JsonOptions);
            if (data is null)
                return new() { Success = false, ErrorMessage = $"Unparseable response: {body}" };

            // Success reflects only that the call and the parse worked, not any field of the
            // parsed result, so any approval outcome has to be read from Data.
            return new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            return BcApiResult<ManagerOverrideVerification>.Failure(ex);
        }
    }

    /// <summary>
    /// Asks BC, via DLCVerifyManagerOverride_canStaffApprove, whether this staff
    /// member may approve the given operation, without sending a password.
    /// </summary>
    public async Task<BcApiResult<ManagerOverrideVerification>> CanStaffApproveAsync(
        string companyId, int staffId, string operation, string storeId,
        CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // Only staffId, operation and storeNo are sent. The reply is parsed into the same
        // ManagerOverrideVerification type as the name-and-password check, and Success again
        // ignores its contents.
        var innerPayload = JsonSerializer.Serialize(new
        {
            staffId,
            operation,
            storeNo = storeId,
        }, JsonOptions);

        var url = BuildODataActionUrl(config, "DLCVerifyManagerOverride_canStaffApprove", companyId);
        var wrapper = JsonSerializer.Serialize(new { payload = innerPayload }, JsonOptions);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(wrapper, Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);

            if (!response.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"canStaffApprove failed: HTTP {(int)response.StatusCode}. {body}",
                };

            var odata = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
            var innerJson = odata?.Value ?? body;
            var data = JsonSerializer.Deserialize<ManagerOverrideVerification>(innerJson, JsonOptions);
            if (data is null)
                return new() { Success = false, ErrorMessage = $"Unparseable response: {body}" };

            return new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            return BcApiResult<ManagerOverrideVerification>.Failure(ex);
        }
    }

    /// <summary>
    /// Returns drawer history rows for a store and drawer, optionally narrowed to one shift,
    /// through an OData $filter query on the Solrelia route; sorting happens in memory after the
    /// query returns.
    /// </summary>
    public async Task<BcApiResult<IReadOnlyList<BcDrawerHistoryDto>>> GetDrawerHistoryAsync(
        string companyId, string storeId, string drawerId, string shiftId,
        CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // Server-side filter by store and drawer, and by shift when one is given.
        var url = BuildSolreliaUrl(config, companyId, "posDrawerHistories")
                + $"?$filter=storeId eq '{Uri.EscapeDataString(storeId.Replace("'", "''"))}'"
                + $" and drawerId eq '{Uri.EscapeDataString(drawerId.Replace("'", "''"))}'";
        // Each filter value has its single quotes doubled, the OData escape for a quote inside a
        // string literal, and is then percent-encoded: "A'B" becomes "A''B", then "A%27%27B".
        // storeId and drawerId are dereferenced outside any try block, so null for either throws
        // from the method. shiftId goes through the same steps only when it is neither null nor
        // empty; otherwise every shift of the drawer is requested.
        if (!string.IsNullOrEmpty(shiftId))
            url += $" and shiftNo eq '{Uri.EscapeDataString(shiftId.Replace("'", "''"))}'";
        // Newest first (descending No).
        var first = await QueryDrawerHistoryUrlAsync(url, accessToken, ct);
        // Only a successful result with non-null Data is reordered. A failure, or a success with
        // null Data, is returned exactly as QueryDrawerHistoryUrlAsync produced it.
        if (first.Success && first.Data is not null)
        {
            // OrderByDescending is a stable sort, so rows with equal No keep their query order,
            // and ToList gives the caller a new list rather than first.Data itself.
            var ordered = first.Data.OrderByDescending(d => d.No).ToList();
            return new() { Success = true, Data = ordered };
        }
        return first;
    }
}
