/*
 * Adds two SQLite tables, ItemStockReservations and PendingTransferShipments, and indexes the
 * shipment table by location, item and variant. Down drops both tables, which reverses Up. No
 * foreign keys link the two tables, so they can be created and dropped in either order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261006000944_AddStockReservationsAndPendingTransferShipments")]
    public partial class AddStockReservationsAndPendingTransferShipments : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ReservedQty is a decimal stored as TEXT with precision 18 and scale 5, so up to five
            // digits after the decimal point are kept. All five columns are required strings or
            // decimals.
            migrationBuilder.CreateTable(
                name: "ItemStockReservations",
                columns: table => new
                {
                    ReservationNo = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    SourceDocType = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SourceDocNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    ExpectedReceiptDate = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    ReservedQty = table.Column<decimal>(type: "TEXT", precision: 18, scale: 5, nullable: false)
                },
                constraints: table =>
                {
                });

            // Each row records one shipped quantity for a transfer order line, with its own
            // ShipmentId and UTC shipping time.
            migrationBuilder.CreateTable(
                name: "PendingTransferShipments",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TransferOrderNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LineNo = table.Column<int>(type: "INTEGER", nullable: false),
                    LocationCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    VariantCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    ExpectedReceiptDate = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    Qty = table.Column<decimal>(type: "TEXT", precision: 18, scale: 5, nullable: false),
                    ShipmentId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShippedAtUtc = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // With the SQLite AUTOINCREMENT annotation, Id values are not reused after
                    // rows are deleted.
                    table.PrimaryKey("PK_PendingTransferShipments", x => x.Id);
                });

            // Column order matters for this composite index. A filter on LocationCode alone, or on
            // LocationCode and ItemNo, can use it, but a filter on ItemNo alone cannot.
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

            // In SQLite, dropping the table also removes its index, so there is no separate
            // DropIndex call.
            migrationBuilder.DropTable(
                name: "PendingTransferShipments");
        }
    }
}
