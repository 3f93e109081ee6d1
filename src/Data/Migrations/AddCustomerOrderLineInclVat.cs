/*
 * Adds nullable decimal columns for VAT-inclusive unit price and line amount to
 * CustomerOrderLines, and drops both on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261006082543_AddCustomerOrderLineInclVat")]
    public partial class AddCustomerOrderLineInclVat : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default, so existing order lines hold null here until a value is
            // written.
            migrationBuilder.AddColumn<decimal>(
                name: "LineAmountInclVat",
                table: "CustomerOrderLines",
                type: "TEXT",
                nullable: true);

            // Declared as TEXT like the column above, so the decimal is stored as text.
            migrationBuilder.AddColumn<decimal>(
                name: "UnitPriceInclVat",
                table: "CustomerOrderLines",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any stored VAT-inclusive values; rollback does not keep them.
            migrationBuilder.DropColumn(
                name: "LineAmountInclVat",
                table: "CustomerOrderLines");

            migrationBuilder.DropColumn(
                name: "UnitPriceInclVat",
                table: "CustomerOrderLines");
        }
    }
}
