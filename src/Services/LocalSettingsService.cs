/*
 * Keeps string key/value settings in the LocalSettings table, with boolean helpers that store
 * values as "true" or "false" text. Reads look a key up with FindAsync, and SetAsync updates the
 * existing row or inserts a new one with a fresh SystemId. Each write, and each removal of an
 * existing key, saves straight away, so callers don't need to save afterwards.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class LocalSettingsService : ILocalSettingsService
{
    private readonly BraratiaDbContext _db;
    /// <summary>
    /// May be null, and then SetAsync still saves but logs nothing.
    /// </summary>
    private readonly ILogger<LocalSettingsService>? _logger;

    public LocalSettingsService(BraratiaDbContext db, ILogger<LocalSettingsService>? logger = null)
    {
        _db = db;
        _logger = logger;
    }

    public async Task<string?> GetAsync(string key)
    {
        var setting = await _db.LocalSettings.FindAsync(key);
        return setting?.Value;
    }

    public async Task<bool> GetBoolAsync(string key, bool defaultValue = false)
    {
        var value = await GetAsync(key);
        if (value is null) return defaultValue;
        // Any stored text other than "true" in any casing, such as "yes" or "1", reads as false;
        // the default applies only when the key is absent.
        return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
    }

    public async Task SetAsync(string key, string value)
    {
        var setting = await _db.LocalSettings.FindAsync(key);
        // A single UTC timestamp feeds both UpdatedAt and SystemModifiedAt, so the two always
        // match after a write.
        var now = DateTime.UtcNow;

        if (setting is not null)
        {
            setting.Value = value;
            setting.UpdatedAt = now;
            setting.SystemModifiedAt = now;
        }
        else
        {
            _db.LocalSettings.Add(new LocalSetting
            {
                Key = key,
                Value = value,
                UpdatedAt = now,
                SystemId = Guid.NewGuid(),
                SystemModifiedAt = now,
            });
        }

        var rows = await _db.SaveChangesAsync();
        // Records the written value, rows affected and the database file the
        // live DbContext actually wrote to.
        _logger?.LogInformation(
            "DEVICE-BIND: SetAsync key=\"{Key}\" value=\"{Value}\" rowsAffected={RowsAffected} dbPath=\"{DbPath}\"",
            key, LoggableValue(key, value), rows, _db.Database.GetDbConnection().DataSource);
    }

    // Only the device id is logged in full; every other value is logged as
    // its length.
    private static string LoggableValue(string key, string value) =>
        key == "pos.deviceId" ? value : $"<len:{value.Length}>";

    public async Task SetBoolAsync(string key, bool value) =>
        await SetAsync(key, value ? "true" : "false");

    public async Task RemoveAsync(string key)
    {
        var setting = await _db.LocalSettings.FindAsync(key);
        // Removing a key that isn't stored does nothing and does not save.
        if (setting is not null)
        {
            _db.LocalSettings.Remove(setting);
            await _db.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Loads every setting into memory in one query.
    /// </summary>
    public async Task<IReadOnlyDictionary<string, string>> GetAllAsync() =>
        await _db.LocalSettings.ToDictionaryAsync(
            s => s.Key,
            s => s.Value);
}
