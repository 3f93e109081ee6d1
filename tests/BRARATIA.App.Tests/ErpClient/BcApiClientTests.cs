/*
 * Pins down BcApiClient's HTTP behaviour without a network. The constructor points the client's
 * static HttpClientOverride at an HttpClient over a local Handler, which records each request and
 * replays queued canned responses in order. It also replaces ThrottleDelay so throttle waits are
 * recorded instead of slept. Each test queues its answers with Answer before calling the client,
 * and an extra request dequeues from an empty queue and throws. FakeAuth hands out the "old"
 * token, gives "fresh" on refresh and counts refreshes, while FakeConfig supplies one fixed
 * configuration; Dispose restores both static seams.
 */
using System.Net;
using BRARATIA.App.Configuration;
using BRARATIA.App.Services;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace BRARATIA.App.Tests.ErpClient;

/// <summary>
/// The transport rules every online job rests on, through BcApiClient's own seams
/// (HttpClientOverride, ThrottleDelay). Static seams: the class runs as one collection, alone.
/// </summary>
[Collection(nameof(BcApiClientTests))]
public sealed class BcApiClientTests : IDisposable
{
    /// <summary>
    /// The smallest successful sync-jobs reply: a "value" array holding one job, J1. Tests use it
    /// as the last answer after failures.
    /// </summary>
    private const string JobsBody = """{"value":[{"code":"J1","scheduleCode":"S1","enabled":true,"batchSize":50}]}""";

    /// <summary>
    /// Factories rather than responses, so each dequeue builds a fresh HttpResponseMessage; first
    /// in, first out, matching the order in which the client sends.
    /// </summary>
    private readonly Queue<Func<HttpResponseMessage>> _answers = new();
    /// <summary>
    /// Every request the Handler receives, in order, so tests can compare the headers and URIs of
    /// retries.
    /// </summary>
    private readonly List<HttpRequestMessage> _requests = new();
    /// <summary>
    /// Each wait the client asked ThrottleDelay for. Nothing actually waits.
    /// </summary>
    private readonly List<TimeSpan> _waits = new();
    private readonly FakeAuth _auth = new();
    private readonly BcApiClient _client;

    public BcApiClientTests()
    {
        // Both seams are static, so until Dispose resets them they apply to every BcApiClient in
        // the process, not only this test's client.
        BcApiClient.HttpClientOverride = new HttpClient(new Handler(this));
        // Records the requested wait and completes at once, so throttle retries run instantly.
        BcApiClient.ThrottleDelay = (wait, _) => { _waits.Add(wait); return Task.CompletedTask; };
        _client = new BcApiClient(new FakeConfig(), _auth, NullLogger<BcApiClient>.Instance);
    }

    public void Dispose()
    {
        // Back to a real HTTP client and real delays for whatever runs after this class.
        BcApiClient.HttpClientOverride = null;
        BcApiClient.ThrottleDelay = Task.Delay;
    }

    [Fact]
    public async Task A_401_refreshes_the_token_and_retries_once_and_a_401_after_that_is_access_denied()
    {
        // The 401 answers the request made with "old"; the client refreshes once and resends with
        // "fresh", which gets the jobs.
        Answer(HttpStatusCode.Unauthorized);
        Answer(HttpStatusCode.OK, JobsBody);

        var ok = await _client.GetSyncJobsAsync("C1");

        Assert.True(ok.Success);
        Assert.Equal("J1", Assert.Single(ok.Data!).Code);
        // The bearer parameter of each sent request shows that the retry carried the refreshed
        // token.
        Assert.Equal(["old", "fresh"], _requests.Select(r => r.Headers.Authorization!.Parameter));
        Assert.Equal(1, _auth.Refreshes);

        // Only the request list is cleared. Refreshes keeps its count, and GetAccessTokenAsync
        // still starts from "old".
        _requests.Clear();
        Answer(HttpStatusCode.Unauthorized);
        // The resend after the refresh also gets 401, and the client stops there, so exactly two
        // requests are sent.
        Answer(HttpStatusCode.Unauthorized);

        var denied = await _client.GetSyncJobsAsync("C1");

        Assert.False(denied.Success);
        Assert.True(denied.AccessDenied);
        Assert.Equal(401, denied.StatusCode);
        Assert.Equal(2, _requests.Count);
    }

    [Fact]
    public async Task A_403_is_access_denied_at_once_with_a_reference_and_no_refresh()
    {
        // One answer is enough because a 403 is neither retried nor followed by a token refresh.
        Answer(HttpStatusCode.Forbidden, """{"error":{"code":"Authorization_Failed","message":"You do not have the following permissions on TableData POS Device."}}""");

        var result = await _client.GetSyncJobsAsync("C1");

        Assert.False(result.Success);
        Assert.True(result.AccessDenied);
        Assert.Equal(403, result.StatusCode);
        // Only its presence is checked; the reference's format is not pinned.
        Assert.False(string.IsNullOrEmpty(result.ReferenceId));
        Assert.Single(_requests);
        Assert.Equal(0, _auth.Refreshes);
    }

    [Fact]
    public async Task Throttles_429_and_503_wait_out_Retry_After_capped_then_the_request_is_replayed()
    {
        // Ten minutes is over RetryAfterCap, so the recorded wait is the cap; the 503's two
        // seconds is under it and kept as given.
        Answer(HttpStatusCode.TooManyRequests, retryAfter: TimeSpan.FromMinutes(10));
        Answer(HttpStatusCode.ServiceUnavailable, retryAfter: TimeSpan.FromSeconds(2));
        Answer(HttpStatusCode.OK, JobsBody);

        var result = await _client.GetSyncJobsAsync("C1");

        Assert.True(result.Success);
        Assert.Equal([BcApiClient.RetryAfterCap, TimeSpan.FromSeconds(2)], _waits);
        Assert.Equal(3, _requests.Count);
        // Each replay goes to the same URI as the first attempt.
        Assert.All(_requests, r => Assert.Equal(_requests[0].RequestUri, r.RequestUri));
    }

    [Fact]
    public async Task Throttling_gives_up_after_the_retry_limit_and_reports_the_status()
    {
        // MaxThrottleRetries + 1 answers: the first attempt plus one per retry. With a limit of 3,
        // four 429s give three waits, and the fourth 429 is reported.
        for (var i = 0; i <= BcApiClient.MaxThrottleRetries; i++)
            Answer(HttpStatusCode.TooManyRequests);

        var result = await _client.GetSyncJobsAsync("C1");

        Assert.False(result.Success);
        Assert.Equal(429, result.StatusCode);
        Assert.Equal(BcApiClient.MaxThrottleRetries, _waits.Count);
        // With no Retry-After header, the waits come from the client's own backoff. Only their
        // upper bound is checked, not the schedule.
        Assert.All(_waits, w => Assert.InRange(w, TimeSpan.Zero, BcApiClient.ThrottleBackoffCap));
    }

    [Fact]
    public void ExtractBcErrorMessage_reads_the_ERP_error_body_without_its_correlation_suffix()
    {
        // The message ends in a "CorrelationId:" suffix after two spaces; the expected text drops
        // that suffix together with the spaces.
        const string body = """{"error":{"code":"Internal_Error","message":"Store S9 is not configured for store returns.  CorrelationId:  4f2a-11."}}""";

        Assert.Equal("Store S9 is not configured for store returns.", BcApiClient.ExtractBcErrorMessage(body, 400));
        // A body that is not JSON gives an empty string, not the raw HTML.
        Assert.Equal(string.Empty, BcApiClient.ExtractBcErrorMessage("<html>Bad gateway</html>", 502));
        // CleanRawErrorMessage starts from a finished failure text, a prefix with the JSON body
        // appended, and returns the same bare message.
        Assert.Equal("Store S9 is not configured for store returns.", BcApiClient.CleanRawErrorMessage("postIncomeExpense failed: HTTP 400. " + body));
    }

    [Fact]
    public async Task Every_URL_starts_from_the_configured_BaseUrl()
    {
        // BaseUrl ends in a slash, yet the expected URLs hold no double slash, and the environment
        // name follows the base.
        var config = FakeConfig.Config;
        // Three URL shapes: the standard v2.0 API, the custom pos API with the company id in
        // parentheses, and an OData V4 action with the company as a query parameter.
        Assert.Equal("http://localhost:5999/Sandbox/api/v2.0/companies", BcApiClient.BuildApiUrl(config, "companies"));
        Assert.Equal("http://localhost:5999/Sandbox/api/braratia/pos/v1.0/companies(C1)/syncJobs",
            BcApiClient.BuildSolreliaUrl(config, "C1", "syncJobs"));
        Assert.Equal("http://localhost:5999/Sandbox/ODataV4/DLCCashDropIngest_postCashDrop?company=C1",
            BcApiClient.BuildODataActionUrl(config, "DLCCashDropIngest_postCashDrop", "C1"));

        Answer(HttpStatusCode.OK, JobsBody);
        await _client.GetSyncJobsAsync("C1");
        // Checks that GetSyncJobsAsync really sends to the URL that BuildSolreliaUrl builds.
        Assert.Equal(BcApiClient.BuildSolreliaUrl(config, "C1", "syncJobs"), _requests[0].RequestUri!.ToString());
    }

    /// <summary>
    /// Queues one response with a default "{}" body. A retryAfter value becomes a Retry-After
    /// header.
    /// </summary>
    private void Answer(HttpStatusCode status, string body = "{}", TimeSpan? retryAfter = null) =>
        _answers.Enqueue(() =>
        {
            var response = new HttpResponseMessage(status) { Content = new StringContent(body) };
            if (retryAfter is { } wait) response.Headers.RetryAfter = new System.Net.Http.Headers.RetryConditionHeaderValue(wait);
            return response;
        });

    /// <summary>
    /// Takes the test instance so it can fill that test's private request list and dequeue from its
    /// answer queue.
    /// </summary>
    private sealed class Handler(BcApiClientTests test) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
        {
            test._requests.Add(request);
            // Queue.Dequeue throws on an empty queue, so an unexpected extra request fails the
            // test.
            return Task.FromResult(test._answers.Dequeue()());
        }
    }

    /// <summary>
    /// Always configured and signed in. The interactive and silent sign-in methods throw, so any
    /// call to them surfaces in a test.
    /// </summary>
    private sealed class FakeAuth : IBcAuthService
    {
        public int Refreshes { get; private set; }
        public bool IsConfigured => true;
        public BcSignedInUser? CurrentUser => new("cashier@shop.test", "Cashier", "tenant");
        public bool SignInExpired => false;
        public Task<string?> GetAccessTokenAsync() => Task.FromResult<string?>("old");
        public Task<string?> RefreshAccessTokenAsync() { Refreshes++; return Task.FromResult<string?>("fresh"); }
        public Task<BcAuthResult> TrySilentSignInAsync() => throw new NotSupportedException();
        public Task<BcAuthResult> InteractiveSignInAsync() => throw new NotSupportedException();
        public Task SignOutAsync() => Task.CompletedTask;
        public Task ResetAsync() => Task.CompletedTask;
        public Task DetachAsync() => Task.CompletedTask;
    }

    /// <summary>
    /// Returns the same static Config from every getter. Saving and migration do nothing, and the
    /// event's empty accessors drop subscriptions.
    /// </summary>
    private sealed class FakeConfig : IConfigService
    {
        /// <summary>
        /// Sets only the client id, base URL and environment; CompanyId stays unset.
        /// </summary>
        public static readonly BraratiaConfig Config = new()
        {
            AzureAd = new AzureAdConfig { ClientId = "client" },
            BusinessCentral = new BusinessCentralConfig { BaseUrl = "http://localhost:5999/", EnvironmentName = "Sandbox" },
        };
        public Task<BraratiaConfig> LoadAsync() => Task.FromResult(Config);
        public BraratiaConfig GetCurrentOrDefault() => Config;
        public Task SaveAsync(BraratiaConfig config) => Task.CompletedTask;
        public Task MigrateLegacyLayoutAsync() => Task.CompletedTask;
        public string LocalAppRoot => Path.GetTempPath();
        public string LocalAppRootFor(string environmentName) => Path.GetTempPath();
        public event Action<BraratiaConfig>? ConfigChanged { add { } remove { } }
        public bool IsDevMode => false;
        public string ConfigFilePath => Path.Combine(Path.GetTempPath(), "config.json");
    }
}

/// <summary>The seams are static, so every other BcApiClient (the Live tests') would take them: run alone.</summary>
[CollectionDefinition(nameof(BcApiClientTests), DisableParallelization = true)]
public sealed class BcApiClientTestsCollection;
