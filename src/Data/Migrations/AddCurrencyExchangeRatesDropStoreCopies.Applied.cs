/*
 * Moves exchange rates out of a per-store column into their own table, keyed by currency and
 * starting date. Up first drops the four day-end reconciliation columns on Stores and the
 * ExchangeRate column on StoreMultiCurrencies, then creates CurrencyExchangeRates. Down drops that
 * table and adds the five columns back. The DbContext and Migration attributes bind the class to
 * BraratiaDbContext and give EF the id it orders migrations by.
 */
using System;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CS1591, CA1305

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// Adds the per-day FX table <c>CurrencyExchangeRates</c> keyed by (CurrencyCode, StartingDate)
    /// and drops the copies kept per store: StoreMultiCurrencies.ExchangeRate and the day-end
    /// reconciliation flags on Stores. The first commit's body (AddCurrencyExchangeRatesDropStoreCopies.cs,
    /// left out of the build) was written for tables this model lacks.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260927192410_AddCurrencyExchangeRatesDropStoreCopies")]
    public partial class AddCurrencyExchangeRatesDropStoreCopies : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping these four Stores columns removes the reconciliation settings from the
            // store row, and the values they held are gone once Up has run.
            migrationBuilder.DropColumn(
                name: "BlockCloseOnDiscrepancy",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "DiscrepancyReasonCodeMandatory",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "EnableDayEndReconciliation",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "OverShortTolerance",
                table: "Stores");

            // The per-store ExchangeRate copy goes; rates are now held once per currency and
            // starting date in the table created next.
            migrationBuilder.DropColumn(
                name: "ExchangeRate",
                table: "StoreMultiCurrencies");

            // decimal(38,20) declares room for 20 digits after the point for a rate; SystemId may
            // be null, while SystemModifiedAt is required.
            migrationBuilder.CreateTable(
                name: "CurrencyExchangeRates",
                columns: table => new
                {
                    CurrencyCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    StartingDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ExchangeRate = table.Column<decimal>(type: "decimal(38,20)", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Composite key: one rate per currency per starting date, so a second row with
                    // the same currency and the same date fails as a duplicate.
                    table.PrimaryKey("PK_CurrencyExchangeRates", x => new { x.CurrencyCode, x.StartingDate });
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down reverses Up, dropping the new table first, and the rates in it are lost.
            migrationBuilder.DropTable(
                name: "CurrencyExchangeRates");

            // The columns come back NOT NULL, so each needs a default for the Stores rows already
            // there: false for the three flags, 0 for the tolerance; the old values are not
            // restored.
            migrationBuilder.AddColumn<bool>(
                name: "BlockCloseOnDiscrepancy",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "DiscrepancyReasonCodeMandatory",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "EnableDayEndReconciliation",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // OverShortTolerance and ExchangeRate come back as TEXT columns defaulting to 0m, not
            // with the decimal(38,20) type used for the new rate column.
            migrationBuilder.AddColumn<decimal>(
                name: "OverShortTolerance",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "ExchangeRate",
                table: "StoreMultiCurrencies",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);
        }
    }
}
