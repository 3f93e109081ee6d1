using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// The schema steps beside AddItemStocks.Designer.cs. The scaffold carries no migration id, so EF
    /// never runs it; on a database SchemaReconciliation creates the same table when it is missing.
    /// </summary>
    public partial class AddItemStocks : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "ItemStocks",
                columns: table => new
                {
                    LocationCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    VariantCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    Available = table.Column<decimal>(type: "TEXT", precision: 18, scale: 5, nullable: false),
                    SnapshotUtc = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ItemStocks", x => new { x.LocationCode, x.ItemNo, x.VariantCode });
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ItemStocks");
        }
    }
}
