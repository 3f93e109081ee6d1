/*
 * Changes the primary key of the CashDiscrepancyReasons table from Code alone to StoreId plus
 * Code, and Down reverts it.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddCompositeKeyToCashDiscrepancyReason : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old key must be dropped first, because the new one reuses its name.
            migrationBuilder.DropPrimaryKey(
                name: "PK_CashDiscrepancyReasons",
                table: "CashDiscrepancyReasons");

            // A Code may now repeat across stores but not within one store.
            migrationBuilder.AddPrimaryKey(
                name: "PK_CashDiscrepancyReasons",
                table: "CashDiscrepancyReasons",
                columns: new[] { "StoreId", "Code" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropPrimaryKey(
                name: "PK_CashDiscrepancyReasons",
                table: "CashDiscrepancyReasons");

            // Fails if two stores already share a Code.
            migrationBuilder.AddPrimaryKey(
                name: "PK_CashDiscrepancyReasons",
                table: "CashDiscrepancyReasons",
                column: "Code");
        }
    }
}
