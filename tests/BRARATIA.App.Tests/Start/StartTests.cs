/*
 * Starts the whole program host through TestApp and checks the start sequence: every registration
 * resolves, a fresh folder ends with a migrated and seeded database at the environment root, the
 * single-instance guard blocks a second launch while the environment slot moves only to a free
 * key, and log files follow the environment root. Each test owns its host or guard and disposes
 * it, so the temp folders and mutexes do not leak into other tests.
 */
using BRARATIA.App.Configuration;
using BRARATIA.App.Data;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Support;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Serilog;
using Xunit;

namespace BRARATIA.App.Tests.Start;

public class StartTests
{
    [Fact]
    public async Task Dev_host_validates_and_resolves_every_registered_service_and_hosted_service()
    {
        await using var app = await TestApp.StartAsync(dev: true, validate: true);
        var registrations = new ServiceCollection();
        // A second collection filled by the same AppServices.Configure lists the registered
        // service types to resolve from the running host; it is never built.
        AppServices.Configure(registrations, new EnvironmentDbContextFactory(app.Config.DatabasePath), app.Config, app.Slot);

        await app.InScopeAsync(sp =>
        {
            // Open generic definitions cannot be resolved by GetServices, and Distinct avoids
            // resolving the same type once per registration.
            foreach (var type in registrations.Select(d => d.ServiceType).Where(t => !t.IsGenericTypeDefinition).Distinct())
                Assert.All(sp.GetServices(type), Assert.NotNull);
            return Task.CompletedTask;
        });
        var hosted = app.Services.GetServices<IHostedService>().ToList();
        // The host must hold exactly as many hosted services as AppServices registers, so the test
        // host adds none of its own.
        Assert.Equal(registrations.Count(d => d.ServiceType == typeof(IHostedService)), hosted.Count);
    }

    [Fact]
    public async Task Start_on_a_fresh_folder_leaves_a_migrated_seeded_database_at_the_environment_root()
    {
        await using var app = await TestApp.StartAsync(dev: true);

        // The expected path is rebuilt independently from AppDataLayout and the slug of the
        // default environment name.
        var envRoot = AppDataLayout.EnvironmentRoot(app.Root, ConfigService.EnvironmentSlug(ConfigService.DefaultEnvironmentName));
        Assert.Equal(AppDataLayout.DatabasePath(envRoot), app.Config.DatabasePath);
        Assert.True(File.Exists(app.Config.DatabasePath));
        await app.InScopeAsync(async sp =>
        {
            var db = sp.GetRequiredService<BraratiaDbContext>();
            Assert.Empty(await db.Database.GetPendingMigrationsAsync());
            Assert.True(await db.Stores.AnyAsync());
            // The start already ran the expired-suspend sweep, so a second sweep on the fresh
            // database finds nothing.
            Assert.Equal(0, await sp.GetRequiredService<ISuspendService>().ExpireOldSuspendsAsync());
        });
        // The running start holds its environment: a second launch of it is not the first instance.
        using var second = SingleInstanceGuard.Acquire(app.Slot.CurrentSlug);
        // The guard acquired by the start stays held until the app is disposed.
        Assert.False(second.IsFirstInstance);
    }

    [Fact]
    public void A_second_launch_is_not_first_and_the_slot_moves_only_to_a_free_environment()
    {
        // The activation hand-off (a named event) exists on Windows only; the mutex gate runs here.
        var key = "test-" + Guid.NewGuid().ToString("N");
        // A GUID key keeps this mutex apart from concurrent test runs.
        using var slot = new EnvironmentInstanceSlot(SingleInstanceGuard.Acquire(key), key);
        using (var second = SingleInstanceGuard.Acquire(key))
            Assert.False(second.IsFirstInstance);

        var busy = key + "-busy";
        using var other = SingleInstanceGuard.Acquire(busy);
        // The move is refused while another guard holds the target, and the current slug stays as
        // it was.
        Assert.False(slot.TryMoveTo(busy));
        Assert.Equal(key, slot.CurrentSlug);

        // A successful move releases the old key, so acquiring it again afterwards is a first
        // instance.
        Assert.True(slot.TryMoveTo(key + "-free"));
        Assert.Equal(key + "-free", slot.CurrentSlug);
        using var reopened = SingleInstanceGuard.Acquire(key);
        Assert.True(reopened.IsFirstInstance);
    }

    [Fact]
    public async Task Logging_follows_the_environment_root()
    {
        var first = Path.Combine(Path.GetTempPath(), "braratia-tests", Guid.NewGuid().ToString("N"));
        var second = Path.Combine(Path.GetTempPath(), "braratia-tests", Guid.NewGuid().ToString("N"));
        // ConfigureForEnvironment sets the global Serilog logger; UseEnvironmentRoot on a new
        // AppLogging instance switches that same logger to the second root.
        AppLogging.ConfigureForEnvironment(first);
        Log.Information("written to the first root");
        new AppLogging().UseEnvironmentRoot(second);
        Log.Information("written to the second root");

        static async Task<string> LogText(string root)
        {
            var text = "";
            foreach (var file in Directory.GetFiles(Path.Combine(root, AppLogging.LogsFolderName)))
            {
                // FileShare.ReadWrite is needed because the logger may still hold the file open
                // for writing.
                await using var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                text += await new StreamReader(stream).ReadToEndAsync();
            }
            return text;
        }
        var firstLog = await LogText(first);
        Assert.Contains("written to the first root", firstLog);
        Assert.DoesNotContain("written to the second root", firstLog);
        Assert.Contains("written to the second root", await LogText(second));
    }
}
