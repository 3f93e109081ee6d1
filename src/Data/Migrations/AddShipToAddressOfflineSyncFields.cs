/*
 * Up adds three nullable TEXT columns to the ShipToAddresses table, and Down drops the same three,
 * so the two steps undo each other. The model snapshot maps them to the ShipToAddress properties
 * IdempotencyKey, PendingOperation and SystemId.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddShipToAddressOfflineSyncFields : Migration
    {

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default, so rows that already exist receive NULL and the add needs
            // no backfill.
            migrationBuilder.AddColumn<string>(
                name: "IdempotencyKey",
                table: "ShipToAddresses",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PendingOperation",
                table: "ShipToAddresses",
                type: "TEXT",
                nullable: true);

            // The Guid is stored as TEXT, matching the nullable Guid SystemId in the model
            // snapshot.
            migrationBuilder.AddColumn<Guid>(
                name: "SystemId",
                table: "ShipToAddresses",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops the columns added by Up; any values stored in them are lost.
            migrationBuilder.DropColumn(
                name: "IdempotencyKey",
                table: "ShipToAddresses");

            migrationBuilder.DropColumn(
                name: "PendingOperation",
                table: "ShipToAddresses");

            migrationBuilder.DropColumn(
                name: "SystemId",
                table: "ShipToAddresses");
        }
    }
}
