/*
 * Up adds five non-nullable INTEGER columns to the Stores table, and Down drops the same five. EF
 * Core runs Up when the database is migrated past this migration and Down when it is rolled back
 * before it.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddReceiptSequenceAndLastValuesToStore : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing store rows have no value for a new non-null column, so the default of 0
            // fills them in. Every store already present therefore starts this counter at 0.
            migrationBuilder.AddColumn<long>(
                name: "ReturnReceiptLastValue",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "SalesReceiptLastValue",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            // The sequence-length columns are int, while the last-value columns are long; existing
            // rows get 0.
            migrationBuilder.AddColumn<int>(
                name: "SalesReceiptNoSequenceLength",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<long>(
                name: "SuspendedSalesLastValue",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<int>(
                name: "SuspendedSalesNoSequenceLength",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any values stored since Up ran. Rolling back and
            // migrating forward again restarts them at 0.
            migrationBuilder.DropColumn(
                name: "ReturnReceiptLastValue",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "SalesReceiptLastValue",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "SalesReceiptNoSequenceLength",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "SuspendedSalesLastValue",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "SuspendedSalesNoSequenceLength",
                table: "Stores");
        }
    }
}
