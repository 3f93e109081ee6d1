using System.IO;

namespace BRARATIA.App.Configuration;

/// <summary>
/// On-disk layout for the per-company environments:
///
///   %LOCALAPPDATA%/BRARATIA/
///     envs/
///       {EnvironmentSlug}/        - per company (BC environment)
///         braratia.db
///         backups/                - rolled database snapshots, newest kept
/// </summary>
public static class AppDataLayout
{
    /// <summary>
    /// Changing any of these names moves existing databases out of reach, since paths are built
    /// from them.
    /// </summary>
    public const string RootFolderName = "BRARATIA";
    public const string EnvironmentsFolderName = "envs";
    public const string DatabaseFileName = "braratia.db";
    public const string DatabaseBackupsFolderName = "backups";
    /// <summary>
    /// Number of database backups kept in the backups folder.
    /// </summary>
    public const int DatabaseBackupRetention = 5;

    /// <summary>
    /// Per Windows user, because it resolves under the local application data folder.
    /// </summary>
    public static string SharedRoot => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        RootFolderName);

    /// <summary>
    /// The slug becomes a folder name, so it must be valid as a path segment.
    /// </summary>
    public static string EnvironmentRoot(string sharedRoot, string environmentSlug) =>
        Path.Combine(sharedRoot, EnvironmentsFolderName, environmentSlug);

    public static string DatabasePath(string environmentRoot) =>
        Path.Combine(environmentRoot, DatabaseFileName);
}
