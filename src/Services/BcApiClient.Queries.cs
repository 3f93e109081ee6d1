/*
 * Reads and writes company-scoped records over HTTP against the BC API: drawer history entries,
 * the company currency, inventory lookups through an OData action, retail order posted flags,
 * distribution schedules, sync jobs, and sync session reports. Each operation first loads the
 * stored configuration and an access token, and returns a failed BcApiResult without sending
 * anything when either is missing; a missing token carries status 401. Requests carry the token as
 * a Bearer header and go through SendAuthorizedAsync. Most non-success responses become failed
 * results that quote the status code and response body, and exceptions raised while sending or
 * parsing are caught and turned into results with Failure. Plain entity-set reads share
 * GetSolreliaListAsync, which keeps following next links until no page offers one.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using BRARATIA.App.Configuration;
using BRARATIA.App.Services.Sync;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public partial class BcApiClient : IBcApiClient
{
    /// <summary>
    /// Builds a filter on storeId and shiftNo, then hands the finished URL to
    /// QueryDrawerHistoryUrlAsync. The configuration and token checks run before any URL is built,
    /// so a missing configuration returns a failure with no status code at all.
    /// </summary>
    public async Task<BcApiResult<IReadOnlyList<BcDrawerHistoryDto>>> GetShiftDrawerHistoryAsync(
        string companyId, string storeId, string shiftNo, CancellationToken ct = default)
    {
        BraratiaConfig? config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<IReadOnlyList<BcDrawerHistoryDto>> { Success = false, ErrorMessage = "Not configured" };

        string? token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<IReadOnlyList<BcDrawerHistoryDto>> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        string baseUrl = BuildSolreliaUrl(config, companyId, "posDrawerHistories");
        // Single quotes in each value are doubled first, which is the OData string-literal escape,
        // and only then percent-encoded. For example, store A'1 becomes the literal 'A''1'. A null
        // storeId or shiftNo throws here, before any try block, instead of producing a failure
        // result.
        string query = $"?$filter=storeId eq '{Uri.EscapeDataString(storeId.Replace("'", "''"))}' and shiftNo eq '{Uri.EscapeDataString(shiftNo.Replace("'", "''"))}'";
        string url = baseUrl + query;

        return await QueryDrawerHistoryUrlAsync(url, token, ct);
    }

    /// <summary>
    /// Sends a GET to a URL that is already built and reads the OData collection wrapper. The body
    /// is read before the status check so that an error result can quote it.
    /// </summary>
    private async Task<BcApiResult<IReadOnlyList<BcDrawerHistoryDto>>> QueryDrawerHistoryUrlAsync(string url, string token, CancellationToken ct)
    {
        // Logs the whole URL, including the encoded filter values, at debug level only.
        _logger.LogDebug("GET drawer history URL: {Url}", url);
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using HttpResponseMessage response = await SendAuthorizedAsync(request, ct);
            string body = await response.Content.ReadAsStringAsync(ct);
            if (!response.IsSuccessStatusCode)
            {
                int code = (int)response.StatusCode;
                return new BcApiResult<IReadOnlyList<BcDrawerHistoryDto>>
                {
                    Success = false,
                    StatusCode = code,
                    ErrorMessage = $"Failed to fetch drawer history: HTTP {code}. {body}"
                };
            }

            // A body of JSON null deserializes to null, and a payload without a value property
            // leaves Value null. Both cases collapse to an empty array on the next line, so the
            // caller receives Success with zero rows rather than null Data.
            ODataResponse<BcDrawerHistoryDto>? parsed = JsonSerializer.Deserialize<ODataResponse<BcDrawerHistoryDto>>(body, JsonOptions);
            BcDrawerHistoryDto[] value = parsed?.Value ?? [];
            return new BcApiResult<IReadOnlyList<BcDrawerHistoryDto>> { Success = true, Data = value };
        }
        catch (Exception ex)
        {
            // The catch covers sending, reading, and deserializing. A cancelled token also lands
            // here as an OperationCanceledException and is returned as a failure result instead of
            // being rethrown.
            _logger.LogError(ex, "Error fetching drawer history from URL {Url}", url);
            return BcApiResult<IReadOnlyList<BcDrawerHistoryDto>>.Failure(ex);
        }
    }

    /// <summary>
    /// POSTs the entry, serialized with the shared JsonOptions, to the same posDrawerHistories set
    /// that the shift query reads, and returns the entity parsed from the response. Serialization
    /// happens inside the try, so a serializer exception also ends as a failure result.
    /// </summary>
    public async Task<BcApiResult<BcDrawerHistoryDto>> CreateDrawerHistoryEntryAsync(
        string companyId, BcDrawerHistoryDto entry, CancellationToken ct = default)
    {
        BraratiaConfig? config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<BcDrawerHistoryDto> { Success = false, ErrorMessage = "Not configured" };

        string? token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<BcDrawerHistoryDto> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        string url = BuildSolreliaUrl(config, companyId, "posDrawerHistories");

        try
        {
            string json = JsonSerializer.Serialize(entry, JsonOptions);
            
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            using HttpResponseMessage response = await SendAuthorizedAsync(request, ct);
            string body = await response.Content.ReadAsStringAsync(ct);
            
            if (!response.IsSuccessStatusCode)
            {
                int code = (int)response.StatusCode;
                return new BcApiResult<BcDrawerHistoryDto>
                {
                    Success = false,
                    StatusCode = code,
                    ErrorMessage = $"Failed to create drawer history: HTTP {code}. {body}"
                };
            }
            
            // Data is whatever the success body deserializes to; a literal JSON null gives Success
            // true with null Data.
            var created = JsonSerializer.Deserialize<BcDrawerHistoryDto>(body, JsonOptions);
            return new BcApiResult<BcDrawerHistoryDto> { Success = true, Data = created };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error creating drawer history entry");
            return BcApiResult<BcDrawerHistoryDto>.Failure(ex);
        }
    }

    /// <summary>
    /// Reads the companyInformation record and pulls out currencyCode. The method takes no
    /// cancellation token, and neither the send nor the body read is given one. Success with an
    /// empty string means the call worked but no string currency was found, which is distinct from
    /// a failed call.
    /// </summary>
    public async Task<BcApiResult<string>> GetCompanyCurrencyAsync(string companyId)
    {
        BraratiaConfig? config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<string> { Success = false, ErrorMessage = "Not configured" };

        string? token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<string> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // Use the companyInformation entity set for the current company
        // (includes "currencyCode": e.g. "EUR").
        string url = BuildApiUrl(config, "companies(" + companyId + ")/companyInformation");
        // The URL is logged at information level on every call, and the raw body is logged the
        // same way after the send, before the status check.
        _logger.LogInformation("BC API GET {Url}", url);
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            
            using HttpResponseMessage response = await SendAuthorizedAsync(request);
            string body = await response.Content.ReadAsStringAsync();
            
            _logger.LogInformation("Raw companyInformation body: {Body}", body);
            
            if (!response.IsSuccessStatusCode)
            {
                _logger.LogWarning("Failed to fetch company information: HTTP {StatusCode}. Response: {Body}", response.StatusCode, body);
                return new BcApiResult<string>
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"Failed to fetch company information: HTTP {(int)response.StatusCode}. Response: {body}"
                };
            }

            // A success body that is not valid JSON makes Parse throw a JsonException. The catch
            // at the end logs it under the network-error message and returns a failure.
            using var doc = JsonDocument.Parse(body);

            // The BC API GET may return either the raw entity (with OData annotations)
            // or a value-wrapped response { "@odata.context": "...", "value": [ entity ] }.
            // Normalize: if "value" exists as an array, use its first element.
            JsonElement root = doc.RootElement;
            JsonElement entity = root;
            // An empty value array leaves entity pointing at the wrapper root. The root has no
            // currencyCode, so the call falls through to an empty-string success. TryGetProperty
            // requires the root to be a JSON object; a top-level array throws
            // InvalidOperationException, which the catch turns into a failure.
            if (root.TryGetProperty("value", out JsonElement array) && array.ValueKind == JsonValueKind.Array)
            {
                if (array.GetArrayLength() > 0)
                {
                    entity = array[0];
                }
            }

            if (entity.TryGetProperty("currencyCode", out JsonElement reqProp))
            {
                // A JSON null currencyCode is logged as the text "null" with kind Null. It then
                // fails the string check below, so it ends as an empty-string success, not null
                // Data.
                string curStr = reqProp.ValueKind == JsonValueKind.String ? reqProp.GetString()! : "null";
                _logger.LogInformation("Successfully fetched company currency property. Value: {Currency}, Kind: {Kind}", curStr, reqProp.ValueKind);
                
                if (reqProp.ValueKind == JsonValueKind.String)
                {
                    return new BcApiResult<string> { Success = true, Data = reqProp.GetString() };
                }
            }

            // EnumerateObject also requires an object. If value's first element is a scalar, it
            // throws here and the call returns a failure instead of the empty-string success.
            _logger.LogInformation("Successfully fetched company information, but currencyCode property was missing or not a string. Keys: {Keys}", string.Join(", ", entity.EnumerateObject().Select(p => p.Name)));
            
            // Firm has no currency configured or property doesn't exist
            return new BcApiResult<string> { Success = true, Data = string.Empty };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GET company currency network error");
            return BcApiResult<string>.Failure(ex);
        }
    }

    /// <summary>
    /// Calls an OData action with doubly encoded parameters. The parameter object is serialized to
    /// a JSON string, that string is passed to ODataActionParams, and the wrapper is serialized
    /// again as the request body. The response is unwrapped the same way: an outer Value string is
    /// expected to hold a JSON array of InventoryLookupDto.
    /// </summary>
    public async Task<BcApiResult<IReadOnlyList<InventoryLookupDto>>> GetInventoryLookupAsync(
        string companyId, string storeId, string itemNo, string variantCode, CancellationToken ct = default)
    {
        BraratiaConfig? config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<IReadOnlyList<InventoryLookupDto>> { Success = false, ErrorMessage = "Not configured" };

        string? token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<IReadOnlyList<InventoryLookupDto>> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // storeId travels under the key storeNo. A null variantCode is sent as an empty string
        // rather than as null.
        var payload = new { storeNo = storeId, itemNo = itemNo, variantCode = variantCode ?? string.Empty };
        string paramsJson = JsonSerializer.Serialize(payload, JsonOptions);

        string url = BuildODataActionUrl(config, "DLCInventoryLookup_getInventoryLookup", companyId);
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            request.Content = new StringContent(JsonSerializer.Serialize(new ODataActionParams(paramsJson), JsonOptions), Encoding.UTF8, "application/json");

            using HttpResponseMessage response = await SendAuthorizedAsync(request, ct);
            string body = await response.Content.ReadAsStringAsync(ct);
            if (!response.IsSuccessStatusCode)
            {
                int code = (int)response.StatusCode;
                return new BcApiResult<IReadOnlyList<InventoryLookupDto>>
                {
                    Success = false,
                    StatusCode = code,
                    ErrorMessage = $"Failed to get inventory: HTTP {code}. {body}"
                };
            }

            ODataActionResult? outer = JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions);
            // When the outer wrapper has no Value, the whole response body is tried as the array
            // instead.
            string inner = outer?.Value ?? body;
            
            InventoryLookupDto[]? parsed = null;
            // A blank inner string leaves parsed null, which later becomes a successful empty
            // list.
            if (!string.IsNullOrWhiteSpace(inner))
            {
                parsed = JsonSerializer.Deserialize<InventoryLookupDto[]>(inner, JsonOptions);
            }

            // Only the first row's Error is inspected. When it is set, the whole call is reported
            // as failed with that text and no status code, even though HTTP succeeded. Rows after
            // the first are not checked for errors.
            if (parsed is { Length: > 0 } && !string.IsNullOrEmpty(parsed[0].Error))
            {
                return new BcApiResult<IReadOnlyList<InventoryLookupDto>>
                {
                    Success = false,
                    ErrorMessage = parsed[0].Error
                };
            }

            return new BcApiResult<IReadOnlyList<InventoryLookupDto>> { Success = true, Data = parsed ?? [] };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error fetching inventory lookup");
            return BcApiResult<IReadOnlyList<InventoryLookupDto>>.Failure(ex);
        }
    }
    /// <summary>
    /// Maps receipt or order numbers to a posted flag. One GET filters retailOrder by no for all
    /// requested numbers at once, and each returned row is recorded under both its no and its
    /// receiptNo, case-insensitively. If that yields no entries or only false flags, a fallback
    /// scans roughly a week of the store's retail transactions and marks posted ones true. Numbers
    /// found in neither source are absent from the dictionary rather than mapped to false.
    /// </summary>
    public async Task<BcApiResult<IReadOnlyDictionary<string, bool>>> GetRetailOrderPostedStatusesAsync(
        string companyId, IEnumerable<string> receiptNos, string? storeId = null, CancellationToken ct = default)
    {
        BraratiaConfig? config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<IReadOnlyDictionary<string, bool>> { Success = false, ErrorMessage = "Not configured" };

        string? token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<IReadOnlyDictionary<string, bool>> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // Blank entries are dropped and exact duplicates removed. Distinct is case-sensitive while
        // the results dictionary is not, so R1 and r1 both go into the filter. The configuration
        // and token checks above still run before an empty list returns early.
        List<string> receiptList = receiptNos.Where(r => !string.IsNullOrWhiteSpace(r)).Distinct().ToList();
        if (receiptList.Count == 0)
            return new BcApiResult<IReadOnlyDictionary<string, bool>> { Success = true, Data = new Dictionary<string, bool>() };

        // Declared outside the try so that entries gathered before an exception survive into the
        // failure result returned by the outer catch.
        var results = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        try
        {
            // For the numbers A-1 and O'B, the filter becomes no eq 'A-1' or no eq 'O''B', and the
            // whole string is then percent-encoded once. Only no is filtered on, so receiptNo keys
            // come only from rows already matched by their no.
            IEnumerable<string> filterParts = receiptList.Select(r => "no eq '" + r.Replace("'", "''") + "'");
            string filterString = string.Join(" or ", filterParts);
            string url = BuildSolreliaUrl(config, companyId, "retailOrder") + "?$filter=" + Uri.EscapeDataString(filterString);
            
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using HttpResponseMessage response = await SendAuthorizedAsync(request, ct);
            // A non-success status is neither logged nor returned. results stays empty, which
            // sends control to the fallback below.
            if (response.IsSuccessStatusCode)
            {
                using var doc = JsonDocument.Parse(await response.Content.ReadAsStringAsync(ct));
                if (doc.RootElement.TryGetProperty("value", out JsonElement items) && items.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in items.EnumerateArray())
                    {
                        string? orderNo = null;
                        // GetString returns null for a JSON null. It throws for a number or any
                        // other non-string kind, and that exception reaches the outer catch along
                        // with whatever was collected so far.
                        if (item.TryGetProperty("no", out JsonElement noElem)) orderNo = noElem.GetString();

                        string? receiptNo = null;
                        if (item.TryGetProperty("receiptNo", out JsonElement rnoElem)) receiptNo = rnoElem.GetString();

                        bool isPosted = false;
                        // The posted check runs through several fields in order: posted,
                        // postedStatus, processingStatus, status, and then pOSStatus or posStatus.
                        // Each later field is consulted only while isPosted is still false, so the
                        // first field that says posted wins and a false in an earlier field never
                        // vetoes a later true. A string posted of "True" parses to true; a null
                        // posted stays false.
                        if (item.TryGetProperty("posted", out JsonElement postedElem))
                        {
                            if (postedElem.ValueKind == JsonValueKind.True || postedElem.ValueKind == JsonValueKind.False)
                                isPosted = postedElem.GetBoolean();
                            else if (bool.TryParse(postedElem.GetString(), out bool b))
                                isPosted = b;
                        }
                        if (!isPosted && item.TryGetProperty("postedStatus", out JsonElement postedStatusElem))
                        {
                            if (postedStatusElem.ValueKind == JsonValueKind.True || postedStatusElem.ValueKind == JsonValueKind.False)
                                isPosted = postedStatusElem.GetBoolean();
                            else
                            {
                                string? statusStr = postedStatusElem.GetString();
                                // postedStatus also accepts text, compared case-insensitively. For
                                // example, "posted" and "true" both give true, while "Open" gives
                                // false.
                                isPosted = string.Equals(statusStr, "Posted", StringComparison.OrdinalIgnoreCase)
                                        || string.Equals(statusStr, "True", StringComparison.OrdinalIgnoreCase)
                                        || (bool.TryParse(statusStr, out bool b2) && b2);
                            }
                        }

                        if (!isPosted && item.TryGetProperty("processingStatus", out JsonElement procElem))
                        {
                            isPosted = string.Equals(procElem.GetString(), "Posted", StringComparison.OrdinalIgnoreCase);
                        }
                        if (!isPosted && item.TryGetProperty("status", out JsonElement statusElem))
                        {
                            isPosted = string.Equals(statusElem.GetString(), "Posted", StringComparison.OrdinalIgnoreCase);
                        }
                        // pOSStatus is tried first. posStatus is read only when pOSStatus is
                        // absent, because both share the same out variable.
                        if (!isPosted && (item.TryGetProperty("pOSStatus", out JsonElement pOSElem) || item.TryGetProperty("posStatus", out pOSElem)))
                        {
                            isPosted = string.Equals(pOSElem.GetString(), "Posted", StringComparison.OrdinalIgnoreCase);
                        }

                        // The same flag is stored under both keys. When two rows share a key, the
                        // later row overwrites the earlier value.
                        if (!string.IsNullOrEmpty(orderNo)) results[orderNo] = isPosted;
                        if (!string.IsNullOrEmpty(receiptNo)) results[receiptNo] = isPosted;
                    }
                }
            }

            // The fallback runs when the first query produced no entries, including when its
            // status failed, or when every entry is false. For example, if R1 and R2 both come
            // back unposted, the fallback runs and may flip either to true.
            if (results.Count == 0 || results.Values.All(v => !v))
            {
                try
                {
                    string? targetStore = !string.IsNullOrWhiteSpace(storeId) ? storeId : null;
                    if (string.IsNullOrWhiteSpace(targetStore))
                    {
                        // With no storeId given, the store is taken from the text before the first
                        // '-' of the first distinct receipt, and kept only when it is at most 10
                        // characters. For example, S01-000123 gives S01, while NOPREFIX gives no
                        // store, so the fallback is skipped.
                        string firstReceipt = receiptList.FirstOrDefault() ?? string.Empty;
                        if (!string.IsNullOrWhiteSpace(firstReceipt) && firstReceipt.Contains('-'))
                        {
                            string prefix = firstReceipt.Split('-')[0];
                            if (prefix.Length <= 10) targetStore = prefix;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(targetStore))
                    {
                        // The window runs from UTC midnight seven days ago to UTC midnight
                        // tomorrow, which covers eight UTC calendar days. The empty third argument
                        // is passed as is.
                        BcApiResult<IReadOnlyList<RetailTransactionPullDto>> fallback = await GetRetailTransactionsAsync(
                            companyId, targetStore, "", DateTime.UtcNow.Date.AddDays(-7), DateTime.UtcNow.Date.AddDays(1), ct);
                        if (fallback.Success && fallback.Data != null)
                        {
                            foreach (RetailTransactionPullDto tx in fallback.Data)
                            {
                                // The fallback only ever writes true. It also adds any posted
                                // transaction of that store in the window, including numbers that
                                // were never requested.
                                if (tx.PostedStatus == true || string.Equals(tx.ProcessingStatus, "Posted", StringComparison.OrdinalIgnoreCase) || string.Equals(tx.PosStatus, "Posted", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (!string.IsNullOrEmpty(tx.No)) results[tx.No] = true;
                                    if (!string.IsNullOrEmpty(tx.ReceiptNo)) results[tx.ReceiptNo] = true;
                                }
                            }
                        }
                    }
                }
                catch (Exception fallbackEx)
                {
                    // Fallback exceptions are logged only at debug level and otherwise ignored, so
                    // the method still returns Success with the first query's entries.
                    _logger.LogDebug(fallbackEx, "Fallback to posSalesExport in GetRetailOrderPostedStatusesAsync failed");
                }
            }

            // Success is true even when the primary request failed and the fallback found nothing,
            // which yields an empty dictionary.
            return new BcApiResult<IReadOnlyDictionary<string, bool>> { Success = true, Data = results };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to fetch retail order posted statuses from BC");
            // The with expression copies the failure result but keeps the partially filled
            // dictionary as its Data.
            return BcApiResult<IReadOnlyDictionary<string, bool>>.Failure(ex) with { Data = results };
        }
    }
    /// <summary>
    /// Delegates to the paged helper with DistributionSchedulesEntitySet, the same set that
    /// CheckPosAccessAsync probes.
    /// </summary>
    public Task<BcApiResult<IReadOnlyList<BcDistributionScheduleDto>>> GetDistributionSchedulesAsync(
        string companyId, CancellationToken ct = default)
        => GetSolreliaListAsync<BcDistributionScheduleDto>(companyId, DistributionSchedulesEntitySet, ct);

    /// <summary>
    /// Gate probe: a minimal GET against the distribution schedules entity set.
    /// An explicit denial is returned with its HTTP status code, kept separate from
    /// genuine network faults, which surface as a failure built from the exception.
    /// </summary>
    public async Task<BcApiResult<bool>> CheckPosAccessAsync(string companyId, CancellationToken ct = default)
    {
        BraratiaConfig? config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<bool> { Success = false, ErrorMessage = "Not configured" };

        string? token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<bool> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // $top=1 keeps the probe to a single row. An empty set still returns success, so true
        // means the request was permitted, not that any schedules exist.
        string url = BuildSolreliaUrl(config, companyId, DistributionSchedulesEntitySet) + "?$top=1";
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            MarkReadOnly(request);

            using HttpResponseMessage response = await SendAuthorizedAsync(request, ct);
            // The body is read only on failure, to build the error message.
            if (response.IsSuccessStatusCode)
                return new BcApiResult<bool> { Success = true, Data = true };

            string body = await response.Content.ReadAsStringAsync(ct);
            _logger.LogWarning("POS access check GET {Url} failed: HTTP {Status} {Body}",
                url, (int)response.StatusCode, body);
            // Unlike the other calls here, the message comes from ExtractBcErrorMessage given the
            // body and status, not from the raw body text.
            return new BcApiResult<bool>
            {
                Success = false,
                StatusCode = (int)response.StatusCode,
                ErrorMessage = ExtractBcErrorMessage(body, (int)response.StatusCode)
            };
        }
        catch (Exception ex)
        {
            // Exceptions, cancellation included, are returned as a failure without being logged
            // here.
            return BcApiResult<bool>.Failure(ex);
        }
    }

    // ---- POS->BC reporting sync ----

    public Task<BcApiResult<IReadOnlyList<BcSyncJobDto>>> GetSyncJobsAsync(
        string companyId, CancellationToken ct = default)
        => GetSolreliaListAsync<BcSyncJobDto>(companyId, "syncJobs", ct);

    /// <summary>
    /// Sync jobs and sync job entities are read through the same paged helper, just with different
    /// entity-set names.
    /// </summary>
    public Task<BcApiResult<IReadOnlyList<BcSyncJobEntityDto>>> GetSyncJobEntitiesAsync(
        string companyId, CancellationToken ct = default)
        => GetSolreliaListAsync<BcSyncJobEntityDto>(companyId, "syncJobEntities", ct);

    /// <summary>
    /// Shared paginated GET over a Solrelia company-scoped entity set.
    /// </summary>
    private async Task<BcApiResult<IReadOnlyList<T>>> GetSolreliaListAsync<T>(
        string companyId, string entitySet, CancellationToken ct)
    {
        BraratiaConfig? config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<IReadOnlyList<T>> { Success = false, ErrorMessage = "Not configured" };

        string? token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<IReadOnlyList<T>> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // Rows accumulate across pages. A failing page discards everything gathered so far and
        // returns only that page's status and body.
        var items = new List<T>();
        string? url = BuildSolreliaUrl(config, companyId, entitySet);
        try
        {
            while (!string.IsNullOrEmpty(url))
            {
                // Cancellation is checked before each page request. The resulting
                // OperationCanceledException is caught below and returned as a failure, not
                // rethrown.
                ct.ThrowIfCancellationRequested();
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                MarkReadOnly(request);

                using HttpResponseMessage response = await SendAuthorizedAsync(request, ct);
                string body = await response.Content.ReadAsStringAsync(ct);
                if (!response.IsSuccessStatusCode)
                    return new BcApiResult<IReadOnlyList<T>>
                    {
                        Success = false,
                        StatusCode = (int)response.StatusCode,
                        ErrorMessage = $"GET '{entitySet}' failed: HTTP {(int)response.StatusCode}. {body}"
                    };

                // A page with a missing or empty Value adds nothing, but its NextLink is still
                // followed. For example, pages of 100, 100 and 37 rows give 237 items after three
                // requests, ending when the third page has no NextLink.
                ODataPage<T>? page = JsonSerializer.Deserialize<ODataPage<T>>(body, JsonOptions);
                if (page?.Value is { Count: > 0 })
                    items.AddRange(page.Value);
                // NextLink is requested as is. The token fetched once at the start is reused for
                // every page.
                url = page?.NextLink;
            }
            return new BcApiResult<IReadOnlyList<T>> { Success = true, Data = items };
        }
        catch (Exception ex)
        {
            return BcApiResult<IReadOnlyList<T>>.Failure(ex);
        }
    }

    /// <summary>
    /// Posts a sync session record to the company-scoped syncSessions entity set.
    /// </summary>
    public async Task<BcApiResult<BcSyncSessionResult>> ReportSyncSessionAsync(
        string companyId, BcSyncSessionReport report, CancellationToken ct = default)
    {
        BraratiaConfig? config = await _configService.LoadAsync();
        if (config is null) return new BcApiResult<BcSyncSessionResult> { Success = false, ErrorMessage = "Not configured" };

        string? token = await _authService.GetAccessTokenAsync();
        if (token is null) return new BcApiResult<BcSyncSessionResult> { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        string url = BuildSolreliaUrl(config, companyId, "syncSessions");
        // The anonymous object fixes each JSON field name and value explicitly. Start and end
        // times are converted to UTC and written with the round-trip "o" format, and a null
        // ErrorText is sent as an empty string.
        string json = JsonSerializer.Serialize(new
        {
            jobCode = report.JobCode,
            storeId = report.StoreId,
            deviceId = report.DeviceId,
            direction = report.Direction,
            startedDateTime = report.StartedDateTime.ToUniversalTime().ToString("o"),
            endedDateTime = report.EndedDateTime.ToUniversalTime().ToString("o"),
            rowsCreated = report.RowsCreated,
            rowsDeduplicated = report.RowsDeduplicated,
            rowsRejected = report.RowsRejected,
            rowsTotal = report.RowsTotal,
            status = report.Status,
            errorText = report.ErrorText ?? string.Empty
        }, JsonOptions);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(json, Encoding.UTF8, "application/json")
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using HttpResponseMessage response = await SendAuthorizedAsync(request, ct);
            string body = await response.Content.ReadAsStringAsync(ct);
            if (!response.IsSuccessStatusCode)
                return new BcApiResult<BcSyncSessionResult>
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"syncSession insert failed: HTTP {(int)response.StatusCode}. {body}"
                };

            // The response body is parsed into BcSyncSessionResult. A JSON null body gives Success
            // with null Data.
            BcSyncSessionResult? created = JsonSerializer.Deserialize<BcSyncSessionResult>(body, JsonOptions);
            return new BcApiResult<BcSyncSessionResult> { Success = true, Data = created };
        }
        catch (Exception ex)
        {
            return BcApiResult<BcSyncSessionResult>.Failure(ex);
        }
    }
}
