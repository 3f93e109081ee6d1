namespace BRARATIA.App.Services
{
    /// <summary>
    /// Local key/value store for per-machine UI preferences that don't belong in
    /// BC (most recent code style, low-stock notifications on/off, Next-Sale
    /// prefix, …). Single-row table on braratia.db augmented with typed helpers.
    /// </summary>
    public interface ILocalSettingsService
    {
        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        Task<string?> GetAsync(string key);
        /// <summary>
        /// Returns defaultValue when the key is absent.
        /// </summary>
        Task<bool> GetBoolAsync(string key, bool defaultValue = false);
        /// <summary>
        /// Passing a null value stores null against the key; it does not behave like RemoveAsync.
        /// </summary>
        Task SetAsync(string key, string? value);
        Task SetBoolAsync(string key, bool value);
        /// <summary>
        /// Deletes the key entirely, so GetAsync returns null and GetBoolAsync falls back to its
        /// default.
        /// </summary>
        Task RemoveAsync(string key);
        /// <summary>
        /// A snapshot of every stored key and value.
        /// </summary>
        Task<IReadOnlyDictionary<string, string>> GetAllAsync();
    }
}
