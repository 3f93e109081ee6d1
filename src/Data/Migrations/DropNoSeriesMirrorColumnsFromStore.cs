/*
 * Removes nine columns from the Stores table when the migration is applied, and adds them back
 * when it is reverted. Entity Framework Core calls Up going forward and Down going back. Both
 * methods name the same nine columns, so a revert restores the schema but not the dropped values.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class DropNoSeriesMirrorColumnsFromStore : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards its value in every Stores row, and nothing in Up copies
            // those values elsewhere first.
            migrationBuilder.DropColumn(
                name: "ReceiptNos",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ReturnReceiptLastValue",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ReturnReceiptNoSequenceLength",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ReturnReceiptNos",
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

            migrationBuilder.DropColumn(
                name: "SuspendedSalesNos",
                table: "Stores");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The re-added columns are non-nullable, so each one needs a default to fill rows
            // already in Stores. Text columns get an empty default and numeric columns get zero.
            // ReceiptNos is the only one with a 20-character maximum length.
            migrationBuilder.AddColumn<string>(
                name: "ReceiptNos",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            // For example, a store whose counter held 57 before Up reads 0 after Down, because the
            // default fills existing rows rather than the old value.
            migrationBuilder.AddColumn<long>(
                name: "ReturnReceiptLastValue",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            // The sequence-length columns map to int and the last-value columns map to long, but
            // both are stored with the INTEGER column type.
            migrationBuilder.AddColumn<int>(
                name: "ReturnReceiptNoSequenceLength",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Unlike ReceiptNos, this column and SuspendedSalesNos are re-added with no maximum
            // length.
            migrationBuilder.AddColumn<string>(
                name: "ReturnReceiptNos",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<long>(
                name: "SalesReceiptLastValue",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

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

            migrationBuilder.AddColumn<string>(
                name: "SuspendedSalesNos",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }
    }
}
