using System.Text;
using System.Text.Json;
using BRARATIA.App.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Reads and writes the POS config file (appsettings "ConfigFile", relative to the shared root
/// unless absolute) and resolves the per-environment roots after <see cref="AppDataLayout"/>:
/// <c>{SharedRoot}/envs/{EnvironmentSlug(environment name)}</c>, so the last folder of every
/// root is the slug the single-instance gate and the environment slot are keyed by.
/// </summary>
public sealed class ConfigService : IConfigService
{
    public const string AppSettingsFileName = "appsettings.json";
    public const string DefaultConfigFileName = "config.json";
    public const string DefaultEnvironmentName = "Solrelia-gen01";
    public const string DefaultBaseUrl = "https://api.businesscentral.dynamics.com/v2.0";

    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNameCaseInsensitive = true
    };

    private readonly ILogger<ConfigService> _logger;
    private readonly string _sharedRoot;
    private readonly object _gate = new();
    private BraratiaConfig? _current;
    private string? _localAppRoot;

    public ConfigService(ILogger<ConfigService> logger)
        : this(logger, AppContext.BaseDirectory, AppDataLayout.SharedRoot)
    {
    }

    /// <summary>Reads appsettings.json from an explicit folder and roots everything at an explicit shared folder. Tests use this seam.</summary>
    public ConfigService(ILogger<ConfigService> logger, string appSettingsDirectory, string sharedRoot)
    {
        _logger = logger;
        _sharedRoot = sharedRoot;
        var appSettings = new ConfigurationBuilder()
            .SetBasePath(appSettingsDirectory)
            .AddJsonFile(AppSettingsFileName, optional: true)
            .Build();
        IsDevMode = string.Equals(appSettings["BcEnvironment"], "Dev", StringComparison.OrdinalIgnoreCase);
        var configFile = Environment.ExpandEnvironmentVariables(appSettings["ConfigFile"] ?? DefaultConfigFileName);
        ConfigFilePath = Path.GetFullPath(Path.Combine(sharedRoot, configFile));
    }

    public event Action<BraratiaConfig>? ConfigChanged;

    public bool IsDevMode { get; }

    public string ConfigFilePath { get; }

    /// <summary>Fixed at the environment the config names when it is first read.</summary>
    public string LocalAppRoot =>
        _localAppRoot ??= LocalAppRootFor(GetCurrentOrDefault().BusinessCentral.EnvironmentName);

    public string DatabasePath => AppDataLayout.DatabasePath(LocalAppRoot);

    public string LocalAppRootFor(string environmentName) =>
        AppDataLayout.EnvironmentRoot(_sharedRoot, EnvironmentSlug(environmentName));

    /// <summary>Read synchronously (a small file), so GetCurrentOrDefault can never block on a UI-thread continuation.</summary>
    public Task<BraratiaConfig> LoadAsync() => Task.FromResult(Load());

    public BraratiaConfig GetCurrentOrDefault()
    {
        lock (_gate)
        {
            if (_current is not null)
                return _current;
        }
        return Load();
    }

    private BraratiaConfig Load()
    {
        BraratiaConfig config;
        if (File.Exists(ConfigFilePath))
        {
            config = JsonSerializer.Deserialize<BraratiaConfig>(File.ReadAllText(ConfigFilePath), JsonOptions) ?? Defaults();
        }
        else
        {
            _logger.LogInformation("No config file at {Path}; using defaults", ConfigFilePath);
            config = Defaults();
        }
        lock (_gate) _current = config;
        return config;
    }

    public async Task SaveAsync(BraratiaConfig config)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath)!);
        await File.WriteAllTextAsync(ConfigFilePath, JsonSerializer.Serialize(config, JsonOptions));
        lock (_gate) _current = config;
        ConfigChanged?.Invoke(config);
    }

    /// <summary>
    /// Legacy flat layout (changelog.compact.json in the shared root; the store files and
    /// braratia.db in the roaming BRARATIA folder) into this environment's root. config.json stays
    /// in the shared root, where <see cref="ConfigFilePath"/> reads it.
    /// </summary>
    public Task MigrateLegacyLayoutAsync()
    {
        var roaming = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppDataLayout.RootFolderName);
        string[] sources =
        [
            Path.Combine(_sharedRoot, "changelog.compact.json"),
            Path.Combine(roaming, "LocalSettings.json"),
            Path.Combine(roaming, "Working.db"),
            Path.Combine(roaming, "sync_state.db"),
            Path.Combine(roaming, AppDataLayout.DatabaseFileName)
        ];
        foreach (var source in sources)
        {
            try
            {
                var destination = Path.Combine(LocalAppRoot, Path.GetFileName(source));
                if (!File.Exists(source) || File.Exists(destination))
                    continue;
                Directory.CreateDirectory(LocalAppRoot);
                File.Copy(source, destination);
                _logger.LogInformation("Copied legacy {Source} to {Destination}", source, destination);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Legacy file {Source} was not copied", source);
            }
        }
        return Task.CompletedTask;
    }

    /// <summary>Folder-safe form of a BC environment name: lower case, runs of other characters as one '-'.</summary>
    public static string EnvironmentSlug(string environmentName)
    {
        var slug = new StringBuilder();
        foreach (var c in (environmentName ?? "").Trim().ToLowerInvariant())
        {
            if (char.IsAsciiLetterOrDigit(c) || c is '_' or '.')
                slug.Append(c);
            else if (slug.Length > 0 && slug[^1] != '-')
                slug.Append('-');
        }
        var result = slug.ToString().Trim('-', '.');
        return result.Length == 0 ? "default" : result;
    }

    /// <summary>True for an empty client id or a placeholder that is no real app registration (not a GUID, or the empty GUID).</summary>
    public static bool IsClientIdMissing(string clientId) =>
        !Guid.TryParse(clientId, out var id) || id == Guid.Empty;

    public static bool IsGuid(string? value) => Guid.TryParse(value, out _);

    private static BraratiaConfig Defaults() => new()
    {
        AzureAd = new AzureAdConfig { ClientId = "" },
        BusinessCentral = new BusinessCentralConfig
        {
            BaseUrl = DefaultBaseUrl,
            EnvironmentName = DefaultEnvironmentName
        }
    };
}
