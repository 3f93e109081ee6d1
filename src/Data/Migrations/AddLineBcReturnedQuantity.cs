/*
 * Adds a required BcReturnedQuantity decimal column to RetailTransactionLines on upgrade and drops
 * it on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddLineBcReturnedQuantity : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The 0 default fills existing rows, which a non-null column needs; TEXT storage
            // matches the designer model's mapping.
            migrationBuilder.AddColumn<decimal>(
                name: "BcReturnedQuantity",
                table: "RetailTransactionLines",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every stored returned quantity.
            migrationBuilder.DropColumn(
                name: "BcReturnedQuantity",
                table: "RetailTransactionLines");
        }
    }
}
