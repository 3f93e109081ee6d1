/*
 * Brings a SQLite database up to the compiled migrations in one pass over a single open
 * connection. RunAsync snapshots the raw schema and history state, classifies the file as fresh,
 * legacy-without-history (stamped from a matching baseline) or already migrated, and compares
 * applied ids with those the migrations assembly knows. On a non-fresh database with pending work
 * it writes a safety copy and runs compatibility handling before MigrateAsync. Reconciliation,
 * model verification and a final pending check follow on every run. Any failure is logged with the
 * state captured so far and surfaces as DatabaseBootstrapException.
 */
using BRARATIA.App.Configuration;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Data;

/// <summary>
/// Thrown when the database cannot be brought to the current schema.
/// </summary>
public sealed class DatabaseBootstrapException : Exception
{
    public DatabaseBootstrapException(string message) : base(message) { }
    public DatabaseBootstrapException(string message, Exception inner) : base(message, inner) { }
}

/// <summary>
/// AppliedBefore is read after any baseline stamping, so it includes stamped ids; MigrationsApplied
/// is the pending list taken before migrating.
/// </summary>
public sealed record DatabaseBootstrapResult(
    string DatabasePath,
    bool WasFresh,
    bool Baselined,
    string? BaselineName,
    IReadOnlyList<string> AppliedBefore,
    IReadOnlyList<string> MigrationsApplied,
    IReadOnlyList<string> AppliedAfter,
    IReadOnlyList<string> CompatibilityHandled,
    int ReconciliationChanges,
    string? SafetyCopyPath);

/// <summary>
/// Brings any POS database — fresh, pre-migrations, or mid-migration — up to the
/// current schema.
///
/// Contract:
/// 1. Connect without running <c>Database.Migrate()</c>; read the raw schema and the
///    <c>__EFMigrationsHistory</c> state.
/// 2. Fresh empty DB → run all migrations.
/// 3. DB with tables but no history → schema must match exactly one supported legacy
///    fingerprint (stamp that baseline's migrations as applied); mismatches abort
///    with the DB untouched.
/// 4. History records migrations this build does not know → abort (newer binary's DB).
/// 5. Pending migrations on a real DB → pre-migration safety copy first.
/// 6. Run pending migrations, reconcile idempotent additions (columns/tables/indexes)
///    for the few changes that shipped without migrations, verify the live schema
///    against the compiled model, and require zero pending afterwards.
/// </summary>
public sealed class DatabaseBootstrapper
{
    private readonly string _databasePath;
    private readonly DbContextOptions<BraratiaDbContext> _options;
    private readonly ILogger _logger;
    private readonly IReadOnlyList<LegacySchemaBaseline> _baselines;
    /// <summary>
    /// Null or empty disables safety copies, and SafetyCopyPath then stays null.
    /// </summary>
    private readonly string? _backupDirectory;

    public DatabaseBootstrapper(
        string databasePath,
        DbContextOptions<BraratiaDbContext> options,
        ILogger logger,
        IReadOnlyList<LegacySchemaBaseline>? baselines = null,
        string? backupDirectory = null)
    {
        _databasePath = databasePath;
        _options = options;
        _logger = logger;
        _baselines = baselines ?? LegacySchemaBaselines.Supported;
        _backupDirectory = backupDirectory;
    }

    public async Task<DatabaseBootstrapResult> RunAsync(CancellationToken cancellationToken = default)
    {
        // SQLite creates the file on open but not its parent folder, so the folder must exist
        // first.
        Directory.CreateDirectory(Path.GetDirectoryName(_databasePath)!);
        var existed = File.Exists(_databasePath);
        var sizeBefore = existed ? new FileInfo(_databasePath).Length : 0L;
        _logger.LogInformation("Database bootstrap starting: path={Path} exists={Exists} size={Size}",
            _databasePath, existed, sizeBefore);

        // Declared outside the try so the catch blocks can log whatever state was reached; they
        // stay empty if failure comes before they are read.
        IReadOnlyList<string> appliedBefore = Array.Empty<string>();
        IReadOnlyList<string> pending = Array.Empty<string>();
        string? safetyCopy = null;

        try
        {
            await using var db = new BraratiaDbContext(_options);
            // The concrete SqliteConnection is needed for the raw sqlite_master reads and for
            // BackupDatabase; opening it once keeps every step on the same connection.
            var connection = (SqliteConnection)db.Database.GetDbConnection();
            await connection.OpenAsync(cancellationToken);

            // Never materialize the model's tables here: if the file is empty, MigrateAsync
            // must see zero known tables, or it would skip the create-all migration.
            var history = db.GetService<IHistoryRepository>();
            var migrator = db.GetService<IMigrator>();
            var assembly = db.GetService<IMigrationsAssembly>();

            var snapshot = await ReadSchemaSnapshotAsync(connection, cancellationToken);
            var historyExists = await history.ExistsAsync(cancellationToken);

            // A file holding only the history table is not fresh; it skips baselining and goes
            // straight to the applied/pending comparison.
            var wasFresh = !snapshot.HasUserTables && !historyExists;
            var baselined = false;
            string? baselineName = null;

            if (wasFresh)
            {
                _logger.LogInformation("Database is empty; creating schema through migrations");
            }
            else if (!historyExists)
            {
                // Returns null when no baseline matches and throws when more than one does, so
                // only a single unambiguous match reaches stamping.
                var baseline = MatchBaseline(snapshot);
                if (baseline == null)
                {
                    throw new DatabaseBootstrapException(
                        $"Database {_databasePath} contains tables but no __EFMigrationsHistory and its schema does not match any supported legacy schema. " +
                        $"Tables found: {string.Join(", ", snapshot.Tables.Keys.OrderBy(t => t))}. " +
                        "The database was not modified. Restore a database produced by a supported BRARATIA build or contact support.");
                }

                await StampBaselineAsync(db, history, baseline, cancellationToken);
                baselined = true;
                baselineName = baseline.Name;
            }

            // Read after stamping, so a baselined database already shows its baseline's migrations
            // as applied and only later ones come back as pending.
            appliedBefore = (await db.Database.GetAppliedMigrationsAsync(cancellationToken)).ToList();
            pending = (await db.Database.GetPendingMigrationsAsync(cancellationToken)).ToList();

            // Ids are compared exactly and case-sensitively; an applied id absent from this
            // build's migrations stops the run before anything is written.
            var known = assembly.Migrations.Keys.ToHashSet(StringComparer.Ordinal);
            var unknownApplied = appliedBefore.Where(id => !known.Contains(id)).ToList();
            _logger.LogInformation(
                "Migration state: applied={Applied} last={Last} pending={Pending} unknownApplied={Unknown}",
                appliedBefore.Count, appliedBefore.LastOrDefault() ?? "(none)", pending.Count, unknownApplied.Count);
            if (unknownApplied.Count > 0)
            {
                throw new DatabaseBootstrapException(
                    $"Database {_databasePath} records migrations this build does not know ({string.Join(", ", unknownApplied)}). " +
                    "It was created by a newer BRARATIA build. The database was not modified.");
            }

            var compatibilityHandled = Array.Empty<string>() as IReadOnlyList<string>;

            if (pending.Count > 0)
            {
                _logger.LogInformation("Pending migrations: {Pending}", string.Join(", ", pending));

                // A fresh database has nothing worth copying or converting, so only existing data
                // gets the safety copy and compatibility step.
                if (!wasFresh)
                {
                    // The applied count is embedded in the copy's file name to show which
                    // migration level it captured.
                    safetyCopy = CreateSafetyCopy(connection, appliedBefore.Count);
                    compatibilityHandled = await MigrationCompatibility.ApplyAsync(db, connection, pending, _logger, cancellationToken);
                }

                await migrator.MigrateAsync(cancellationToken: cancellationToken);
            }

            // Runs even when nothing was pending, so additions made outside migrations are checked
            // on every start.
            var reconciliationChanges = await SchemaReconciliation.ApplyAsync(connection, _logger, cancellationToken);

            await VerifyModelSchemaAsync(db, connection, cancellationToken);

            var appliedAfter = (await db.Database.GetAppliedMigrationsAsync(cancellationToken)).ToList();
            var pendingAfter = (await db.Database.GetPendingMigrationsAsync(cancellationToken)).ToList();
            // Guards against MigrateAsync returning while the history still lacks some migration.
            if (pendingAfter.Count > 0)
            {
                throw new DatabaseBootstrapException(
                    "Migrations still pending after migrate: " + string.Join(", ", pendingAfter));
            }

            _logger.LogInformation(
                "Database bootstrap complete: applied={Applied} last={Last} baselined={Baselined} reconciliationChanges={Changes}",
                appliedAfter.Count, appliedAfter.LastOrDefault() ?? "(none)", baselined, reconciliationChanges);

            return new DatabaseBootstrapResult(
                _databasePath, wasFresh, baselined, baselineName,
                appliedBefore, pending, appliedAfter, compatibilityHandled,
                reconciliationChanges, safetyCopy);
        }
        catch (DatabaseBootstrapException ex)
        {
            LogFailure(ex, appliedBefore, pending, safetyCopy);
            throw;
        }
        catch (Exception ex)
        {
            LogFailure(ex, appliedBefore, pending, safetyCopy);
            throw new DatabaseBootstrapException(
                "Database migration failed for " + _databasePath + ": " + ex.Message +
                (safetyCopy != null ? " A pre-migration safety copy is at " + safetyCopy + "." : ""), ex);
        }
    }

    private void LogFailure(Exception ex, IReadOnlyList<string> applied, IReadOnlyList<string> pending, string? safetyCopy)
    {
        _logger.LogError(ex,
            "Database bootstrap failed for {Path}; the database was left as-is. applied={Applied} last={Last} pending={Pending} safetyCopy={SafetyCopy}",
            _databasePath, applied.Count, applied.LastOrDefault() ?? "(none)",
            pending.Count == 0 ? "(none)" : string.Join(", ", pending),
            safetyCopy ?? "(none)");
    }

    /// <summary>
    /// Zero matches returns null, exactly one returns that baseline, and two or more throw instead
    /// of guessing.
    /// </summary>
    private LegacySchemaBaseline? MatchBaseline(DatabaseSchemaSnapshot snapshot)
    {
        var matches = _baselines.Where(b => b.Fingerprint.Matches(snapshot)).ToList();
        if (matches.Count > 1)
        {
            throw new DatabaseBootstrapException(
                "Database schema matches more than one legacy baseline (" +
                string.Join(", ", matches.Select(m => m.Name)) + "); refusing to baseline.");
        }
        return matches.SingleOrDefault();
    }

    /// <summary>
    /// Creates the history table and inserts one row per baseline migration inside one transaction;
    /// if any statement fails, the transaction is disposed uncommitted and none of the rows remain.
    /// Each row records the running product version.
    /// </summary>
    private async Task StampBaselineAsync(
        BraratiaDbContext db,
        IHistoryRepository history,
        LegacySchemaBaseline baseline,
        CancellationToken cancellationToken)
    {
        var productVersion = ProductInfo.GetVersion();

        _logger.LogWarning(
            "Database has no migration history but matches legacy schema '{Baseline}'; recording {Count} migrations as already applied",
            baseline.Name, baseline.MigrationIds.Count);

        await using var transaction = await db.Database.BeginTransactionAsync(cancellationToken);
        await db.Database.ExecuteSqlRawAsync(history.GetCreateScript(), cancellationToken);
        foreach (var migrationId in baseline.MigrationIds)
        {
            await db.Database.ExecuteSqlRawAsync(
                history.GetInsertScript(new HistoryRow(migrationId, productVersion)),
                cancellationToken);
        }
        await transaction.CommitAsync(cancellationToken);
    }

    /// <summary>
    /// Pre-migration safety copy via the SQLite online backup API, taken over the live
    /// connection so it is consistent under concurrent writers. Skipped when no backup
    /// directory is configured.
    /// </summary>
    private string? CreateSafetyCopy(SqliteConnection connection, int appliedCount)
    {
        if (string.IsNullOrEmpty(_backupDirectory)) return null;

        Directory.CreateDirectory(_backupDirectory);
        // For a database named pos.db with 12 applied migrations this yields pos-<14-digit UTC
        // timestamp>-m12.db in the backup directory.
        var name = $"{Path.GetFileNameWithoutExtension(_databasePath)}-{DateTime.UtcNow:yyyyMMddHHmmss}-m{appliedCount}{Path.GetExtension(_databasePath)}";
        var path = Path.Combine(_backupDirectory, name);

        // With pooling off, disposing the target closes its file handle, so the copy is complete
        // and unlocked before pruning runs.
        var txBuilder = new SqliteConnectionStringBuilder
        {
            DataSource = path,
            Mode = SqliteOpenMode.ReadWriteCreate,
            Pooling = false,
        };
        using (var target = new SqliteConnection(txBuilder.ToString()))
        {
            target.Open();
            // Copies the live database page by page into the new file through SQLite's online
            // backup.
            connection.BackupDatabase(target);
        }

        _logger.LogInformation("Pre-migration safety copy written to {Path}", path);
        // Pruning runs after the new copy exists, so it counts toward the retained set.
        PruneSafetyCopies();
        return path;
    }

    private void PruneSafetyCopies()
    {
        var directory = new DirectoryInfo(_backupDirectory!);
        // Matches files that share the database's stem and extension around a hyphen, which
        // includes every copy this class names.
        var pattern = Path.GetFileNameWithoutExtension(_databasePath) + "-*" + Path.GetExtension(_databasePath);
        // The fixed-width timestamp follows the stem, so ordinal descending order puts the newest
        // first; skipping DatabaseBackupRetention keeps that many and yields the rest, so with
        // five copies and a retention of two the three oldest are deleted.
        var stale = directory.GetFiles(pattern)
                             .OrderByDescending(f => f.Name, StringComparer.Ordinal)
                             .Skip(AppDataLayout.DatabaseBackupRetention);
        foreach (var file in stale)
        {
            // A file that cannot be deleted is logged and skipped, so a stuck old copy does not
            // fail the bootstrap.
            try { file.Delete(); }
            catch (Exception ex) { _logger.LogWarning(ex, "Could not prune old safety copy {Path}", file.FullName); }
        }
    }

    /// <summary>
    /// Pure read-only verifier: every table, column and index the compiled model
    /// maps must exist on the live schema. Catches the legacy "upgraded" shape where
    /// __EFMigrationsHistory reports current but tables lag the model.
    /// </summary>
    private static async Task VerifyModelSchemaAsync(BraratiaDbContext db, SqliteConnection connection, CancellationToken cancellationToken)
    {
        // All gaps are collected before throwing so one message lists every missing table, column
        // and index.
        var problems = new List<string>();
        foreach (var entity in db.Model.GetEntityTypes())
        {
            var table = entity.GetTableName();
            // Entity types mapped to no table have nothing to check.
            if (table == null) continue;
            var columns = await SchemaReconciliation.ReadColumnsAsync(connection, table, cancellationToken);
            // An empty column list is treated as a missing table, and its columns and indexes are
            // not reported separately.
            if (columns.Count == 0)
            {
                problems.Add("table " + table);
                continue;
            }

            foreach (var property in entity.GetProperties())
            {
                var column = property.GetColumnName();
                if (!columns.Contains(column))
                    problems.Add("column " + table + "." + column);
            }

            foreach (var index in entity.GetIndexes())
            {
                var indexName = index.GetDatabaseName();
                // Indexes without a database name are skipped; named ones are looked up directly
                // on the live schema.
                if (indexName != null && !await SchemaReconciliation.IndexExistsAsync(connection, indexName, cancellationToken))
                    problems.Add("index " + table + "." + indexName);
            }
        }

        if (problems.Count > 0)
        {
            throw new DatabaseBootstrapException(
                "Database schema does not match the application model after migration; missing: " +
                string.Join(", ", problems));
        }
    }

    /// <summary>
    /// Feeds both the fresh-database test and baseline fingerprint matching, so it leaves out
    /// SQLite's internal objects and the history table itself.
    /// </summary>
    public static async Task<DatabaseSchemaSnapshot> ReadSchemaSnapshotAsync(SqliteConnection connection, CancellationToken cancellationToken = default)
    {
        var tables = new List<string>();
        var indexes = new List<string>();

        await using (var command = connection.CreateCommand())
        {
            command.CommandText =
                "SELECT type, name FROM sqlite_master WHERE type IN ('table', 'index') AND name NOT LIKE 'sqlite_%' AND name <> '__EFMigrationsHistory';";
            await using var reader = await command.ExecuteReaderAsync(cancellationToken);
            while (await reader.ReadAsync(cancellationToken))
            {
                // The query returns only tables and indexes, so any row that is not a table is an
                // index.
                if (reader.GetString(0) == "table") tables.Add(reader.GetString(1));
                else indexes.Add(reader.GetString(1));
            }
        }

        // Keys compare case-insensitively, so a table name differing only in letter case finds the
        // same entry.
        var columnsByTable = new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase);
        foreach (var table in tables)
        {
            columnsByTable[table] = (await SchemaReconciliation.ReadColumnsAsync(connection, table, cancellationToken)).ToList();
        }

        return new DatabaseSchemaSnapshot(columnsByTable, indexes);
    }
}
