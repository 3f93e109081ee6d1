using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    public partial class AddStoreAllowZeroPriceItems : Migration
    {
        // The scaffold carries no migration id, so EF never runs these steps; on a database
        // SchemaReconciliation adds the same column when it is missing.

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "AllowZeroPriceItems",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "AllowZeroPriceItems",
                table: "Stores");
        }
    }
}
