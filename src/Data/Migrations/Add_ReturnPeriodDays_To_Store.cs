/*
 * Adds two nullable return-policy columns to Stores and a required boolean column to Staff, and
 * Down drops the same three columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class Add_ReturnPeriodDays_To_Store : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<decimal>(
                name: "MaxReturnAmount",
                table: "Stores",
                type: "decimal(18,2)",
                nullable: true);

            // Nullable, so existing store rows get null here instead of a day count.
            migrationBuilder.AddColumn<int>(
                name: "ReturnPeriodDays",
                table: "Stores",
                type: "INTEGER",
                nullable: true);

            // The bool is stored in an INTEGER column; because it is not nullable, defaultValue
            // false fills every existing Staff row.
            migrationBuilder.AddColumn<bool>(
                name: "CanApproveSaleReturn",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards whatever values these columns held.
            migrationBuilder.DropColumn(
                name: "MaxReturnAmount",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ReturnPeriodDays",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "CanApproveSaleReturn",
                table: "Staff");
        }
    }
}
