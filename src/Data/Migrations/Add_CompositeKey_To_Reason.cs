/*
 * Entity Framework Core migration for SQLite that changes the primary key of the Reasons table
 * from Code alone to the pair Store and Code. Each direction builds a replacement table, copies
 * every row into it, drops the old table and renames the new one, because the key cannot be
 * altered in place. Down mirrors Up with Code as the sole key.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// Binds the migration to BraratiaDbContext, and the identifier string sets where it runs in
    /// the migration order.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20260916121500_Add_CompositeKey_To_Reason")]
    public class Add_CompositeKey_To_Reason : Migration
    {
        /// <summary>
        /// COALESCE turns a null Store into an empty string so the now NOT NULL key column can
        /// accept the row. Code was unique under the old key, so the copy cannot produce duplicate
        /// (Store, Code) pairs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite doesn't support ALTER COLUMN. Using raw SQL to rebuild table with new Primary Key.
            migrationBuilder.Sql(@"
                CREATE TABLE ""Reasons_temp"" (
                    ""Code"" TEXT NOT NULL,
                    ""Description"" TEXT NOT NULL,
                    ""Type"" INTEGER NOT NULL,
                    ""Active"" INTEGER NOT NULL,
                    ""Purpose"" INTEGER NOT NULL DEFAULT 0,
                    ""Store"" TEXT NOT NULL DEFAULT '',
                    ""SystemId"" TEXT NULL,
                    ""SystemModifiedAt"" TEXT NOT NULL,
                    CONSTRAINT ""PK_Reasons"" PRIMARY KEY (""Store"", ""Code"")
                );
                INSERT INTO ""Reasons_temp"" (""Code"", ""Description"", ""Type"", ""Active"", ""Purpose"", ""Store"", ""SystemId"", ""SystemModifiedAt"")
                SELECT ""Code"", ""Description"", ""Type"", ""Active"", ""Purpose"", COALESCE(""Store"", ''), ""SystemId"", ""SystemModifiedAt""
                FROM ""Reasons"";
                DROP TABLE ""Reasons"";
                ALTER TABLE ""Reasons_temp"" RENAME TO ""Reasons"";
            ");
        }

        /// <summary>
        /// If two rows share a Code under different stores, for example ('A','X') and ('B','X'),
        /// the INSERT breaks the Code-only key and fails. Stores that Up set to '' stay '' rather
        /// than returning to null.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rebuild back to original PK (Code only)
            migrationBuilder.Sql(@"
                CREATE TABLE ""Reasons_temp"" (
                    ""Code"" TEXT NOT NULL,
                    ""Description"" TEXT NOT NULL,
                    ""Type"" INTEGER NOT NULL,
                    ""Active"" INTEGER NOT NULL,
                    ""Purpose"" INTEGER NOT NULL DEFAULT 0,
                    ""Store"" TEXT NULL,
                    ""SystemId"" TEXT NULL,
                    ""SystemModifiedAt"" TEXT NOT NULL,
                    CONSTRAINT ""PK_Reasons"" PRIMARY KEY (""Code"")
                );
                INSERT INTO ""Reasons_temp"" (""Code"", ""Description"", ""Type"", ""Active"", ""Purpose"", ""Store"", ""SystemId"", ""SystemModifiedAt"")
                SELECT ""Code"", ""Description"", ""Type"", ""Active"", ""Purpose"", ""Store"", ""SystemId"", ""SystemModifiedAt""
                FROM ""Reasons"";
                DROP TABLE ""Reasons"";
                ALTER TABLE ""Reasons_temp"" RENAME TO ""Reasons"";
            ");
        }
    }
}
