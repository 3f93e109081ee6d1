/*
 * Adds two columns to the ReconciliationConfigs table when the migration is applied, and drops
 * both again when it is reverted.
 */
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

#nullable disable

namespace BRARATIA.App.Data.Migrations;

[DbContext(typeof(BraratiaDbContext))]
[Migration("20261102085637_AddLicenceToken")]
public partial class AddLicenceToken : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column is non-nullable, so rows that already exist are filled with the empty string
        // default.
        migrationBuilder.AddColumn<string>(
            name: "LicenceToken",
            table: "ReconciliationConfigs",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        // The Guid is stored as TEXT and is nullable, so existing rows simply get null and need no
        // default.
        migrationBuilder.AddColumn<Guid>(
            name: "SubscriptionGuid",
            table: "ReconciliationConfigs",
            type: "TEXT",
            nullable: true);
    }

    /// <summary>
    /// Reverting drops both columns that Up added, and any values stored in them are lost.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropColumn(
            name: "LicenceToken",
            table: "ReconciliationConfigs");

        migrationBuilder.DropColumn(
            name: "SubscriptionGuid",
            table: "ReconciliationConfigs");
    }
}
