/*
 * Schema migration that adds nullable failure-tracking columns to both RetailTransactions and
 * LocalDrawerEntries: an error message capped at 2048 characters and a failure timestamp. Down
 * removes exactly the four columns that Up adds.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using BRARATIA.App.Data;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260930081338_AddUploadPermanentFailure")]
    public partial class AddUploadPermanentFailure : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already in the table get null and need no default value. maxLength
            // caps the stored message at 2048 characters.
            migrationBuilder.AddColumn<string>(
                name: "BcUploadError",
                table: "RetailTransactions",
                type: "TEXT",
                maxLength: 2048,
                nullable: true);

            // The date and time is stored in a TEXT column, not a native date type.
            migrationBuilder.AddColumn<DateTime>(
                name: "BcUploadFailedAt",
                table: "RetailTransactions",
                type: "TEXT",
                nullable: true);

            // Same pair of columns as on RetailTransactions, but named without the Bc prefix.
            migrationBuilder.AddColumn<string>(
                name: "UploadError",
                table: "LocalDrawerEntries",
                type: "TEXT",
                maxLength: 2048,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "UploadFailedAt",
                table: "LocalDrawerEntries",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any recorded errors and failure times.
            migrationBuilder.DropColumn(
                name: "BcUploadError",
                table: "RetailTransactions");

            migrationBuilder.DropColumn(
                name: "BcUploadFailedAt",
                table: "RetailTransactions");

            migrationBuilder.DropColumn(
                name: "UploadError",
                table: "LocalDrawerEntries");

            migrationBuilder.DropColumn(
                name: "UploadFailedAt",
                table: "LocalDrawerEntries");
        }
    }
}
