/*
 * Exercises ConfigService against a throwaway folder under the temp path: loading defaults from an
 * empty folder, saving and then reloading through a new instance, the per-environment folder named
 * by a slug, the placeholder client id check and the legacy layout migration.
 * TestApp.NewConfigServiceAsync writes the appsettings that picks Dev or Live for each service.
 * Every test instance gets its own GUID-named root, and Dispose removes it afterwards.
 */
using BRARATIA.App.Configuration;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Support;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace BRARATIA.App.Tests.Start;

public class ConfigServiceTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so no two tests share this root.
    /// </summary>
    private readonly string _root = Path.Combine(Path.GetTempPath(), "braratia-tests", Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        // Only IOException is swallowed, so a file still held open leaves the folder behind
        // without failing the test.
        try { Directory.Delete(_root, recursive: true); } catch (IOException) { }
    }

    [Fact]
    public async Task Empty_folder_loads_defaults_then_saves_reloads_and_roots_the_database_at_the_slug()
    {
        var config = await TestApp.NewConfigServiceAsync(_root, dev: true);
        var defaults = await config.LoadAsync();
        Assert.True(config.IsDevMode);
        // Loading from an empty folder returns defaults and does not write the config file.
        Assert.False(File.Exists(config.ConfigFilePath));
        Assert.True(ConfigService.IsClientIdMissing(defaults.AzureAd.ClientId));

        BraratiaConfig? changed = null;
        // The handler keeps the argument so the test can check that ConfigChanged passes the very
        // instance given to SaveAsync.
        config.ConfigChanged += c => changed = c;
        var saved = defaults with { BusinessCentral = defaults.BusinessCentral with { EnvironmentName = "Sandbox EU", CompanyName = "Shop" } };
        await config.SaveAsync(saved);
        Assert.Same(saved, changed);

        // A second service on the same root, now in Live mode, shows that the saved values survive
        // while the mode comes from appsettings.
        var reloaded = await TestApp.NewConfigServiceAsync(_root, dev: false);
        var read = await reloaded.LoadAsync();
        Assert.False(reloaded.IsDevMode);
        Assert.Equal("Sandbox EU", read.BusinessCentral.EnvironmentName);
        Assert.Equal("Shop", read.BusinessCentral.CompanyName);

        // The database file sits directly in LocalAppRoot, whose folder name is the slug of the
        // saved environment name, inside the temp root.
        var dbFolder = Path.GetDirectoryName(reloaded.DatabasePath)!;
        Assert.Equal(reloaded.LocalAppRoot, dbFolder);
        Assert.Equal(ConfigService.EnvironmentSlug("Sandbox EU"), Path.GetFileName(dbFolder));
        Assert.StartsWith(Path.GetFullPath(_root), dbFolder);
    }

    [Fact]
    public async Task Every_environment_root_ends_in_one_folder_named_by_the_slug()
    {
        var config = await TestApp.NewConfigServiceAsync(_root, dev: true);
        // A name with a path separator, one with a parent-folder sequence, and a whitespace-only
        // name must each still give exactly one folder directly under the environments folder.
        foreach (var name in new[] { "Sandbox 2/EU", @"..\prod", "  ", "Production" })
        {
            var root = config.LocalAppRootFor(name);
            Assert.Equal(Path.Combine(_root, AppDataLayout.EnvironmentsFolderName), Path.GetDirectoryName(root));
            Assert.Equal(ConfigService.EnvironmentSlug(name), Path.GetFileName(root));
        }
        // Two spellings of one environment are the same slot (no switch between them).
        Assert.Equal(ConfigService.EnvironmentSlug("Production"), ConfigService.EnvironmentSlug("production"));
        // Different environments must get different slugs, or they would share one database.
        Assert.NotEqual(ConfigService.EnvironmentSlug("Production"), ConfigService.EnvironmentSlug("Sandbox"));
    }

    [Fact]
    public void A_placeholder_client_id_counts_as_missing()
    {
        Assert.True(ConfigService.IsClientIdMissing(""));
        Assert.True(ConfigService.IsClientIdMissing("<your-client-id>"));
        // An all-zero GUID counts as missing as well.
        Assert.True(ConfigService.IsClientIdMissing(Guid.Empty.ToString()));
        Assert.False(ConfigService.IsClientIdMissing("3f2504e0-4f89-11d3-9a0c-0305e82c3301"));
    }

    [Fact]
    public async Task Legacy_migration_copies_what_is_missing_keeps_an_existing_destination_and_leaves_the_live_config()
    {
        var config = await TestApp.NewConfigServiceAsync(_root, dev: true);
        var changelog = Path.Combine(config.LocalAppRoot, "changelog.compact.json");
        // The legacy file is placed in the shared root, and config.json is written there too, to
        // show it is left out of the copy.
        await File.WriteAllTextAsync(Path.Combine(_root, "changelog.compact.json"), "legacy changelog");
        await File.WriteAllTextAsync(config.ConfigFilePath, "live config");

        await config.MigrateLegacyLayoutAsync();
        Assert.Equal("legacy changelog", await File.ReadAllTextAsync(changelog));
        // The till reads config.json in the shared root only: a copy in the environment root would go stale.
        Assert.False(File.Exists(Path.Combine(config.LocalAppRoot, "config.json")));

        // A second run must not overwrite a destination that already exists, and the legacy file
        // is copied, not moved, so it remains in the shared root.
        await File.WriteAllTextAsync(changelog, "current changelog");
        await config.MigrateLegacyLayoutAsync();
        Assert.Equal("current changelog", await File.ReadAllTextAsync(changelog));
        Assert.True(File.Exists(Path.Combine(_root, "changelog.compact.json")));
    }
}
