/*
 * Adds two required text columns to Stores and an optional ShipToCode column to
 * RetailTransactions, then clears the sync cursor recorded for Stores. Down drops the three
 * columns but leaves the cleared cursor as it is.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261012082241_CustomerOrderShipmentMethodAndShipTo")]
    public partial class CustomerOrderShipmentMethodAndShipTo : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A non-null column added to a table that already has rows needs a default, so
            // existing stores get an empty string here.
            migrationBuilder.AddColumn<string>(
                name: "PickupShipmentMethod",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "ShipShipmentMethod",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Nullable with no default, so existing transactions keep NULL.
            migrationBuilder.AddColumn<string>(
                name: "ShipToCode",
                table: "RetailTransactions",
                type: "TEXT",
                nullable: true);

            // Only the SyncStates row whose EntityName is 'Stores' has its cursor cleared; other
            // entities keep theirs.
            migrationBuilder.Sql("UPDATE SyncStates SET LastCursor = NULL WHERE EntityName = 'Stores'");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "PickupShipmentMethod",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ShipShipmentMethod",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ShipToCode",
                table: "RetailTransactions");
        }
    }
}
