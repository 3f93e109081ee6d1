/*
 * Adds a required PrepaidAmount money column to CustomerOrderLines, starting at 0 on existing
 * lines, and Down removes it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class CustomerOrderLinePrepaidAmount : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Precision 18 and scale 2 describe the value to EF while the column type is TEXT; 0m
            // fills every existing line so the NOT NULL column holds on them.
            migrationBuilder.AddColumn<decimal>(
                name: "PrepaidAmount",
                table: "CustomerOrderLines",
                type: "TEXT",
                precision: 18,
                scale: 2,
                nullable: false,
                defaultValue: 0m);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "PrepaidAmount",
                table: "CustomerOrderLines");
        }
    }
}
