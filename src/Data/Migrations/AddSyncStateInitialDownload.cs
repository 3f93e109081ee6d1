/*
 * Adds three nullable columns to the SyncStates table and removes them again on rollback. Because
 * every column is nullable, rows that already exist take null and need no backfill.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddSyncStateInitialDownload : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The DateTime is stored in a TEXT column, and rows that existed before this migration
            // hold null here.
            migrationBuilder.AddColumn<DateTime>(
                name: "InitialCompletedUtc",
                table: "SyncStates",
                type: "TEXT",
                nullable: true);

            // The maxLength of 20 limits the values this column is declared to hold.
            migrationBuilder.AddColumn<string>(
                name: "LastErrorReference",
                table: "SyncStates",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            // Being nullable, existing rows read null rather than zero.
            migrationBuilder.AddColumn<int>(
                name: "RecordCount",
                table: "SyncStates",
                type: "INTEGER",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any values written to them since Up ran.
            migrationBuilder.DropColumn(
                name: "InitialCompletedUtc",
                table: "SyncStates");

            migrationBuilder.DropColumn(
                name: "LastErrorReference",
                table: "SyncStates");

            migrationBuilder.DropColumn(
                name: "RecordCount",
                table: "SyncStates");
        }
    }
}
