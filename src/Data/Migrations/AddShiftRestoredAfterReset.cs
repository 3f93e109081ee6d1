/*
 * Adds a required RestoredAfterReset flag to Shifts, set to false on rows already there, and Down
 * drops it again.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddShiftRestoredAfterReset : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default is needed because every existing Shifts row must get a value for a NOT
            // NULL column; INTEGER holds the bool as 0 or 1.
            migrationBuilder.AddColumn<bool>(
                name: "RestoredAfterReset",
                table: "Shifts",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "RestoredAfterReset",
                table: "Shifts");
        }
    }
}
