/*
 * Adds three non-nullable boolean flag columns to the Staff table in Up and drops the same three
 * in Down, so the two methods mirror each other and rolling back removes exactly what was added.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261001100417_AddDiscountAndDisconnectApprovals")]
    public partial class AddDiscountAndDisconnectApprovals : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The boolean is stored as INTEGER, and the default of false means every existing
            // Staff row starts with the flag off (0).
            migrationBuilder.AddColumn<bool>(
                name: "CanApproveDisconnectTill",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Because the column is non-nullable, the default value is what lets existing rows
            // receive a value when the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "CanApproveLineDiscount",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "CanApproveTransactionDiscount",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any stored values, and a later Up restores these columns only with
            // false.
            migrationBuilder.DropColumn(
                name: "CanApproveDisconnectTill",
                table: "Staff");

            migrationBuilder.DropColumn(
                name: "CanApproveLineDiscount",
                table: "Staff");

            migrationBuilder.DropColumn(
                name: "CanApproveTransactionDiscount",
                table: "Staff");
        }
    }
}
