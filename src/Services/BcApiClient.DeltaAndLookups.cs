/*
 * Talks to the BC web API for ship-to updates and deletes, connectivity checks, incremental entity
 * pulls, receipt and sales-export lookups, manager-override checks and shift pushes. Most public
 * methods first load the persisted config and an access token, then build a URL from them. They
 * send through SendAuthorizedAsync and turn the HTTP reply into a result object, a status or rows.
 * Most return a BcApiResult with Success false on failure; the delta pulls throw instead. A delta
 * pull runs GetDeltaAsync or GetDeltaNextAsync into GetDeltaPageAsync, which returns one page's
 * rows, the newest systemModifiedAt seen and a nextLink for the next call. The OData action calls
 * serialize the real request JSON and send it as a string in a ResponsePayload property, then
 * parse the string found in the reply's Value a second time.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Net;

using System.Net.Http;

using System.Net.Http.Headers;

using System.Text;

using System.Text.Json;

using System.Text.RegularExpressions;

using System.Threading;

using System.Threading.Tasks;

using BRARATIA.App.Configuration;

using BRARATIA.App.Services.Sync;

using Microsoft.Extensions.Logging;



namespace BRARATIA.App.Services;



/// <summary>

/// Implements <see cref="IBcApiClient"/>. Reads the persisted config + auth state on every call

/// so live updates to BC URL or tokens are effective immediately.

/// </summary>

public partial class BcApiClient : IBcApiClient

{

    /// <summary>
    /// PATCHes one ship-to row, addressed by its systemId, and returns the row parsed from BC's
    /// reply. The config and token checks run before the try block, so they return plain failures
    /// without any HTTP call.
    /// </summary>
    public async Task<BcApiResult<BcShipToAddressDto>> UpdateShipToAddressAsync(string companyId, Guid systemId, BcShipToAddressDto shipTo, CancellationToken ct = default)

    {

        var config = await _configService.LoadAsync();

        if (config is null) return new BcApiResult<BcShipToAddressDto> { Success = false, ErrorMessage = "Not configured" };

        var token = await _authService.GetAccessTokenAsync();

        // A missing token is reported with status 401, so callers can treat it the same way as a
        // server-side auth rejection.
        if (token is null) return new BcApiResult<BcShipToAddressDto> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var companyUrl = BuildSolreliaUrl(config, companyId, "posCustomerShipTo");
        // Appending the key in parentheses addresses a single entity, e.g.
        // '.../posCustomerShipTo(<guid>)'; Guid's default format gives the hyphenated 36-character
        // form.
        var requestUrl = $"{companyUrl}({systemId})";

        try

        {
            // Null DTO fields are sent as empty strings rather than left out, so all eight fields
            // are written on every update.
            var body = JsonSerializer.Serialize(new
            {
                customerNo = shipTo.CustomerNo ?? string.Empty,
                code = shipTo.Code ?? string.Empty,
                name = shipTo.Name ?? string.Empty,
                address = shipTo.Address ?? string.Empty,
                city = shipTo.City ?? string.Empty,
                postCode = shipTo.PostCode ?? string.Empty,
                countryRegionCode = shipTo.CountryRegionCode ?? string.Empty,
                phoneNo = shipTo.PhoneNo ?? string.Empty,
            }, JsonOptions);

            using var request = new HttpRequestMessage(HttpMethod.Patch, requestUrl);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // If-Match * matches whatever version the row currently has, so the update goes
            // through without first reading its ETag, and a change made in BC in the meantime is
            // overwritten.
            request.Headers.Add("If-Match", "*");
            request.Content = new StringContent(body, Encoding.UTF8, "application/json");

            using var response = await SendAuthorizedAsync(request, ct);
            // The body is read before the status check so that a failure message can carry BC's
            // error text, e.g. 'Failed to update ship-to address: HTTP 400. {...}'.
            var responseBody = await response.Content.ReadAsStringAsync(ct);

            if (!response.IsSuccessStatusCode)
            {
                var status = (int)response.StatusCode;
                return new BcApiResult<BcShipToAddressDto>
                {
                    Success = false,
                    StatusCode = status,
                    ErrorMessage = $"Failed to update ship-to address: HTTP {status}. {responseBody}"
                };
            }

            var result = JsonSerializer.Deserialize<BcShipToAddressDto>(responseBody, JsonOptions);
            return new BcApiResult<BcShipToAddressDto> { Success = true, Data = result };
        }
        catch (Exception ex)
        {
            // Exceptions from sending, reading or parsing all end here, including cancellation, so
            // past the token check this method reports failures as results instead of throwing.
            return BcApiResult<BcShipToAddressDto>.Failure(ex);
        }

    }



    /// <summary>
    /// Deletes one ship-to row by systemId, using the same URL form and unconditional If-Match as
    /// the update. Data is true only after a success status, and the response body is read only
    /// when a failure message needs its text.
    /// </summary>
    public async Task<BcApiResult<bool>> DeleteShipToAddressAsync(string companyId, Guid systemId, CancellationToken ct = default)

    {

        var config = await _configService.LoadAsync();

        if (config is null) return new BcApiResult<bool> { Success = false, ErrorMessage = "Not configured" };

        var token = await _authService.GetAccessTokenAsync();

        if (token is null) return new BcApiResult<bool> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var companyUrl = BuildSolreliaUrl(config, companyId, "posCustomerShipTo");
        var requestUrl = $"{companyUrl}({systemId})";

        try

        {

            using var request = new HttpRequestMessage(HttpMethod.Delete, requestUrl);

            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            request.Headers.Add("If-Match", "*");



            using var response = await SendAuthorizedAsync(request, ct);

            if (!response.IsSuccessStatusCode)

            {

                var errorBody = await response.Content.ReadAsStringAsync(ct);

                var status = (int)response.StatusCode;

                return new BcApiResult<bool> { Success = false, StatusCode = status, ErrorMessage = $"Failed to delete ship-to address: HTTP {status}. {errorBody}" };

            }



            return new BcApiResult<bool> { Success = true, Data = true };

        }

        catch (Exception ex)

        {

            return BcApiResult<bool>.Failure(ex);

        }

    }



    /// <summary>
    /// Probes BC with one small authenticated read and maps the outcome to a status instead of
    /// throwing. Missing config or an unreachable server gives Offline, auth problems give
    /// SignInRequired, a refusal gives AccessDenied, and any other failure gives Error.
    /// </summary>
    public async Task<BcConnectionStatus> CheckConnectivityAsync(CancellationToken ct = default)
    {

        try

        {

            var config = await _configService.LoadAsync();

            // Without config there is no URL to probe, so this counts as Offline rather than
            // Error.
            if (config is null)

            {

                return BcConnectionStatus.Offline;

            }



            var token = await _authService.GetAccessTokenAsync();

            if (token is null)

            {

                // No token AND interactive re-auth recently failed with a permanent OAuth

                // error → the user must sign in interactively. A refresh that just hit a

                // transient network failure leaves SignInExpired false, so connectivity stays

                // Offline rather than turning diagnostics red on a network glitch.

                return _authService.SignInExpired || _authService.CurrentUser is null

                    ? BcConnectionStatus.SignInRequired

                    : BcConnectionStatus.Offline;

            }



            // $top=1 asks for at most one company. A success therefore shows that the URL, the
            // token and the network all work, while the reply stays small.
            var baseUrl = BuildApiUrl(config, "companies") + "?$top=1";

            using var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);

            // The linked source also honours the caller's token. Either one firing raises
            // TaskCanceledException, which the catch below reports as Offline.
            cts.CancelAfter(TimeSpan.FromSeconds(10));



            using var request = new HttpRequestMessage(HttpMethod.Get, baseUrl);

            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);



            using var response = await SendAuthorizedAsync(request, cts.Token);

            if (response.IsSuccessStatusCode)

            {

                return BcConnectionStatus.Connected;

            }



            // A 401 that arrives as a response rather than as an exception also means the token is
            // no longer accepted.
            if (response.StatusCode == HttpStatusCode.Unauthorized)

            {

                return BcConnectionStatus.SignInRequired;

            }



            // Any other non-success status, e.g. 404 or 500, means the server answered but the API
            // call could not be used.
            return BcConnectionStatus.Error;

        }

        catch (BcAccessDeniedException ex)

        {

            // Signed in but the account can't use this API: no permission set, or the API

            // service isn't registered for that company in BC. Must NOT fall

            // through to the generic HttpRequestException → Offline handler below — the BC

            // server IS reachable, so a red "offline" banner would mislead the cashier.

            return ex.StatusCode == HttpStatusCode.Unauthorized

                ? BcConnectionStatus.SignInRequired   // stale/not‑entitled token — sign in again

                : BcConnectionStatus.AccessDenied;    // 403: signed in, but not permitted
        }

        catch (HttpRequestException)

        {

            // Connection-level failures such as a DNS error or a refused connection mean the
            // server could not be reached.
            return BcConnectionStatus.Offline;

        }

        catch (TaskCanceledException)

        {

            // Covers both the 10-second limit and cancellation by the caller, so neither one
            // propagates out of this method.
            return BcConnectionStatus.Offline;

        }

        catch

        {

            // Anything else, including a failure while loading config or the token, is reported as
            // Error rather than thrown.
            return BcConnectionStatus.Error;

        }

    }



    /// <summary>
    /// Starts an incremental pull of entitySet: rows changed after cursor, oldest first, optionally
    /// narrowed by extraFilter and limited to the fields SelectFor gives for T. Missing config, a
    /// missing token and HTTP failures throw here, so the caller must handle exceptions rather than
    /// inspect a result.
    /// </summary>
    public async Task<DeltaResult<T>> GetDeltaAsync<T>(

        string companyId,

        string entitySet,

        string? cursor,

        int batchSize = 0,

        string? extraFilter = null,

        CancellationToken ct = default) where T : IHasSystemMeta

    {

        var config = await _configService.LoadAsync()

            ?? throw new InvalidOperationException("Not configured — cannot pull delta in dev mode");

        var token = await _authService.GetAccessTokenAsync()

            ?? throw new InvalidOperationException("Not signed in — no access token for delta pull");



        var companyUrl = BuildSolreliaUrl(config, companyId, entitySet);



        // Rows ordered by systemModifiedAt; a server-side $filter on the cursor replaces

        // draining every row on every pull. nextLink paging covers larger result sets.

        var url = companyUrl + "?$orderby=systemModifiedAt";

        var filters = new List<string>();

        // gt excludes a row whose systemModifiedAt equals the cursor exactly, so the last row of
        // the previous pull is not fetched again. EscapeDataString encodes ':' and '+', so an
        // offset such as '+02:00' is not read as a space in the query. A blank cursor pulls from
        // the start.
        if (!string.IsNullOrWhiteSpace(cursor))

            filters.Add($"systemModifiedAt gt {Uri.EscapeDataString(cursor)}");

        // extraFilter is added unescaped and joined with 'and', so it must already be valid OData
        // filter syntax. With both filters present the query reads '$filter=systemModifiedAt gt
        // <cursor> and <extraFilter>'.
        if (!string.IsNullOrWhiteSpace(extraFilter))

            filters.Add(extraFilter);

        if (filters.Count > 0)

            url += "&$filter=" + string.Join(" and ", filters);



        // The first page uses this $select URL; nextLink pages are followed verbatim.



        var select = SelectFor<T>(entitySet);

        // With no select list the server returns all fields, and selectApplied is false, so no
        // rejected-field retry can happen. The retry lambda reruns GetDeltaAsync with the same
        // arguments, so config, token and select list are all rebuilt.
        if (select is not null)

            url += "&$select=" + select;



        // A rejected $select (a field missing on this tenant's BC) recurses from inside

        // GetDeltaPageAsync; that retry's result is returned directly.

        return await GetDeltaPageAsync<T>(url, entitySet, batchSize, token, selectApplied: select is not null, retryWithoutRejectedField: () => GetDeltaAsync<T>(companyId, entitySet, cursor, batchSize, extraFilter, ct), ct);

    }



    /// <summary>
    /// Follows a nextLink from an earlier page exactly as given, so its filter, order and select
    /// carry over. Config is not reloaded, only a fresh token is fetched, and the rejected-field
    /// retry is off.
    /// </summary>
    public async Task<DeltaResult<T>> GetDeltaNextAsync<T>(

        string nextLink,

        int batchSize = 0,

        CancellationToken ct = default) where T : IHasSystemMeta

    {

        var token = await _authService.GetAccessTokenAsync()

            ?? throw new InvalidOperationException("Not signed in — no access token for delta pull");

        return await GetDeltaPageAsync<T>(nextLink, EntitySetOf(nextLink), batchSize, token, selectApplied: false, retryWithoutRejectedField: null, ct);

    }



    /// <summary>The entity-set segment of <paramref name="url"/>'s path, query string ignored.</summary>

    private static string EntitySetOf(string url)

    {

        // Example: '.../companies(<id>)/posItems?$skiptoken=abc' becomes
        // '.../companies(<id>)/posItems', and the text after the last slash, 'posItems', is
        // returned.
        var path = url.Split('?')[0];

        // With no slash, LastIndexOf gives -1, so slash is 0 and the whole path is returned; a
        // trailing slash yields an empty string.
        var slash = path.LastIndexOf('/') + 1;

        return path.Substring(slash, path.Length - slash);

    }



    /// <summary>
    /// Fetches and parses one page. When BC rejects a $select field, it hands off to the supplied
    /// callback; any other HTTP failure throws. Otherwise it returns the page's rows, their newest
    /// systemModifiedAt and the nextLink, which is null on the last page.
    /// </summary>
    private async Task<DeltaResult<T>> GetDeltaPageAsync<T>(

        string url,

        string entitySet,

        int batchSize,

        string token,

        bool selectApplied,

        Func<Task<DeltaResult<T>>>? retryWithoutRejectedField,

        CancellationToken ct) where T : IHasSystemMeta

    {

        // Checked before the request is built, so a pull cancelled between pages stops without
        // another round trip.
        ct.ThrowIfCancellationRequested();



        _logger.LogDebug("BC delta GET {Url}", url);

        using var request = new HttpRequestMessage(HttpMethod.Get, url);

        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

        MarkReadOnly(request);

        // Page-size cap ("odata.maxpagesize=N") only when a batch size was given.

        if (batchSize > 0)

            request.Headers.TryAddWithoutValidation(PreferHeader, MaxPageSizePreference + batchSize);

        using var response = await SendAuthorizedAsync(request, ct);

        // The body is read on every path: the rejected-field check and the exception message both
        // need it.
        var body = await response.Content.ReadAsStringAsync(ct);



        // A $select naming a field BC doesn't expose fails the whole request. If the error

        // names the rejected field, exclude it and re-pull this same page.

        if (!response.IsSuccessStatusCode && selectApplied && retryWithoutRejectedField is not null)

        {

            // RejectedSelectField gets the status, the body and T. A null result means the failure
            // is not a recognisable missing field, so control falls through to the throw below.
            var missing = RejectedSelectField(response.StatusCode, body, typeof(T));

            if (missing is not null)

            {

                // Recorded against entitySet before the retry so that the rebuilt select list can
                // leave the field out.
                ExcludeSelectField(entitySet, missing);

                _logger.LogWarning("Delta pull '{Entity}': BC has no field '{Field}'; leaving it out of the field list", entitySet, missing);

                return await retryWithoutRejectedField();

            }

        }



        if (!response.IsSuccessStatusCode)

        {

            // The status code travels on the exception, so callers can tell 401 from 500 without
            // parsing the message, which also includes the URL and the body.
            throw new HttpRequestException($"Delta pull for '{entitySet}' failed: HTTP {(int)response.StatusCode}. URL: {url}. Body: {body}", null, response.StatusCode);

        }



        if (entitySet == "posStores")

            _logger.LogInformation("RAW posStores response: {Body}", body);



        // A null page, or a null or empty Value, yields no rows and a null max.
        var page = JsonSerializer.Deserialize<ODataPage<T>>(body, JsonOptions);

        var rows = new List<T>();

        DateTime? max = null;

        if (page?.Value is { Count: > 0 })

        {

            foreach (var row in page.Value)

            {

                rows.Add(row);

                // Keeps the largest value rather than the last row's. Rows modified at 10:00,
                // 10:05 and 10:03 give 10:05; with the $orderby used on the first page this is
                // normally the last row.
                if (max is null || row.SystemModifiedAt > max) max = row.SystemModifiedAt;

            }

        }



        _logger.LogInformation(

            "Delta pull '{Entity}': {Count} record(s), maxModified={Max}, more={More}",

            entitySet, rows.Count, max, page?.NextLink is not null);

        return new DeltaResult<T>(rows, max, page?.NextLink);

    }



    // -------------------------------------------------------------------

    // Receipt lookup / sales export / manager override

    // -------------------------------------------------------------------



    public async Task<BcApiResult<IReadOnlyList<RetailTransactionPullDto>>> LookupReceiptAsync(string companyId, string receiptNo, CancellationToken ct = default)

    {

        // The receipt lookup calls an OData action rather than reading an entity set. Config and
        // token failures return before any request, and a missing token is marked 401.
        var config = await _configService.LoadAsync();

        if (config is null) return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>> { Success = false, ErrorMessage = "Not configured" };

        var token = await _authService.GetAccessTokenAsync();

        if (token is null) return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };



        var actionUrl = BuildODataActionUrl(config, "ZALDAREXTransactionExport_lookupReceipt", companyId);

        // The action takes one string argument, so { receiptNo } is serialized first and then
        // wrapped. The wire body is e.g. a ResponsePayload property holding '{"receiptNo":"R-1"}'
        // as an escaped string; property casing follows JsonOptions.
        var payload = JsonSerializer.Serialize(new { receiptNo }, JsonOptions);



        try

        {

            using var request = new HttpRequestMessage(HttpMethod.Post, actionUrl)

            {

                Content = new StringContent(JsonSerializer.Serialize(new { ResponsePayload = payload }, JsonOptions), Encoding.UTF8, "application/json"),

            };

            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using var response = await SendAuthorizedAsync(request, ct);

            var body = await response.Content.ReadAsStringAsync(ct);



            _logger.LogInformation("Receipt lookup {ReceiptNo} HTTP {Status}", receiptNo, (int)response.StatusCode);



            if (!response.IsSuccessStatusCode)

            {

                // ExtractBcErrorMessage is given the body and the status, so the message comes
                // from BC's error payload rather than from raw text as in the other calls.
                return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>>

                {

                    Success = false,

                    StatusCode = (int)response.StatusCode,

                    ErrorMessage = ExtractBcErrorMessage(body, (int)response.StatusCode),

                };

            }



            var envelope = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);

            // The action's return value arrives as a JSON string in Value that holds the actual
            // list. If Value is missing, the whole body is parsed as the list instead.
            var jsonPayload = envelope?.Value ?? body;

            // A blank payload or a JSON null gives an empty list, so an empty answer is a Success
            // with zero rows, not a failure.
            var data = string.IsNullOrWhiteSpace(jsonPayload)

                ? new List<RetailTransactionPullDto>()

                : JsonSerializer.Deserialize<List<RetailTransactionPullDto>>(jsonPayload, JsonOptions) ?? new List<RetailTransactionPullDto>();



            return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>> { Success = true, Data = data };

        }

        catch (Exception ex)

        {

            return BcApiResult<IReadOnlyList<RetailTransactionPullDto>>.Failure(ex);

        }

    }



    /// <summary>
    /// Fetches one store's and one terminal's sales for a date range from posSalesExport with a
    /// POST. Only the dates are sent: the time of day is dropped, and the values are formatted as
    /// they stand, without conversion to UTC.
    /// </summary>
    public async Task<BcApiResult<IReadOnlyList<RetailTransactionPullDto>>> GetRetailTransactionsAsync(string companyId, string storeId, string deviceId, DateTime fromUtc, DateTime toUtc, CancellationToken ct = default)

    {

        var config = await _configService.LoadAsync();

        if (config is null) return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>> { Success = false, ErrorMessage = "Not configured" };

        var token = await _authService.GetAccessTokenAsync();

        if (token is null) return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };



        var actionUrl = BuildSolreliaUrl(config, companyId, "posSalesExport");



        // Serialized without JsonOptions, so the PascalCase names go over the wire exactly as
        // written here.
        var body = JsonSerializer.Serialize(new

        {

            StoreId = storeId,

            TerminalId = deviceId,

            FromDate = fromUtc.ToString("yyyy-MM-dd"),

            ToDate = toUtc.ToString("yyyy-MM-dd"),

        });



        try

        {

            using var request = new HttpRequestMessage(HttpMethod.Post, actionUrl)

            {

                Content = new StringContent(body, Encoding.UTF8, "application/json"),

            };

            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);



            _logger.LogInformation("BC retail transaction export POST {Url} store={StoreId} device={DeviceId} [{From:yyyy-MM-dd},{To:yyyy-MM-dd}]", actionUrl, storeId, deviceId, fromUtc, toUtc);

            using var response = await SendAuthorizedAsync(request, ct);

            var respBody = await response.Content.ReadAsStringAsync(ct);

            // Log RAW response body to verify BC Web Service output before any filtering/mapping

            _logger.LogInformation("BC retail transaction export RESPONSE store={StoreId}: {Body}", storeId, respBody);

            if (!response.IsSuccessStatusCode)

            {

                return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>>

                {

                    Success = false,

                    StatusCode = (int)response.StatusCode,

                    ErrorMessage = $"posSalesExport failed: HTTP {(int)response.StatusCode}. {respBody}",

                };

            }



            // This reply is an envelope carrying ErrorText and ResponsePayload rather than Value.
            // A JSON null body yields a null envelope and a failure.
            var envelope = JsonSerializer.Deserialize<ExportResponseEnvelope>(respBody, JsonOptions);

            if (envelope is null)

            {

                return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>> { Success = false, ErrorMessage = "Empty export response" };

            }

            // A non-empty ErrorText is a failure even after an HTTP success, and any payload is
            // then ignored.
            if (!string.IsNullOrEmpty(envelope.ErrorText))

            {

                return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>> { Success = false, ErrorMessage = envelope.ErrorText };

            }

            // No payload means nothing to return for the range: Success with an empty array.
            if (string.IsNullOrEmpty(envelope.ResponsePayload))

            {

                return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>> { Success = true, Data = Array.Empty<RetailTransactionPullDto>() };

            }



            // ResponsePayload is itself JSON text and is parsed a second time into the list.
            var list = JsonSerializer.Deserialize<List<RetailTransactionPullDto>>(envelope.ResponsePayload, JsonOptions) ?? new List<RetailTransactionPullDto>();

            return new BcApiResult<IReadOnlyList<RetailTransactionPullDto>> { Success = true, Data = list };

        }

        catch (Exception ex)

        {

            return BcApiResult<IReadOnlyList<RetailTransactionPullDto>>.Failure(ex);

        }

    }



    /// <summary>
    /// Asks BC to check an approver's staff id and password for one operation at one store, using
    /// the same serialize-then-wrap body and Value unwrapping as the receipt lookup. Success only
    /// says the call and the parse worked; BC's verdict is inside Data.
    /// </summary>
    public async Task<BcApiResult<ManagerOverrideVerification>> VerifyManagerOverrideAsync(

        string companyId,

        int approverStaffId,

        string approverPassword,

        string operation,

        string storeId,

        CancellationToken ct = default)

    {

        var config = await _configService.LoadAsync();

        if (config is null) return new BcApiResult<ManagerOverrideVerification> { Success = false, ErrorMessage = "Not configured" };

        var token = await _authService.GetAccessTokenAsync();

        if (token is null) return new BcApiResult<ManagerOverrideVerification> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };



        var payload = JsonSerializer.Serialize(new

        {

            approverStaffId,

            approverPassword,

            operation,

            storeId,

        }, JsonOptions);





        var actionUrl = BuildODataActionUrl(config, "ZALDAREXVerifyManagerOverride_verifyManagerOverride", companyId);

        var wrapper = JsonSerializer.Serialize(new { ResponsePayload = payload }, JsonOptions);



        try

        {

            using var request = new HttpRequestMessage(HttpMethod.Post, actionUrl)

            {

                Content = new StringContent(wrapper, Encoding.UTF8, "application/json"),

            };

            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using var response = await SendAuthorizedAsync(request, ct);

            var body = await response.Content.ReadAsStringAsync(ct);



            if (!response.IsSuccessStatusCode)

            {

                return new BcApiResult<ManagerOverrideVerification>

                {

                    Success = false,

                    StatusCode = (int)response.StatusCode,

                    ErrorMessage = $"verifyManagerOverride failed: HTTP {(int)response.StatusCode}. {body}",

                };

            }



            var envelope = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);

            var json = envelope?.Value ?? body;

            var result = JsonSerializer.Deserialize<ManagerOverrideVerification>(json, JsonOptions);

            // Deserialize returns null for a JSON null payload, which is reported as unparseable
            // with the raw body attached.
            if (result is null)

            {

                return new BcApiResult<ManagerOverrideVerification> { Success = false, ErrorMessage = "Unparseable response: " + body };

            }

            return new BcApiResult<ManagerOverrideVerification> { Success = true, Data = result };

        }

        catch (Exception ex)

        {

            return BcApiResult<ManagerOverrideVerification>.Failure(ex);

        }

    }

    // ------------------------------------------------------------------------
    // Shift / deposit close push (ZALDAREXPosShiftIngest)
    // ------------------------------------------------------------------------

    public async Task<BcApiResult<ShiftOpenResult>> PushShiftTransitionAsync(
        string companyId,
        string storeCode,
        string deviceId,
        string shiftNo,
        string transitionType,
        string ownerUserName,
        DateTime transitionAtUtc,
        Guid clientKey,
        CancellationToken ct = default,
        ShiftReconciliationPayload? reconciliation = null)
    {
        // Sends one shift transition, tagged with transitionType and clientKey, to the
        // shift-ingest action and parses the reply as a ShiftOpenResult. Config and token checks
        // return before any request is made.
        var config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<ShiftOpenResult> { Success = false, ErrorMessage = "Not configured" };
        var token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<ShiftOpenResult> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // ToUniversalTime treats an Unspecified value as local time, and 'o' gives ISO 8601 with a
        // trailing Z, e.g. '...T14:30:00.0000000Z'. Two anonymous shapes are used so that,
        // whatever JsonOptions does with nulls, no Reconciliation key appears when there is none.
        var atUtc = transitionAtUtc.ToUniversalTime().ToString("o");

        // No reconciliation → the unchanged 7-field body; with reconciliation, the cashier's
        // counted snapshot is sent along with it.
        var payload = reconciliation is null
            ? JsonSerializer.Serialize(new
            {
                StoreId = storeCode,
                DeviceId = deviceId,
                ShiftNo = shiftNo,
                TransitionType = transitionType,
                ShiftOwnerId = ownerUserName,
                TransitionAt = atUtc,
                ClientKey = clientKey
            }, JsonOptions)
            : JsonSerializer.Serialize(new
            {
                StoreId = storeCode,
                DeviceId = deviceId,
                ShiftNo = shiftNo,
                TransitionType = transitionType,
                ShiftOwnerId = ownerUserName,
                TransitionAt = atUtc,
                ClientKey = clientKey,
                Reconciliation = reconciliation
            }, JsonOptions);

        var actionUrl = BuildODataActionUrl(config, ShiftTransitionAction, companyId);

        // clientKey is logged on both the request and the response line, so one push can be
        // matched across them.
        _logger.LogInformation("Shift-transition push POST {Url} ({Transition}, clientKey {ClientKey})",
            actionUrl, transitionType, clientKey);
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, actionUrl)
            {
                Content = new StringContent(JsonSerializer.Serialize(new { ResponsePayload = payload }, JsonOptions), Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            _logger.LogInformation("Shift-transition push HTTP {Status} (clientKey {ClientKey})", (int)response.StatusCode, clientKey);
            if (!response.IsSuccessStatusCode)
            {
                return new BcApiResult<ShiftOpenResult>
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"shiftTransition failed: HTTP {(int)response.StatusCode}. {body}",
                };
            }
            var envelope = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
            // Unwraps the string in Value when present, otherwise uses the raw body, then parses
            // it into ShiftOpenResult; a JSON null becomes the unparseable failure below.
            var json = envelope?.Value ?? body;
            var result = JsonSerializer.Deserialize<ShiftOpenResult>(json, JsonOptions);
            if (result is null)
                return new BcApiResult<ShiftOpenResult> { Success = false, ErrorMessage = "Unparseable response: " + body };
            return new BcApiResult<ShiftOpenResult> { Success = true, Data = result };
        }
        catch (Exception ex)
        {
            return BcApiResult<ShiftOpenResult>.Failure(ex);
        }
    }

    public async Task<BcApiResult<ShiftOpenResult>> OpenShiftAsync(
        string companyId,
        string storeId,
        int staffId,
        DateTime startDateTimeUtc,
        Guid clientKey,
        string ownerUserName,
        string deviceId,
        CancellationToken ct = default)
    {
        // Opens a shift in BC for staffId at storeId through the openShift action, with the same
        // wrapping, logging and result handling as PushShiftTransitionAsync. The start time is
        // sent as UTC in round-trip form.
        var config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<ShiftOpenResult> { Success = false, ErrorMessage = "Not configured" };
        var token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<ShiftOpenResult> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // ShiftOwnerId = the signed-in user, DeviceId = this terminal, so BC can attach the
        // shift's owner to this terminal.
        var payload = JsonSerializer.Serialize(new
        {
            StoreId = storeId,
            StaffId = staffId,
            StartDateTime = startDateTimeUtc.ToUniversalTime().ToString("o"),
            ClientKey = clientKey,
            ShiftOwnerId = ownerUserName,
            DeviceId = deviceId
        }, JsonOptions);

        // The action name is written out here, not taken from ShiftTransitionAction as the
        // transition push does.
        var actionUrl = BuildODataActionUrl(config, "ZALDAREXPosShiftIngest_openShift", companyId);
        _logger.LogInformation("Shift-open push POST {Url} (clientKey {ClientKey})", actionUrl, clientKey);
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, actionUrl)
            {
                Content = new StringContent(JsonSerializer.Serialize(new { ResponsePayload = payload }, JsonOptions), Encoding.UTF8, "application/json"),
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            _logger.LogInformation("Shift-open push HTTP {Status} (clientKey {ClientKey})", (int)response.StatusCode, clientKey);
            if (!response.IsSuccessStatusCode)
            {
                return new BcApiResult<ShiftOpenResult>
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"openShift failed: HTTP {(int)response.StatusCode}. {body}",
                };
            }
            var envelope = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
            var json = envelope?.Value ?? body;
            var result = JsonSerializer.Deserialize<ShiftOpenResult>(json, JsonOptions);
            if (result is null)
                return new BcApiResult<ShiftOpenResult> { Success = false, ErrorMessage = "Unparseable response: " + body };
            return new BcApiResult<ShiftOpenResult> { Success = true, Data = result };
        }
        catch (Exception ex)
        {
            // As with the other calls, failures in sending, reading or parsing, including
            // cancellation, come back as a failed result rather than an exception.
            return BcApiResult<ShiftOpenResult>.Failure(ex);
        }
    }
}
