/*
 * Tests the sync rules: reading discount amounts from JSON, splitting the initial download lists
 * into device-binding lists and the rest, deciding when a schedule is due, a scheduled poll that
 * runs the first download on a fresh till, and connectivity change events. Most tests run inside a
 * TestApp or LiveTill host; the connectivity test builds a small container around a DispatchProxy
 * API client instead.
 */
using System.Reflection;
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Services;
using BRARATIA.App.Services.Sync;
using BRARATIA.App.Tests.Live;
using BRARATIA.App.Tests.Support;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Sync;

public class SyncRulesTests
{
    /// <summary>
    /// Web defaults bind property names regardless of case, so "amounts" fills Amounts.
    /// </summary>
    private static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web);

    [Fact]
    public void Discount_amounts_read_numbers_currency_strings_and_empty_values()
    {
        // The local helper wraps a raw JSON value in an object so that each case tests only the
        // value.
        decimal Amounts(string json) => JsonSerializer.Deserialize<DiscountDto>($$"""{ "amounts": {{json}} }""", Web)!.Amounts;

        Assert.Equal(12.5m, Amounts("12.5"));
        // A currency symbol or code and thousands separators are dropped; an empty string and null
        // read as zero, while text with no number throws JsonException.
        Assert.Equal(1234.50m, Amounts("\"€ 1,234.50\""));
        Assert.Equal(-3m, Amounts("\"USD -3\""));
        Assert.Equal(0m, Amounts("\"\""));
        Assert.Equal(0m, Amounts("null"));
        Assert.Throws<JsonException>(() => Amounts("\"n/a\""));
    }

    [Fact]
    public async Task Initial_order_puts_device_binding_lists_and_their_parents_first_and_refuses_a_child_before_its_parent()
    {
        await using var app = await TestApp.StartAsync(dev: true);
        // Syncers are keyed by entity set regardless of case, and the first one is kept when
        // several share a set.
        var syncers = app.Services.GetServices<IEntitySyncer>()
            .GroupBy(s => s.EntitySet, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
        // Only the entity set and the sequence vary between planned lines.
        PlannedEntity Line(string set, int seq) => new("JOB", set, 0, seq, 100, "", "Download");

        await app.InScopeAsync(sp =>
        {
            var model = sp.GetRequiredService<BraratiaDbContext>().Model;

            // Stores and devices go to the device lists in that order, and items stay in the
            // remaining lists.
            var split = InitialSyncOrder.Split([Line("posStores", 1), Line("posItems", 2), Line("posDevices", 3)], syncers, model);
            Assert.False(split.InWrongOrder);
            Assert.Equal(["posStores", "posDevices"], split.DeviceLists.Select(p => p.EntitySet));
            Assert.Equal(["posItems"], split.RemainingLists.Select(p => p.EntitySet));

            // Devices sequenced before stores are reported as wrong order, naming the dependent
            // and the required list, and no device lists come back.
            var wrong = InitialSyncOrder.Split([Line("posDevices", 1), Line("posStores", 2)], syncers, model);
            Assert.True(wrong.InWrongOrder);
            Assert.Equal(("posDevices", "posStores"), (wrong.DependentList, wrong.RequiredList));
            Assert.Empty(wrong.DeviceLists);
            return Task.CompletedTask;
        });
    }

    [Fact]
    public async Task Schedule_cadence_decides_when_a_schedule_is_due()
    {
        await using var app = await TestApp.StartAsync(dev: true);
        // A fixed UTC now makes every last-run time an exact offset.
        var now = new DateTime(2026, 3, 10, 12, 0, 0, DateTimeKind.Utc);
        await app.InScopeAsync(sp =>
        {
            var client = sp.GetRequiredService<ISyncControlClient>();
            // A null since means the schedule never ran; otherwise the last run is now minus
            // since.
            bool Due(string cadence, TimeSpan? since, int minutes = 0, bool enabled = true, bool runNow = false) =>
                client.IsScheduleDue(new BcDistributionScheduleDto
                {
                    Code = "S", Enabled = enabled, Cadence = cadence, IntervalMinutes = minutes, RunNowRequested = runNow
                }, since is null ? null : now - since.Value, now);

            // The boundary is inclusive: 15 minutes elapsed on a 15-minute interval is due, and 14
            // is not.
            Assert.True(Due("Interval", TimeSpan.FromMinutes(15), 15));
            Assert.False(Due("Interval", TimeSpan.FromMinutes(14), 15));
            // A never-run Hourly schedule is due at once, and 59 minutes is still too early.
            Assert.True(Due("Hourly", null));
            Assert.False(Due("Hourly", TimeSpan.FromMinutes(59)));
            Assert.True(Due("Daily", TimeSpan.FromDays(1)));
            // Manual and OnComplete never fall due on time alone.
            Assert.False(Due("Manual", null));
            Assert.False(Due("OnComplete", null));
            // A run-now request makes even a Manual schedule due with no time elapsed, but a
            // disabled schedule stays not due even with that request.
            Assert.True(Due("Manual", TimeSpan.Zero, runNow: true));
            Assert.False(Due("Hourly", null, enabled: false, runNow: true));
            return Task.CompletedTask;
        });
    }

    [Fact]
    public async Task Scheduled_poll_on_a_fresh_till_runs_the_first_download()
    {
        // The till starts without its first download, so the scheduled run has to perform it.
        await using var till = await LiveTill.StartAsync(firstDownload: false);

        await till.Get<IControlPlaneSyncService>().RunAsync(SyncRunTrigger.Scheduled);

        await till.App.InScopeAsync(async sp =>
        {
            Assert.True(await sp.GetRequiredService<ILocalSettingsService>().GetBoolAsync("bc.firstSyncComplete", false));
            // The download leaves three items in the local database.
            Assert.Equal(3, await sp.GetRequiredService<BraratiaDbContext>().Items.CountAsync());
        });
    }

    [Fact]
    public async Task Connectivity_raises_changed_once_per_status_change()
    {
        // DispatchProxy.Create returns an object that implements IBcApiClient and derives from
        // ProbeApi, so the cast reaches Answer.
        var api = DispatchProxy.Create<IBcApiClient, ProbeApi>();
        var probe = (ProbeApi)(object)api;
        await using var sp = new ServiceCollection()
            .AddLogging()
            .AddScoped(_ => api)
            .AddSingleton<IConnectivityService, ConnectivityService>()
            .BuildServiceProvider();
        var connectivity = sp.GetRequiredService<IConnectivityService>();
        var raised = new List<BcConnectionStatus>();
        connectivity.Changed += raised.Add;

        // Five checks with repeats must raise only three events, one for each change of status.
        foreach (var answer in new[] { BcConnectionStatus.Connected, BcConnectionStatus.Connected, BcConnectionStatus.Offline, BcConnectionStatus.Offline, BcConnectionStatus.Connected })
        {
            probe.Answer = answer;
            // CheckNowAsync returns the probed status, and IsOnline is true only while the status
            // is Connected.
            Assert.Equal(answer, await connectivity.CheckNowAsync());
            Assert.Equal(answer == BcConnectionStatus.Connected, connectivity.IsOnline);
        }

        Assert.Equal([BcConnectionStatus.Connected, BcConnectionStatus.Offline, BcConnectionStatus.Connected], raised);
        Assert.NotNull(connectivity.LastCheckedUtc);
    }

    /// <summary>An IBcApiClient that answers only the connectivity probe, with the status set by the test.</summary>
    public class ProbeApi : DispatchProxy
    {
        public BcConnectionStatus Answer { get; set; }

        /// <summary>
        /// Any other member throws, so the test fails if the connectivity service calls anything
        /// beyond the probe.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            targetMethod!.Name == nameof(IBcApiClient.CheckConnectivityAsync)
                ? Task.FromResult(Answer)
                : throw new NotSupportedException(targetMethod.Name);
    }
}
