/*
 * Runs the program's database start on a throwaway SQLite file and checks what the bootstrapper
 * reports and leaves behind. Covered are a full migration of a fresh file, a second start that
 * does nothing, and the restoring of a dropped table and column. A database whose history it
 * cannot place must be refused with the file untouched and no backup made. ExecuteAsync puts the
 * file into each broken state between runs with raw SQL.
 */
using BRARATIA.App.Data;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace BRARATIA.App.Tests.Data;

/// <summary>
/// The database start as App runs it: EnvironmentDbContextFactory hands the options to
/// DatabaseBootstrapper, which migrates, reconciles and verifies the file against the model.
/// </summary>
public sealed class DatabaseBootstrapTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder under the temp
    /// directory and never sees another test's database.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "braratia-data-tests", Guid.NewGuid().ToString("N"));
    private string DbPath => Path.Combine(_folder, "pos.db");

    /// <summary>
    /// Backups go inside the test folder, so the refusal test can check that none was made and
    /// Dispose removes any that were.
    /// </summary>
    private DatabaseBootstrapper Bootstrapper(EnvironmentDbContextFactory factory) =>
        new(DbPath, factory.ActiveOptions, NullLogger.Instance, backupDirectory: Path.Combine(_folder, "backups"));

    [Fact]
    public async Task Fresh_file_migrates_to_the_model_then_seeds_and_a_second_start_applies_nothing()
    {
        var factory = new EnvironmentDbContextFactory(DbPath);

        var first = await Bootstrapper(factory).RunAsync();

        Assert.True(first.WasFresh);
        await using (var db = factory.CreateDbContext())
        {
            // On a fresh file, every migration the assembly knows must be applied, in the same
            // order, and none may remain pending.
            var all = db.GetService<IMigrationsAssembly>().Migrations.Keys.ToList();
            Assert.Equal(all, first.MigrationsApplied);
            Assert.Equal(all, first.AppliedAfter);
            Assert.Empty(await db.Database.GetPendingMigrationsAsync());
            // The tables and columns that shipped without a migration come from the reconciliation.
            Assert.Equal(5, first.ReconciliationChanges);

            await DevSeed.SeedAsync(db, NullLogger.Instance);
        }

        await using (var db = factory.CreateDbContext())
        {
            // DevSeed writes two stores and three payment methods; the barcode query also loads
            // each barcode's item, so seeded barcodes must point at real items.
            Assert.Equal(2, await db.Stores.CountAsync());
            Assert.Equal(3, await db.PaymentMethods.CountAsync());
            Assert.NotEmpty(await db.ItemBarcodes.Include(b => b.ItemNavigation).ToListAsync());
        }

        // A second start on the same file must find nothing to apply or reconcile and make no
        // safety copy.
        var second = await Bootstrapper(factory).RunAsync();

        Assert.False(second.WasFresh);
        Assert.Empty(second.MigrationsApplied);
        Assert.Equal(0, second.ReconciliationChanges);
        Assert.Null(second.SafetyCopyPath);
    }

    [Fact]
    public async Task Reconciliation_adds_back_what_shipped_without_a_migration()
    {
        var factory = new EnvironmentDbContextFactory(DbPath);
        await Bootstrapper(factory).RunAsync();
        // Dropping one column and one table leaves two differences from the model, the count the
        // next run must report.
        await ExecuteAsync("ALTER TABLE \"Stores\" DROP COLUMN \"AllowZeroPriceItems\"; DROP TABLE \"ItemStocks\";");

        var result = await Bootstrapper(factory).RunAsync();

        Assert.Equal(2, result.ReconciliationChanges);
        await using var db = factory.CreateDbContext();
        Assert.Empty(await db.ItemStocks.ToListAsync());
        // The restored column can be read again, and no store has it set.
        Assert.False(await db.Stores.AnyAsync(s => s.AllowZeroPriceItems));
    }

    [Fact]
    public async Task Refuses_a_database_it_cannot_place_and_leaves_it_untouched()
    {
        var factory = new EnvironmentDbContextFactory(DbPath);

        // A migration id recorded by a newer build.
        await Bootstrapper(factory).RunAsync();
        // Records a migration id this build does not contain, as a later build would leave it.
        await ExecuteAsync("INSERT INTO \"__EFMigrationsHistory\" VALUES ('29990101000000_FromANewerBuild', '8.0.34');");
        var before = await File.ReadAllBytesAsync(DbPath);

        var newer = await Assert.ThrowsAsync<DatabaseBootstrapException>(() => Bootstrapper(factory).RunAsync());

        Assert.Contains("29990101000000_FromANewerBuild", newer.Message);
        // Unchanged bytes and no backups folder show the refusal came before anything was written
        // or copied.
        Assert.Equal(before, await File.ReadAllBytesAsync(DbPath));
        Assert.False(Directory.Exists(Path.Combine(_folder, "backups")));

        // Tables but no migration history, matching no known legacy layout.
        await ExecuteAsync("DROP TABLE \"__EFMigrationsHistory\";");

        var legacy = await Assert.ThrowsAsync<DatabaseBootstrapException>(() => Bootstrapper(factory).RunAsync());

        Assert.Contains("no __EFMigrationsHistory", legacy.Message);
        await using var db = factory.CreateDbContext();
        // The refused start must not have recreated the history table.
        Assert.False(await db.GetService<IHistoryRepository>().ExistsAsync());
    }

    private async Task ExecuteAsync(string sql)
    {
        // Pooling is off so that this connection releases the file when it is disposed, before the
        // bootstrapper opens it again.
        await using var connection = new SqliteConnection($"Data Source={DbPath};Pooling=False");
        await connection.OpenAsync();
        await using var command = connection.CreateCommand();
        command.CommandText = sql;
        await command.ExecuteNonQueryAsync();
    }

    public void Dispose()
    {
        // Clears the connections EF Core left pooled so the file is no longer held open; an
        // IOException from the delete is ignored so cleanup cannot fail a test.
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(_folder, true); } catch (IOException) { }
    }
}
