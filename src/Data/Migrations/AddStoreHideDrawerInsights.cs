/*
 * Adds a required boolean HideDrawerInsights column to Stores when applied and drops it when
 * rolled back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261002053714_AddStoreHideDrawerInsights")]
    public partial class AddStoreHideDrawerInsights : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The false default fills existing rows, which a non-nullable column requires.
            migrationBuilder.AddColumn<bool>(
                name: "HideDrawerInsights", table: "Stores", type: "INTEGER",
                nullable: false, defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards stored values, so reapplying resets every store to false.
            migrationBuilder.DropColumn(name: "HideDrawerInsights", table: "Stores");
        }
    }
}
