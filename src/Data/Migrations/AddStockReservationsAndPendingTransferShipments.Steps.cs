/*
 * Adds two SQLite tables for stock reservations and pending transfer shipments, plus one index,
 * and drops both tables again on rollback. Up creates each table before the index that depends on
 * it. Down drops only the tables, because SQLite removes a table's indexes along with the table.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddStockReservationsAndPendingTransferShipments : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // There is no surrogate id here. The four-column key allows one row per location,
            // document, item and variant, so inserting the same combination twice breaks the key
            // constraint.
            migrationBuilder.CreateTable(
                name: "ItemStockReservations",
                columns: table => new
                {
                    LocationCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    DocumentNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    VariantCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    Quantity = table.Column<decimal>(type: "TEXT", precision: 18, scale: 5, nullable: false)
                },
                constraints: table =>
                {
                    // LocationCode leads the key, so queries filtered by location, or by location
                    // and document, can use the key's index.
                    table.PrimaryKey("PK_ItemStockReservations", x => new { x.LocationCode, x.DocumentNo, x.ItemNo, x.VariantCode });
                });

            // The autoincrement Id gives each shipment its own row, so the same document line can
            // appear more than once. ClientKey carries no unique index.
            migrationBuilder.CreateTable(
                name: "PendingTransferShipments",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DocumentNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LineNo = table.Column<int>(type: "INTEGER", nullable: false),
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    VariantCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    UnitOfMeasureCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    Quantity = table.Column<decimal>(type: "TEXT", precision: 18, scale: 5, nullable: false),
                    LocationCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    ShippedAtUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ClientKey = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PendingTransferShipments", x => x.Id);
                });

            // These columns match the reservation key minus DocumentNo, so all pending shipments
            // for one stock position are found without a table scan.
            migrationBuilder.CreateIndex(
                name: "IX_PendingTransferShipments_LocationCode_ItemNo_VariantCode",
                table: "PendingTransferShipments",
                columns: new[] { "LocationCode", "ItemNo", "VariantCode" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ItemStockReservations");

            migrationBuilder.DropTable(
                name: "PendingTransferShipments");
        }
    }
}
