/*
 * Creates EF Core contexts for a SQLite file whose path can be switched while the app runs. Each
 * path's options are built once and cached. Activate only swaps the path, so later CreateDbContext
 * calls open the new file and contexts made earlier keep theirs.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Data;

public sealed class EnvironmentDbContextFactory : IDbContextFactory<BraratiaDbContext>
{
    /// <summary>
    /// Keys compare case-insensitively, so "C:\Pos\a.db" and "c:\pos\A.db" share one cached options
    /// entry.
    /// </summary>
    private readonly ConcurrentDictionary<string, DbContextOptions<BraratiaDbContext>> _optionsByPath =
        new(StringComparer.OrdinalIgnoreCase);
    private string _activePath;

    public EnvironmentDbContextFactory(string initialDatabasePath)
    {
        _activePath = initialDatabasePath;
    }

    public string ActiveDatabasePath => _activePath;

    public DbContextOptions<BraratiaDbContext> ActiveOptions => OptionsFor(_activePath);

    public DbContextOptions<BraratiaDbContext> OptionsFor(string databasePath) =>
        _optionsByPath.GetOrAdd(databasePath, BuildOptions);

    public void Activate(string databasePath)
    {
        _activePath = databasePath;
    }

    public BraratiaDbContext CreateDbContext() => new(ActiveOptions);

    public static DbContextOptions<BraratiaDbContext> BuildOptions(string databasePath) =>
        new DbContextOptionsBuilder<BraratiaDbContext>()
            .UseSqlite($"Data Source={databasePath}")
            .Options;
}
