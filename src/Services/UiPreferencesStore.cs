using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

using BRARATIA.App.Configuration;

namespace BRARATIA.App.Services;

/// <summary>
/// Appearance choice: theme mode, brand palette and custom brand colour.
/// </summary>
public sealed record UiPreferences(
    [property: JsonPropertyName("themeMode")] string? ThemeMode,
    [property: JsonPropertyName("brand")] string? Brand,
    [property: JsonPropertyName("customBrandColor")] string? CustomBrandColor);

/// <summary>
/// Machine-shared UI preferences, stored as JSON in the per-machine shared
/// data folder.
/// </summary>
public interface IUiPreferencesStore
{
    /// <summary>Current preferences, or empty preferences when absent or unreadable.</summary>
    UiPreferences Load();

    /// <summary>Writes the preferences, creating the shared folder if needed.</summary>
    Task SaveAsync(UiPreferences preferences);
}

/// <summary>
/// JSON-backed <see cref="IUiPreferencesStore"/>. File IO only: applying the
/// preferences is the caller's job, so the store is testable without a
/// resource dictionary or a WPF dispatcher.
/// </summary>
public sealed class UiPreferencesStore : IUiPreferencesStore
{
    public const string FileName = "ui-preferences.json";

    /// <summary>
    /// Options are cached statically because JsonSerializerOptions builds and keeps metadata caches
    /// on first use.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };
    /// <summary>
    /// One shared empty instance is safe to return repeatedly because records with init-only
    /// properties are immutable.
    /// </summary>
    private static readonly UiPreferences None = new(null, null, null);

    private readonly string _path;

    /// <summary>Production singleton rooted at the per-machine shared folder.</summary>
    public UiPreferencesStore()
        : this(AppDataLayout.SharedRoot)
    {
    }

    /// <summary>Rooted at an explicit shared folder. Unit tests use this seam.</summary>
    public UiPreferencesStore(string sharedRoot)
    {
        _path = Path.Combine(sharedRoot, FileName);
    }

    /// <inheritdoc />
    public UiPreferences Load()
    {
        try
        {
            if (!File.Exists(_path))
            {
                return None;
            }

            // A JSON "null" document deserialises to null, and ?? turns that into empty
            // preferences as well.
            return JsonSerializer.Deserialize<UiPreferences>(File.ReadAllText(_path)) ?? None;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
        {
            return None;
        }
    }

    /// <inheritdoc />
    public async Task SaveAsync(UiPreferences preferences)
    {
        // The path always comes from Path.Combine with a folder, so GetDirectoryName is non-null
        // here.
        Directory.CreateDirectory(Path.GetDirectoryName(_path)!);
        // Writes straight to the target. A crash mid-write can leave truncated JSON, which Load
        // then reads as empty preferences.
        await File.WriteAllTextAsync(_path, JsonSerializer.Serialize(preferences, JsonOptions));
    }
}

/// <summary>
/// Decides which theme the WPF host opens in, synchronously, so the window is
/// configured before its first frame.
/// </summary>
public static class StartupTheme
{
    public const string LightPreference = "light";
    public const string DarkPreference = "dark";

    /// <summary>The per-user key Windows 10/11 flips on a theme change.</summary>
    public const string PersonalizeKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";

    /// <summary>The value read from <see cref="PersonalizeKeyPath"/>.</summary>
    public const string AppsUseLightThemeValue = "AppsUseLightTheme";

    /// <summary>
    /// Choice order:
    ///
    /// 1. A stored "light" choice opens light; stored "dark" opens dark.
    /// 2. Anything else (or no choice at all) follows Windows: light while
    ///    Windows apps use the light theme, otherwise dark.
    /// </summary>
    public static StartupThemeMode Resolve(string? savedPreference, bool windowsUsesLightTheme)
    {
        // Matching is exact and case-sensitive, so "Light" or "system" falls through to the
        // Windows setting.
        return savedPreference switch
        {
            LightPreference => StartupThemeMode.Light,
            DarkPreference => StartupThemeMode.Dark,
            _ => windowsUsesLightTheme ? StartupThemeMode.Light : StartupThemeMode.Dark
        };
    }

    /// <summary>
    /// Windows writes <see cref="AppsUseLightThemeValue"/> as a REG_DWORD, where
    /// 0 is dark and anything else is light. A missing value or a value of the
    /// wrong kind is light.
    /// </summary>
    public static bool WindowsUsesLightTheme(object? appsUseLightTheme)
    {
        // A missing value arrives as null and a wrong-typed value fails the int pattern. Both read
        // as light, and only an int 0 means dark.
        return appsUseLightTheme is not int dword || dword != 0;
    }
}
