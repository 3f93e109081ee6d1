/*
 * Fetches the list of Business Central companies and looks up a single device's registration row
 * or POS device row, each as a read-only GET. Every method first loads the configuration and then
 * an access token, and returns a failed result without sending anything if either is missing. It
 * then builds the URL, attaches the token as a bearer header, sends through SendAuthorizedAsync
 * and unwraps the Value array of the OData envelope. Callers get problems back as a BcApiResult
 * with Success false instead of as exceptions.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using BRARATIA.App.Configuration;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public partial class BcApiClient : IBcApiClient
{
    /// <summary>
    /// Unlike the device lookups below, this method takes no cancellation token. It catches only
    /// three exception types, so any other exception reaches the caller.
    /// </summary>
    public async Task<BcApiResult<IReadOnlyList<BcCompany>>> GetCompaniesAsync()
    {
        var config = await _configService.LoadAsync();
        // A missing configuration returns failure with no StatusCode, which keeps it apart from
        // the 401 returned when the token is missing.
        if (config is null)
            return new BcApiResult<IReadOnlyList<BcCompany>> { Success = false, ErrorMessage = "Not configured — running in dev mode" };

        var accessToken = await _authService.GetAccessTokenAsync();
        // The 401 here is set by the code itself, since no request has been sent yet. Callers can
        // handle it the same way as an expired token reported by the server.
        if (accessToken is null)
            return new BcApiResult<IReadOnlyList<BcCompany>>
            {
                Success = false,
                StatusCode = 401,
                ErrorMessage = "Not signed in — no access token available"
            };

        var url = BuildApiUrl(config, "companies");
        _logger.LogDebug("BC API GET {Url}", url);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            using var response = await SendAuthorizedAsync(request);
            // The body is read before the status check so the error messages below can include it.
            var body = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                var httpStatus = (int)response.StatusCode;
                // Worked case: a 503 falls to the default arm and, being at least 500, gets the
                // generic service message without the body. A 403 gets the unexpected-error text
                // with the URL and body. Only the 400, 404 and unexpected-error texts carry the
                // URL.
                var errorMessage = httpStatus switch
                {
                    400 => $"Bad request (HTTP 400) — URL: {url}. Response: {body}",
                    401 => "Authentication expired — please sign in again",
                    404 => $"Business Central API endpoint not found (HTTP 404) — URL: {url}. Check your configuration (baseUrl, environment name, apiVersion)",
                    _ => httpStatus >= 500
                        ? $"Business Central service error (HTTP {httpStatus}) — please try again later"
                        : $"Unexpected error (HTTP {httpStatus}) — URL: {url}. Response: {body}"
                };
                _logger.LogWarning("GET {Url} failed: HTTP {StatusCode} — {Error}", url, httpStatus, errorMessage);
                return new BcApiResult<IReadOnlyList<BcCompany>>
                {
                    Success = false,
                    StatusCode = httpStatus,
                    ErrorMessage = errorMessage
                };
            }

            // If the body has no value array, or it is null, list ends up null.
            var envelope = JsonSerializer.Deserialize<ODataResponse<BcCompanyDto>>(body, JsonOptions);
            var list = envelope?.Value?.Select(c => new BcCompany(c.Id, c.Name, c.DisplayName)).ToList();
            // A null list becomes an empty array, so a successful call always carries non-null
            // Data, even with zero companies.
            var result = list ?? (IReadOnlyList<BcCompany>)Array.Empty<BcCompany>();

            _logger.LogInformation("Fetched {Count} companies from BC", result.Count);

            return new BcApiResult<IReadOnlyList<BcCompany>>
            {
                Success = true,
                Data = result
            };
        }
        catch (BcAccessDeniedException ex)
        {
            // Access-denied failures go through the Failure factory instead of building a result
            // here, and nothing is logged.
            return BcApiResult<IReadOnlyList<BcCompany>>.Failure(ex);
        }
        catch (TaskCanceledException)
        {
            // HttpClient reports its own timeout as TaskCanceledException, so that case is
            // reported as a timeout.
            _logger.LogWarning("GET companies timed out");
            return new BcApiResult<IReadOnlyList<BcCompany>>
            {
                Success = false,
                ErrorMessage = "Request timed out — Business Central may be slow or unreachable"
            };
        }
        catch (HttpRequestException ex)
        {
            _logger.LogWarning(ex, "GET companies network error");
            return new BcApiResult<IReadOnlyList<BcCompany>>
            {
                Success = false,
                ErrorMessage = "Network error: " + ex.Message
            };
        }
    }

    /// <summary>
    /// Reads the per-terminal registration row for a device from the
    /// deviceRegisters endpoint of the given company.
    /// </summary>
    public async Task<BcApiResult<BcDeviceRegistrationDto?>> GetDeviceRegistrationAsync(
        string companyId, string deviceId, CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new BcApiResult<BcDeviceRegistrationDto?> { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new BcApiResult<BcDeviceRegistrationDto?>
            { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // Single quotes are doubled to escape them inside the OData string literal, and only then
        // percent-encoded. For example, ab'c becomes ab''c before encoding, so the filter reads
        // the whole id as one literal.
        var safeId = deviceId.Replace("'", "''");
        var url = BuildSolreliaUrl(config, companyId, "deviceRegisters")
                  + $"?$filter=deviceId eq '{Uri.EscapeDataString(safeId)}'";

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization =
                new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accessToken);

            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            if (!response.IsSuccessStatusCode)
                return new BcApiResult<BcDeviceRegistrationDto?>
                {
                    Success = false, StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"deviceRegister read failed: HTTP {(int)response.StatusCode}. {body}"
                };

            // Only the first match is used. An empty array gives Success true with Data null, so
            // "no such device" is kept apart from a failed request.
            var env = JsonSerializer.Deserialize<ODataResponse<BcDeviceRegistrationDto>>(body, JsonOptions);
            return new BcApiResult<BcDeviceRegistrationDto?>
            {
                Success = true,
                Data = env?.Value is { Length: > 0 } v ? v[0] : null
            };
        }
        catch (Exception ex)
        {
            // Every exception is caught here, including cancellation through ct, and handed to the
            // Failure factory.
            return BcApiResult<BcDeviceRegistrationDto?>.Failure(ex);
        }
    }

    /// <summary>
    /// Reads the POS device row for a device from the posDevices endpoint of
    /// the given company.
    /// </summary>
    public async Task<BcApiResult<BraraTiaDeviceDto?>> GetPosDeviceAsync(
        string companyId, string deviceId, CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config is null)
            return new BcApiResult<BraraTiaDeviceDto?> { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken is null)
            return new BcApiResult<BraraTiaDeviceDto?>
            { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var safeId = deviceId.Replace("'", "''");
        var url = BuildSolreliaUrl(config, companyId, "posDevices")
                  + $"?$filter=deviceId eq '{Uri.EscapeDataString(safeId)}'";

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization =
                new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accessToken);
            // The request is marked before sending, which the deviceRegisters lookup above does
            // not do.
            MarkReadOnly(request);

            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            if (!response.IsSuccessStatusCode)
                return new BcApiResult<BraraTiaDeviceDto?>
                {
                    Success = false, StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"posDevice read failed: HTTP {(int)response.StatusCode}. {body}"
                };

            // This follows the same first-match rule as the registration lookup: no rows means
            // success with null Data.
            var env = JsonSerializer.Deserialize<ODataResponse<BraraTiaDeviceDto>>(body, JsonOptions);
            return new BcApiResult<BraraTiaDeviceDto?>
            {
                Success = true,
                Data = env?.Value is { Length: > 0 } v ? v[0] : null
            };
        }
        catch (Exception ex)
        {
            return BcApiResult<BraraTiaDeviceDto?>.Failure(ex);
        }
    }
}
