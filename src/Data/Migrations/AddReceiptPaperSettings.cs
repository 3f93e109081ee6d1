/*
 * Adds five receipt-printing and barcode settings as required columns on ReconciliationConfigs and
 * clears the stored sync cursor for ReconciliationConfig rows. Down removes the same five columns
 * in the same order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261002042944_AddReceiptPaperSettings")]
    public partial class AddReceiptPaperSettings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Decimal settings are declared as TEXT columns and integer ones as INTEGER. Because
            // the columns are non-nullable, rows already in the table need a default, so each
            // existing row gets 0 (0m for decimals).
            migrationBuilder.AddColumn<decimal>(
                name: "BarcodeQuietZoneMm",
                table: "ReconciliationConfigs",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            // Existing rows receive 0 here too; any other value has to come from later writes or
            // the resync triggered below.
            migrationBuilder.AddColumn<int>(
                name: "MinBarcodeBarDots",
                table: "ReconciliationConfigs",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<decimal>(
                name: "ReceiptPaperWidthMm",
                table: "ReconciliationConfigs",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<int>(
                name: "ReceiptPrinterDpi",
                table: "ReconciliationConfigs",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<decimal>(
                name: "ReceiptSideMarginMm",
                table: "ReconciliationConfigs",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            // Reset the sync cursor so the new columns above are pulled again.
            migrationBuilder.Sql(
                "UPDATE SyncStates SET LastCursor = NULL " +
                "WHERE EntityName = 'ReconciliationConfig'");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops only the five columns. The cursor cleared in Up is left NULL, and the
            // dropped values are lost.
            migrationBuilder.DropColumn(
                name: "BarcodeQuietZoneMm",
                table: "ReconciliationConfigs");

            migrationBuilder.DropColumn(
                name: "MinBarcodeBarDots",
                table: "ReconciliationConfigs");

            migrationBuilder.DropColumn(
                name: "ReceiptPaperWidthMm",
                table: "ReconciliationConfigs");

            migrationBuilder.DropColumn(
                name: "ReceiptPrinterDpi",
                table: "ReconciliationConfigs");

            // After this last drop, the table no longer has any of the columns that Up added.
            migrationBuilder.DropColumn(
                name: "ReceiptSideMarginMm",
                table: "ReconciliationConfigs");
        }
    }
}
