/*
 * Reads a point-of-sale store and a store's suspended sales from Business Central through OData
 * GET requests. Both methods load configuration, obtain a bearer token, build a filtered URL, send
 * it through SendAuthorizedAsync, then deserialize an OData page into a BcApiResult. Missing
 * configuration or token returns a failure before any request is sent, and exceptions are caught
 * and returned as failure results instead of being thrown. The suspended-sales query retries with
 * a narrower filter when the server answers 400.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text.Json;
using BRARATIA.App.Configuration;
using BRARATIA.App.Services.Sync;

namespace BRARATIA.App.Services;

/// <summary>
/// Calls Business Central OData endpoints.
/// Bearer token is acquired through <see cref="IAuthService"/>.
/// </summary>
public partial class BcApiClient : IBcApiClient
{
    /// <summary>
    /// A missing store is still a success: an empty page makes FirstOrDefault return null, so Data
    /// is null with Success true.
    /// </summary>
    public async Task<BcApiResult<StoreDto>> GetStoreAsync(string companyId, string storeId, CancellationToken ct = default)
    {
        try
        {
            var config = await _configService.LoadAsync();
            if (config is null) return new() { Success = false, ErrorMessage = "Not configured" };

            var token = await _authService.GetAccessTokenAsync();
            if (token is null) return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

            // Single quotes are doubled so the id stays inside the OData string literal, e.g.
            // O'Hare becomes 'O''Hare'; the whole filter is then URL-escaped once when the URL is
            // built.
            var id = storeId.Replace("'", "''");
            var filter = $"id eq '{id}'";
            var url = $"{BuildSolreliaUrl(config, companyId, "posStores")}?$filter={Uri.EscapeDataString(filter)}&$top=1";
            using var req = new HttpRequestMessage(HttpMethod.Get, url);
            req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using var resp = await SendAuthorizedAsync(req, ct);
            // The body is read before the status check so that a failure message can carry the
            // server's error text.
            var body = await resp.Content.ReadAsStringAsync(ct);
            if (!resp.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)resp.StatusCode,
                    ErrorMessage = $"GET posStores ({storeId}) failed: HTTP {(int)resp.StatusCode}. {body}"
                };

            var page = JsonSerializer.Deserialize<ODataPage<StoreDto>>(body, JsonOptions);
            return new()
            {
                Success = true,
                Data = page?.Value.FirstOrDefault()
            };
        }
        catch (Exception ex)
        {
            return BcApiResult<StoreDto>.Failure(ex);
        }
    }

    /// <summary>
    /// A null, empty or whitespace-only storeId leaves the store clause empty, so only the
    /// creation-time condition filters the list.
    /// </summary>
    public async Task<BcApiResult<IReadOnlyList<BcSuspendedSaleDto>>> GetStoreSuspendedSalesAsync(
        string companyId,
        string? storeId,
        DateTime createdFromUtc,
        CancellationToken ct = default)
    {
        try
        {
            var config = await _configService.LoadAsync();
            if (config is null) return new() { Success = false, ErrorMessage = "Not configured" };

            var token = await _authService.GetAccessTokenAsync();
            if (token is null) return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

            var url = BuildSolreliaUrl(config, companyId, "posSuspendedSales");
            // Store id case may vary, so both the given and the upper-case form are matched.
            var trimmed = storeId?.Trim();
            var storeClause = string.Empty;
            if (!string.IsNullOrEmpty(trimmed))
            {
                var upper = trimmed.ToUpperInvariant();
                // An id already in upper case needs one comparison; "abc1" produces two
                // alternatives, 'abc1' or 'ABC1'. Each value is quote-doubled and URL-escaped on
                // its own, unlike GetStoreAsync, which escapes the whole filter.
                if (string.Equals(trimmed, upper, StringComparison.Ordinal))
                    storeClause = $"storeId eq '{Uri.EscapeDataString(trimmed.Replace("'", "''"))}'";
                else
                    storeClause =
                        $"(storeId eq '{Uri.EscapeDataString(trimmed.Replace("'", "''"))}' or storeId eq '{Uri.EscapeDataString(upper.Replace("'", "''"))}')";
            }

            // systemCreatedAt must be ISO 8601 Z without quotes inside $filter
            var isoUtc = createdFromUtc.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
            // ToUniversalTime treats a DateTime of Unspecified kind as local time before
            // converting it.
            var timePart = $"systemCreatedAt ge {isoUtc}";
            var filter = string.IsNullOrEmpty(storeClause)
                ? timePart
                : $"{storeClause} and {timePart}";

            // Only the store values inside the filter are escaped; the operators and timestamp go
            // into the URL as written, and results come back newest first.
            var listUrl = $"{url}?$filter={filter}&$orderby=systemCreatedAt desc";
            using var listReq = new HttpRequestMessage(HttpMethod.Get, listUrl);
            listReq.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using var listResp = await SendAuthorizedAsync(listReq, ct);
            var body = await listResp.Content.ReadAsStringAsync(ct);

            if (listResp.IsSuccessStatusCode)
            {
                var p = JsonSerializer.Deserialize<ODataPage<BcSuspendedSaleDto>>(body, JsonOptions);
                return new BcApiResult<IReadOnlyList<BcSuspendedSaleDto>>
                {
                    Success = true,
                    Data = p?.Value ?? Array.Empty<BcSuspendedSaleDto>()
                };
            }

            // Some BC environments reject the combined filter → retry with the store filter only.
            if (listResp.StatusCode == HttpStatusCode.BadRequest)
            {
                // The retry drops both the time condition and the ordering, so rows older than
                // createdFromUtc can be returned. With no store clause the retry sends no filter
                // at all and lists every suspended sale.
                var storeOnlyUrl = string.IsNullOrEmpty(storeClause) ? url : $"{url}?$filter={storeClause}";
                using var fbReq = new HttpRequestMessage(HttpMethod.Get, storeOnlyUrl);
                fbReq.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                using var fbResp = await SendAuthorizedAsync(fbReq, ct);
                var fbBody = await fbResp.Content.ReadAsStringAsync(ct);
                if (!fbResp.IsSuccessStatusCode)
                    return new BcApiResult<IReadOnlyList<BcSuspendedSaleDto>>
                    {
                        Success = false,
                        StatusCode = (int)fbResp.StatusCode,
                        ErrorMessage = $"GetStoreSuspendedSales failed: HTTP {(int)fbResp.StatusCode}. {fbBody}"
                    };

                var page = JsonSerializer.Deserialize<ODataPage<BcSuspendedSaleDto>>(fbBody, JsonOptions);
                return new BcApiResult<IReadOnlyList<BcSuspendedSaleDto>>
                {
                    Success = true,
                    Data = page?.Value ?? Array.Empty<BcSuspendedSaleDto>()
                };
            }

            // Any other failure status reports the first response's code and body, with no retry.
            return new BcApiResult<IReadOnlyList<BcSuspendedSaleDto>>
            {
                Success = false,
                StatusCode = (int)listResp.StatusCode,
                ErrorMessage = $"GetStoreSuspendedSales failed: HTTP {(int)listResp.StatusCode}. {body}"
            };
        }
        catch (Exception ex)
        {
            // Errors from deserialization, network calls or cancellation through ct all end here
            // as a failure result.
            return BcApiResult<IReadOnlyList<BcSuspendedSaleDto>>.Failure(ex);
        }
    }
}
