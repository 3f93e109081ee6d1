/*
 * Schema migration that adds a required text column to Stores and resets the Stores sync cursor;
 * Down removes the column again.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Data.Migrations
{
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261009080344_StoreInvoiceSettlingTemplate")]
    public partial class StoreInvoiceSettlingTemplate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows receive an empty string, which lets the non-nullable column be added
            // to a populated table.
            migrationBuilder.AddColumn<string>("InvoiceSettlingTemplate", "Stores", "TEXT", nullable: false, defaultValue: "");
            // Only the Stores row of SyncStates is cleared to NULL.
            migrationBuilder.Sql("UPDATE SyncStates SET LastCursor = NULL WHERE EntityName = 'Stores'");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any template values saved in the column are lost.
            migrationBuilder.DropColumn("InvoiceSettlingTemplate", "Stores");
        }
    }
}
