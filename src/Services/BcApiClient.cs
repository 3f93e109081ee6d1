/*
 * Talks to BC's REST and OData endpoints with bearer tokens. It builds URLs from the loaded
 * configuration and sends each request through SendAuthorizedAsync. That method wraps
 * SendWithBackoffAsync: throttled answers are replayed from clones, one 401 is retried after a
 * token refresh, and denials are thrown as BcAccessDeniedException. Each public operation loads
 * config, gets a token, sends, and turns a non-success status or any exception into a failed
 * BcApiResult. Static state is shared by every instance: the transport, the throttle delay hook,
 * the per-type $select cache and the per-entity-set lists of rejected $select fields.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using BRARATIA.App.Configuration;
using BRARATIA.App.Services.Sync;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Client for BC REST APIs using OAuth bearer tokens.
/// </summary>
public partial class BcApiClient : IBcApiClient
{
    /// <summary>
    /// The connection's transport: the shared static client unless an override is set.
    /// </summary>
    internal static HttpClient? HttpClientOverride { get; set; }
    /// <summary>
    /// Read on every send, so setting the override redirects later requests without building a new
    /// client.
    /// </summary>
    private static HttpClient HttpClient => HttpClientOverride ?? DefaultHttpClient;

    /// <summary>
    /// One instance for the whole process, shared by every BcApiClient.
    /// </summary>
    private static readonly HttpClient DefaultHttpClient = new();

    /// <summary>Wire format of every body: camelCase names, case-insensitive reads.</summary>
    internal static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

    /// <summary>The longest server-asked <c>Retry-After</c> that is honoured.</summary>
    internal static readonly TimeSpan RetryAfterCap = TimeSpan.FromSeconds(30);
    /// <summary>
    /// Backoff doubles from this base per attempt. Attempts 0 to 3 give 1, 2, 4 and 8 s before
    /// jitter, so with MaxThrottleRetries of 4 the cap below is only reached if more retries are
    /// allowed.
    /// </summary>
    internal static readonly TimeSpan ThrottleBackoffBase = TimeSpan.FromSeconds(1);
    internal static readonly TimeSpan ThrottleBackoffCap = TimeSpan.FromSeconds(16);

    /// <summary>
    /// Uniform in [0, 1). ThrottleWait maps it to a factor between 0.5 and 1 of the bounded
    /// backoff.
    /// </summary>
    private static double ThrottleJitter() => Random.Shared.NextDouble();

    /// <summary>How a throttle wait is spent; tests replace it to record the waits.</summary>
    internal static Func<TimeSpan, CancellationToken, Task> ThrottleDelay { get; set; } = Task.Delay;

    /// <summary>
    /// Per DTO type, holds the comma-joined field list and a case-insensitive set of the same
    /// names. The set is used to confirm that a field named in a 400 body is one this type asked
    /// for. GetOrAdd may run BuildSelect more than once under contention, but the result depends
    /// only on the type.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, (string SelectList, HashSet<string> Members)> SelectByType = new();
    /// <summary>
    /// Entity set names are matched ignoring case. Each HashSet is not thread-safe on its own, so
    /// readers and writers lock on the set itself.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, HashSet<string>> SelectExcludedBySet = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>BC's 400 text for a $select field the endpoint lacks; group 1 is the field.</summary>
    private static readonly Regex UnknownPropertyPattern =
        new(@"Could not find a property named '([^']+)'", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Removes everything from "Correlation Id:" (any spacing, any case) to the end of the text,
    /// across line breaks because of Singleline. For example, "Item missing. CorrelationId: x"
    /// becomes "Item missing." after Trim.
    /// </summary>
    private static readonly Regex CorrelationSuffixPattern =
        new(@"\s*Correlation\s*Id\s*:.*$", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

    /// <summary>B/E/api/V/path: the standard API (companies, companyInformation).</summary>
    internal static string BuildApiUrl(BraratiaConfig config, string path) =>
        $"{EnvironmentRoot(config)}/api/{config.BusinessCentral.ApiVersion}/{path}";

    /// <summary>B/E/api/braratia/pos/v1.0/companies(id)/set: the till's custom API.</summary>
    internal static string BuildSolreliaUrl(BraratiaConfig config, string companyId, string entitySet) =>
        $"{EnvironmentRoot(config)}/api/braratia/pos/v1.0/companies({companyId})/{entitySet}";

    /// <summary>The same route as <see cref="BuildSolreliaUrl"/>; its $batch sits before /companies(.</summary>
    internal static string BuildDelcitUrl(BraratiaConfig config, string companyId, string entitySet) =>
        BuildSolreliaUrl(config, companyId, entitySet);

    /// <summary>B/E/ODataV4/action?company=id: an unbound codeunit action.</summary>
    internal static string BuildODataActionUrl(BraratiaConfig config, string action, string companyId) =>
        $"{EnvironmentRoot(config)}/ODataV4/{action}?company={Uri.EscapeDataString(companyId)}";

    /// <summary>
    /// TrimEnd keeps a BaseUrl ending in a slash from giving a double slash: a base of X/ with
    /// environment E gives X/E.
    /// </summary>
    private static string EnvironmentRoot(BraratiaConfig config) =>
        $"{config.BusinessCentral.BaseUrl.TrimEnd('/')}/{config.BusinessCentral.EnvironmentName}";

    /// <summary>
    /// The message of BC's error body <c>{"error":{"code","message"}}</c>, without its
    /// correlation suffix; empty when the body carries none.
    /// </summary>
    public static string ExtractBcErrorMessage(string body, int? status)
    {
        // Parsing an empty body would throw, so it is answered directly.
        if (string.IsNullOrWhiteSpace(body)) return string.Empty;
        try
        {
            // The document rents pooled buffers, hence the using.
            using var doc = JsonDocument.Parse(body);
            var root = doc.RootElement;
            // Each ValueKind check comes before the next TryGetProperty, which throws on a
            // non-object. A body such as {"error":"text"} or a top-level array therefore falls
            // through to empty instead of failing.
            if (root.ValueKind == JsonValueKind.Object
                && root.TryGetProperty("error", out var error) && error.ValueKind == JsonValueKind.Object
                && error.TryGetProperty("message", out var message) && message.ValueKind == JsonValueKind.String)
            {
                return CorrelationSuffixPattern.Replace(message.GetString() ?? string.Empty, string.Empty).Trim();
            }
        }
        catch (JsonException)
        {
        }
        // Also reached when the body is not JSON at all, for example an HTML gateway page, because
        // the JsonException is swallowed.
        return string.Empty;
    }

    /// <summary>
    /// An error text fit for the cashier: BC's own message when the text wraps an error body,
    /// else the text without its correlation suffix; null stays null.
    /// </summary>
    public static string? CleanRawErrorMessage(string? raw)
    {
        // Returns the argument itself, so null stays null and whitespace-only text is unchanged.
        if (string.IsNullOrWhiteSpace(raw)) return raw;
        // Texts built as "Failed to ...: HTTP 400. {json}" carry BC's body after a prefix; slicing
        // from the first brace hands that body to the parser. A brace earlier in the prefix makes
        // the parse fail, which falls back below.
        var brace = raw.IndexOf('{');
        if (brace >= 0)
        {
            var message = ExtractBcErrorMessage(raw[brace..], null);
            if (message.Length > 0) return message;
        }
        // Reached when there is no brace, or when the braced part yields no BC message.
        return CorrelationSuffixPattern.Replace(raw, string.Empty).Trim();
    }

    private readonly IConfigService _configService;
    private readonly IBcAuthService _authService;
    private readonly ILogger<BcApiClient> _logger;

    private const string ShiftTransitionAction = "ZALDAREXPosShiftIngest_shiftTransition";

    /// <summary>
    /// Sending ReadOnly in this header asks BC to serve the request from its read-only replica, so
    /// it only fits requests that do not write.
    /// </summary>
    internal const string DataAccessIntentHeader = "Data-Access-Intent";
    internal const string DataAccessIntentReadOnly = "ReadOnly";

    /// <summary>
    /// Bounds the waits, so one SendWithBackoffAsync call sends at most five times.
    /// </summary>
    internal const int MaxThrottleRetries = 4;

    /// <summary>
    /// TryAddWithoutValidation does not throw. Calling this twice on one request adds the value
    /// again.
    /// </summary>
    private static void MarkReadOnly(HttpRequestMessage request) =>
        request.Headers.TryAddWithoutValidation(DataAccessIntentHeader, DataAccessIntentReadOnly);

    internal const string PreferHeader = "Prefer";
    /// <summary>
    /// A page size is appended to this prefix, for example "odata.maxpagesize=500", and sent as the
    /// Prefer value.
    /// </summary>
    internal const string MaxPageSizePreference = "odata.maxpagesize=";

    internal const string DistributionSchedulesEntitySet = "distributionSchedules";

    /// <summary>
    /// The $select list for <typeparamref name="T"/> on <paramref name="entitySet"/>, minus the
    /// fields excluded for that set.
    /// </summary>
    /// <returns>null when every field has been excluded</returns>
    internal static string? SelectFor<T>(string entitySet)
    {
        // The field list is built once per type and then reused for every entity set.
        var select = SelectByType.GetOrAdd(typeof(T), BuildSelect);
        // With nothing excluded for the set, the cached list is returned without taking a lock.
        if (!SelectExcludedBySet.TryGetValue(entitySet, out var excluded))
            return select.SelectList;

        // Same lock as ExcludeSelectField, so the filter never reads the set while a field is
        // being added.
        lock (excluded)
        {
            // Comparison ignores case: "no,description,status" with {"Status"} excluded gives
            // "no,description".
            var kept = select.SelectList.Split(',').Where(f => !excluded.Contains(f)).ToList();
            return kept.Count == 0 ? null : string.Join(',', kept);
        }
    }

    /// <summary>
    /// <returns>null unless the response is a Bad Request naming an unknown property
    /// that the type's $select list declares</returns>
    /// </summary>
    internal static string? RejectedSelectField(HttpStatusCode status, string body, Type dtoType)
    {
        // Only a 400 can name an unknown field; throttles, denials and other errors return null.
        if (status is not HttpStatusCode.BadRequest) return null;

        // The captured name must also be one of the type's own fields. A 400 about a property the
        // $select list did not ask for (a filter, say) then yields null. A body naming 'shelfNo'
        // for a DTO with ShelfNo returns "shelfNo" as BC wrote it.
        var fault = UnknownPropertyPattern.Match(body);
        return fault.Success && SelectByType.GetOrAdd(dtoType, BuildSelect).Members
                                            .Contains(fault.Groups[1].Value)
            ? fault.Groups[1].Value
            : null;
    }

    /// <summary>
    /// Leaves <paramref name="field"/> out of every later $select on <paramref name="entitySet"/>.
    /// </summary>
    private static void ExcludeSelectField(string entitySet, string field)
    {
        // The first exclusion for a set creates its case-insensitive set; from then on SelectFor
        // filters that set's list.
        var excluded = SelectExcludedBySet.GetOrAdd(entitySet,
            _ => new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        lock (excluded)
        {
            // Adding a field already excluded changes nothing.
            excluded.Add(field);
        }
    }

    private static (string SelectList, HashSet<string> Members) BuildSelect(Type dtoType)
    {
        // Takes public, writable, non-indexer properties not marked JsonIgnore. Each is named by
        // its JsonPropertyName or else camelCase, matching JsonOptions' web naming, so
        // ShipmentDate becomes "shipmentDate". Distinct drops repeats when two properties map to
        // the same name.
        List<string> properties = dtoType
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0
                     && !Attribute.IsDefined(p, typeof(JsonIgnoreAttribute)))
            .Select(p => (p.GetCustomAttribute<JsonPropertyNameAttribute>()?.Name
                            ?? JsonNamingPolicy.CamelCase.ConvertName(p.Name)))
            .Distinct(StringComparer.Ordinal)
            .ToList();
        // The list keeps the names' own case for the request; the set ignores case for matching
        // BC's error text.
        return (string.Join(',', properties),
                properties.ToHashSet(StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>
    /// BC answers a throttle as <c>429</c> or <c>503</c>.
    /// </summary>
    /// <returns>true when <paramref name="status"/> is a throttle answer</returns>
    internal static bool IsThrottled(HttpStatusCode status) =>
        status is HttpStatusCode.TooManyRequests or HttpStatusCode.ServiceUnavailable;

    /// <summary>
    /// Waits out a throttle: the server's own <c>Retry-After</c> when it sent one — clamped to
    /// <see cref="RetryAfterCap"/> — else capped exponential backoff with jitter inside
    /// <see cref="ThrottleBackoffCap"/>.
    /// </summary>
    /// <param name="response">The throttled response; only its headers are read</param>
    /// <param name="attempt">0-based retry number</param>
    /// <param name="now">Now</param>
    /// <param name="jitter">In [0, 1]</param>
    internal static TimeSpan ThrottleWait(HttpResponseMessage response, int attempt,
        DateTimeOffset now, double jitter)
    {
        // Retry-After comes either as a delta or as an HTTP date. A date is turned into a span
        // from now, and a date already past gives a negative span.
        TimeSpan? retryAfter = response.Headers.RetryAfter?.Delta
            ?? (response.Headers.RetryAfter?.Date is { } date ? date - now : null);
        // A zero or negative ask falls through to backoff. An ask of 5 s is used as is; an ask of
        // 120 s is cut to 30 s.
        if (retryAfter is { } asked && asked > TimeSpan.Zero)
            return asked < RetryAfterCap ? asked : RetryAfterCap;

        // The shift amount is capped at 16 so the left shift stays far inside a long: 1 s is
        // 10,000,000 ticks, and shifted by 16 that is still only about 6.6e11. Min then keeps the
        // result at or below 16 s.
        TimeSpan bounded = TimeSpan.FromTicks(Math.Min(
            ThrottleBackoffCap.Ticks, ThrottleBackoffBase.Ticks << Math.Min(attempt, 16)));
        // With attempt 2 the bound is 4 s; a jitter of 0.5 gives 4 × 0.75 = 3 s.
        return TimeSpan.FromTicks((long)(bounded.Ticks * (0.5 + 0.5 * jitter)));
    }

    /// <summary>Copies <paramref name="request"/> so it can be sent again.</summary>
    private static async Task<HttpRequestMessage> CloneAsync(HttpRequestMessage request, CancellationToken ct)
    {
        // HttpClient will not send the same HttpRequestMessage twice, so each replay needs a new
        // message.
        HttpRequestMessage clone = new(request.Method, request.RequestUri) { Version = request.Version };
        // Request headers, Authorization included, are copied as they are.
        foreach (var header in request.Headers) clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
        if (request.Content is not null)
        {
            // The body is buffered to bytes so the clone can be sent again. ByteArrayContent
            // starts without content headers, so Content-Type and the rest are copied over
            // separately.
            clone.Content = new ByteArrayContent(await request.Content.ReadAsByteArrayAsync(ct));
            foreach (var header in request.Content.Headers) clone.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }
        return clone;
    }

    /// <summary>
    /// Sends, and while BC answers with a throttle: waits out <c>Retry-After</c> (clamped) or a
    /// capped, jittered backoff — at most <see cref="MaxThrottleRetries"/> waits — and replays a
    /// clone. The caller owns the returned response's disposal.
    /// </summary>
    private async Task<HttpResponseMessage> SendWithBackoffAsync(HttpRequestMessage request, CancellationToken ct)
    {
        // current moves to each new clone; the caller's own request is left for the caller to
        // dispose.
        HttpRequestMessage current = request;
        for (int attempt = 0; ; attempt++)
        {
            HttpResponseMessage response = await HttpClient.SendAsync(current, ct);
            // Once attempt reaches MaxThrottleRetries the throttled response itself is returned,
            // so callers see the 429 or 503 as an ordinary failure.
            if (!IsThrottled(response.StatusCode) || attempt >= MaxThrottleRetries) return response;

            TimeSpan wait = ThrottleWait(response, attempt, DateTimeOffset.UtcNow, ThrottleJitter());
            _logger.LogWarning(
                "BC answered {Status} to {Method} {Set}; waiting {Wait} ms before retry {Attempt} of {Max}",
                (int)response.StatusCode, current.Method, EntitySetOf(current.RequestUri?.ToString() ?? string.Empty),
                (int)wait.TotalMilliseconds, attempt + 1, MaxThrottleRetries);
            // The clone is taken before the response is disposed and the wait starts. It reads the
            // current request's buffered body.
            HttpRequestMessage next = await CloneAsync(current, ct);
            response.Dispose();
            // A cancelled token ends the loop by throwing from the wait.
            await ThrottleDelay(wait, ct);
            current = next;
        }
    }

    /// <summary>
    /// Sends an authorized request: a bearer rejection is retried once after a token refresh,
    /// a throttle is waited out, and a BC access denial is thrown as
    /// <see cref="BcAccessDeniedException"/>. The caller must dispose the returned response.
    /// </summary>
    private async Task<HttpResponseMessage> SendAuthorizedAsync(HttpRequestMessage request, CancellationToken ct = default)
    {
        // Throttle retries happen inside this call, so the checks below look only at the last
        // response.
        HttpResponseMessage response = await SendWithBackoffAsync(request, ct);
        // Checked before the 401 path, with afterTokenRefresh false, so a denial is thrown without
        // trying a refresh.
        if (BcAccessDenied.IsDenied(response.StatusCode, afterTokenRefresh: false))
            throw await AccessDeniedAsync(request, response, ct);

        // Only a 401 on a request that carried a token triggers a refresh; every other response
        // goes back untouched.
        if (response.StatusCode != HttpStatusCode.Unauthorized || request.Headers.Authorization is null)
            return response;

        string? refreshed = await _authService.RefreshAccessTokenAsync();
        // If the refresh yields no token, the original 401 is returned for the caller to report.
        if (refreshed is null) return response;

        _logger.LogInformation("BC answered 401 to {Method} {Url}; retrying once with a refreshed token",
            request.Method, request.RequestUri);
        // The caller's original request is cloned, and the fresh token replaces the old
        // Authorization header.
        HttpRequestMessage retry = await CloneAsync(request, ct);
        retry.Headers.Authorization = new AuthenticationHeaderValue("Bearer", refreshed);
        // The 401 response is disposed before resending, since the caller never receives it.
        response.Dispose();

        // There is only one refresh: a second 401 here is returned rather than retried.
        HttpResponseMessage retried = await SendWithBackoffAsync(retry, ct);
        if (BcAccessDenied.IsDenied(retried.StatusCode, afterTokenRefresh: true))
            throw await AccessDeniedAsync(retry, retried, ct);
        return retried;
    }

    /// <summary>
    /// Logs the denial with a new reference and any correlation id, disposes the denied
    /// response and returns the exception to throw.
    /// </summary>
    private async Task<BcAccessDeniedException> AccessDeniedAsync(HttpRequestMessage request,
        HttpResponseMessage response, CancellationToken ct)
    {
        // A failed body read leaves the body empty so the denial is still logged and thrown.
        // Cancellation alone is allowed to propagate.
        string body;
        try { body = await response.Content.ReadAsStringAsync(ct); }
        catch (Exception ex) when (ex is not OperationCanceledException) { body = string.Empty; }

        HttpStatusCode status = response.StatusCode;
        BcAccessDenialKind kind = BcAccessDenied.Classify(status, body);
        string reference = BcAccessDenied.NewReferenceId();
        // The correlation id comes from the body first, else from the first value of the
        // ms-correlation-x header.
        string? correlation = BcAccessDenied.CorrelationIdOf(body)
            ?? (response.Headers.TryGetValues("ms-correlation-x", out var values)
                ? values.FirstOrDefault() : null);

        _logger.LogWarning(
            "BC access denied [{Reference}] {Kind}: HTTP {Status} {Method} {Url} correlation={Correlation} body={Body}",
            reference, kind, (int)status, request.Method, request.RequestUri, correlation, body);

        // The exception stands in for the response, so the response is disposed here.
        response.Dispose();
        return new BcAccessDeniedException(reference, kind, status);
    }

    public BcApiClient(IConfigService configService, IBcAuthService authService, ILogger<BcApiClient> logger)
    {
        _configService = configService;
        _authService = authService;
        _logger = logger;
    }

    #region Transfer Orders

    /// <summary>
    /// A missing config returns before any token is asked for, and a missing token returns a 401
    /// result without any request being sent.
    /// </summary>
    public async Task<BcApiResult<TransferOrderDto>> CreateTransferOrderAsync(
        string companyId, CreateTransferOrderDto order, CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config == null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken == null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var url = BuildSolreliaUrl(config, companyId, "posTransferOrders");

        try
        {
            var json = JsonSerializer.Serialize(order, JsonOptions);
            // The full request JSON goes to the information log.
            _logger.LogInformation("Create transfer order POST {Url} body={Body}", url, json);
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");

            using var response = await SendAuthorizedAsync(request, ct);
            var content = await response.Content.ReadAsStringAsync(ct);

            // The raw BC body follows the status in ErrorMessage; CleanRawErrorMessage can pull
            // BC's own message back out of this text.
            if (!response.IsSuccessStatusCode)
            {
                var status = (int)response.StatusCode;
                return new()
                {
                    Success = false,
                    StatusCode = status,
                    ErrorMessage = $"Failed to create transfer order: HTTP {status}. {content}"
                };
            }

            // A response body of JSON null deserializes to null, which still yields Success with
            // null Data.
            var data = JsonSerializer.Deserialize<TransferOrderDto>(content, JsonOptions);
            return new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            // Catches everything, including cancellation and the BcAccessDeniedException thrown by
            // SendAuthorizedAsync, and hands it to Failure.
            return BcApiResult<TransferOrderDto>.Failure(ex);
        }
    }

    /// <summary>
    /// Same flow as CreateTransferOrderAsync, without logging the request body.
    /// </summary>
    public async Task<BcApiResult<TransferOrderLineDto>> CreateTransferOrderLineAsync(
        string companyId, CreateTransferOrderLineDto line, CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config == null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken == null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var url = BuildSolreliaUrl(config, companyId, "posTransferOrderLines");

        try
        {
            var json = JsonSerializer.Serialize(line, JsonOptions);
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");

            using var response = await SendAuthorizedAsync(request, ct);
            var content = await response.Content.ReadAsStringAsync(ct);

            if (!response.IsSuccessStatusCode)
            {
                var status = (int)response.StatusCode;
                return new()
                {
                    Success = false,
                    StatusCode = status,
                    ErrorMessage = $"Failed to create transfer order line: HTTP {status}. {content}"
                };
            }

            var data = JsonSerializer.Deserialize<TransferOrderLineDto>(content, JsonOptions);
            return new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            return BcApiResult<TransferOrderLineDto>.Failure(ex);
        }
    }

    public async Task<BcApiResult<TransferPostResult>> ShipTransferOrderAsync(
        string companyId, string documentNo, List<ShipLineRequest> lines, CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config == null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken == null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        // A null lines list makes Select throw here, outside the try, so it is not turned into a
        // failure result. Lines {LineNo 10000, Qty 2} serialize as {"lineNo":10000,"qtyToShip":2}.
        var body = new
        {
            documentNo,
            lines = lines.Select(l => new { lineNo = l.LineNo, qtyToShip = l.Qty })
        };
        var json = JsonSerializer.Serialize(body, JsonOptions);

        // The action takes its arguments as one JSON text parameter.
        var url = BuildODataActionUrl(config, "ZALDAREXTransferOrderPostIngest_shipTransferOrder", companyId);

        _logger.LogInformation("Ship transfer order POST {Url} (doc {DocumentNo})", url, documentNo);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            // The argument JSON is encoded a second time as a string value, giving
            // {"jsonPayload":"{\"documentNo\":...}"}.
            request.Content = new StringContent(
                JsonSerializer.Serialize(new { jsonPayload = json }, JsonOptions),
                Encoding.UTF8, "application/json");

            using var response = await SendAuthorizedAsync(request, ct);
            var responseContent = await response.Content.ReadAsStringAsync(ct);

            _logger.LogInformation("Ship transfer order HTTP {Status} (doc {DocumentNo})", (int)response.StatusCode, documentNo);

            if (!response.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"shipTransferOrder failed: HTTP {(int)response.StatusCode}. {responseContent}"
                };

            // When the reply deserializes with a Value, that text is parsed as the result;
            // otherwise the raw content is parsed directly. A reply that is not JSON throws and
            // ends in Failure.
            string jsonOut = JsonSerializer.Deserialize<ODataActionResult>(responseContent, JsonOptions)?.Value
                             ?? responseContent;
            var data = JsonSerializer.Deserialize<TransferPostResult>(jsonOut, JsonOptions);
            // A result that deserializes to null is reported with the raw content, for diagnosis.
            return data is null
                ? new() { Success = false, ErrorMessage = "Unparseable response: " + responseContent }
                : new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            return BcApiResult<TransferPostResult>.Failure(ex);
        }
    }

    /// <summary>
    /// Mirrors ShipTransferOrderAsync, sending qtyToReceive in place of qtyToShip.
    /// </summary>
    public async Task<BcApiResult<TransferPostResult>> ReceiveTransferOrderAsync(
        string companyId, string documentNo, List<ReceiveLineRequest> lines, CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config == null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var accessToken = await _authService.GetAccessTokenAsync();
        if (accessToken == null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var body = new
        {
            documentNo,
            lines = lines.Select(l => new { lineNo = l.LineNo, qtyToReceive = l.Qty })
        };
        var json = JsonSerializer.Serialize(body, JsonOptions);

        // See ShipTransferOrderAsync: args travel in one JSON text parameter.
        var url = BuildODataActionUrl(config, "ZALDAREXTransferOrderPostIngest_receiveTransferOrder", companyId);

        _logger.LogInformation("Receive transfer order POST {Url} (doc {DocumentNo})", url, documentNo);

        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            request.Content = new StringContent(
                JsonSerializer.Serialize(new { jsonPayload = json }, JsonOptions),
                Encoding.UTF8, "application/json");

            using var response = await SendAuthorizedAsync(request, ct);
            var responseContent = await response.Content.ReadAsStringAsync(ct);

            _logger.LogInformation("Receive transfer order HTTP {Status} (doc {DocumentNo})", (int)response.StatusCode, documentNo);

            if (!response.IsSuccessStatusCode)
                return new()
                {
                    Success = false,
                    StatusCode = (int)response.StatusCode,
                    ErrorMessage = $"receiveTransferOrder failed: HTTP {(int)response.StatusCode}. {responseContent}"
                };

            string jsonOut = JsonSerializer.Deserialize<ODataActionResult>(responseContent, JsonOptions)?.Value
                             ?? responseContent;
            var data = JsonSerializer.Deserialize<TransferPostResult>(jsonOut, JsonOptions);
            return data is null
                ? new() { Success = false, ErrorMessage = "Unparseable response: " + responseContent }
                : new() { Success = true, Data = data };
        }
        catch (Exception ex)
        {
            return BcApiResult<TransferPostResult>.Failure(ex);
        }
    }

    #endregion

    #region Transfer Order No. index

    /// <summary>
    /// All posTransferOrders numbers, read page by page with only $select=no.
    /// </summary>
    public async Task<BcApiResult<List<string>>> GetAllTransferOrderNosAsync(
        string companyId, CancellationToken ct = default)
    {
        var config = await _configService.LoadAsync();
        if (config == null)
            return new() { Success = false, ErrorMessage = "Not configured" };

        var token = await _authService.GetAccessTokenAsync();
        if (token == null)
            return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var items = new List<TransferOrderNoDto>();
        // Asking only for no keeps each page small; BC's nextLink carries the same query forward.
        string? next = BuildSolreliaUrl(config, companyId, "posTransferOrders") + "?$select=no";
        try
        {
            while (!string.IsNullOrEmpty(next))
            {
                // Checked between pages, so a cancelled read stops before the next request.
                ct.ThrowIfCancellationRequested();
                using var request = new HttpRequestMessage(HttpMethod.Get, next);
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

                // The same token is put on every page; each request gets its own refresh path in
                // SendAuthorizedAsync.
                using var response = await SendAuthorizedAsync(request, ct);
                var content = await response.Content.ReadAsStringAsync(ct);
                // A failure on any page drops the numbers already read and returns only the error.
                if (!response.IsSuccessStatusCode)
                    return new()
                    {
                        Success = false,
                        StatusCode = (int)response.StatusCode,
                        ErrorMessage = $"GET posTransferOrders (no-only) failed: HTTP {(int)response.StatusCode}. {content}"
                    };

                var page = JsonSerializer.Deserialize<ODataPage<TransferOrderNoDto>>(content, JsonOptions);
                // A page with a missing or empty value adds nothing, but the loop still follows
                // its nextLink.
                if (page?.Value is { Count: > 0 })
                    items.AddRange(page.Value);

                // nextLink is followed exactly as BC sent it. A missing or empty link ends the
                // loop.
                next = page?.NextLink;
            }

            // Blank numbers are dropped; duplicates are kept in page order.
            return new()
            {
                Success = true,
                Data = items.Where(i => !string.IsNullOrEmpty(i.No)).Select(i => i.No!).ToList()
            };
        }
        catch (Exception ex)
        {
            // Cancellation, denials and parse errors from any page all end up here.
            return BcApiResult<List<string>>.Failure(ex);
        }
    }

    #endregion
}
