/*
 * Adds a nullable CardTypeCode text column to the PaymentLines table when applied, and drops it
 * again when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261015054111_PaymentLineCardTypeCode")]
    public partial class PaymentLineCardTypeCode : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, rows already in PaymentLines need no default value
            // and read as null after the upgrade.
            migrationBuilder.AddColumn<string>(
                name: "CardTypeCode",
                table: "PaymentLines",
                type: "TEXT",
                maxLength: 20,
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes the column with whatever codes it held, so re-running Up brings
            // the column back empty.
            migrationBuilder.DropColumn(
                name: "CardTypeCode",
                table: "PaymentLines");
        }
    }
}
