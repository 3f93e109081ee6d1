/*
 * Adds a nullable RemintedFromReceiptNo column to RetailTransactions on upgrade and drops it on
 * downgrade.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class Add_RemintedFromReceiptNo_To_RetailTransaction : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default, so rows already in the table simply hold null after
            // upgrade.
            migrationBuilder.AddColumn<string>(
                name: "RemintedFromReceiptNo",
                table: "RetailTransactions",
                type: "TEXT",
                maxLength: 50,
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any values written to the column are lost when it is dropped.
            migrationBuilder.DropColumn(
                name: "RemintedFromReceiptNo",
                table: "RetailTransactions");
        }
    }
}
