/*
 * Brings the database up to the model recorded in the paired designer snapshot. Up adds a nullable
 * BcRefusal text column to SyncStates and ten required text columns to Stores. Eight of the Stores
 * columns hold number-series codes capped at 20 characters, and two hold till formats capped at
 * 50. Down drops all eleven columns, which discards whatever values they held by then. EF Core
 * runs Up and Down only through its migration pipeline, in the order set by the migration
 * identifier.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddStoreNumberSeriesAndSyncRefusal : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default, so existing SyncStates rows hold null here until sync code
            // writes a value. The 2000-character cap matches the LastError column that sits beside
            // it in the model.
            migrationBuilder.AddColumn<string>(
                name: "BcRefusal",
                table: "SyncStates",
                type: "TEXT",
                maxLength: 2000,
                nullable: true);

            // A non-nullable column cannot be added to a table that already has rows without a
            // default, so existing Stores rows receive the supplied default. The next seven series
            // columns follow the same pattern. Their 20-character cap must stay equal to
            // HasMaxLength(20) in the entity model, or the snapshot and the schema will drift
            // apart.
            migrationBuilder.AddColumn<string>(
                name: "BankDropNo",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "ExpenseNo",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "IncomeNo",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "ReturnReceiptNo",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "SafeDropNo",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "SalesReceiptNo",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "ShiftNo",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "SuspendedSalesNo",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            // These two format columns allow 50 characters, the same limit as the other
            // Till...NoFormat columns in the Stores model.
            migrationBuilder.AddColumn<string>(
                name: "TillBankDropNoFormat",
                table: "Stores",
                type: "TEXT",
                maxLength: 50,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "TillSafeDropNoFormat",
                table: "Stores",
                type: "TEXT",
                maxLength: 50,
                nullable: false,
                defaultValue: "");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up one column at a time. Data written to these columns is lost on rollback,
            // and reapplying Up restores only the defaults, not the earlier values.
            migrationBuilder.DropColumn(
                name: "BcRefusal",
                table: "SyncStates");

            migrationBuilder.DropColumn(
                name: "BankDropNo",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ExpenseNo",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "IncomeNo",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ReturnReceiptNo",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "SafeDropNo",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "SalesReceiptNo",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ShiftNo",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "SuspendedSalesNo",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "TillBankDropNoFormat",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "TillSafeDropNoFormat",
                table: "Stores");
        }
    }
}
