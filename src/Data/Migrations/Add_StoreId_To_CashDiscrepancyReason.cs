/*
 * Schema migration that adds a required StoreId text column, limited to 20 characters, to
 * CashDiscrepancyReasons, and drops it on rollback.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class Add_StoreId_To_CashDiscrepancyReason : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows that already exist are filled with an empty
            // string.
            migrationBuilder.AddColumn<string>(
                name: "StoreId",
                table: "CashDiscrepancyReasons",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every stored StoreId value.
            migrationBuilder.DropColumn(
                name: "StoreId",
                table: "CashDiscrepancyReasons");
        }
    }
}
