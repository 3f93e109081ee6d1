/*
 * Adds four non-nullable decimal columns in Up, three to StoreMultiCurrencies and one to
 * PaymentLines, and Down drops exactly those four so the schema returns to its prior shape.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261002130038_AddStoreCurrencyRatesAndPaymentRateAmount")]
    public partial class AddStoreCurrencyRatesAndPaymentRateAmount : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because each new column is non-nullable, existing rows need a value, and the 0m
            // default supplies it; decimal(38,20) keeps 20 of its 38 digits after the point,
            // leaving 18 before it.
            migrationBuilder.AddColumn<decimal>(
                name: "AmountRoundingPrecision",
                table: "StoreMultiCurrencies",
                type: "decimal(38,20)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "ExchangeRateAmount",
                table: "StoreMultiCurrencies",
                type: "decimal(38,20)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "ExchangeRateLcy",
                table: "StoreMultiCurrencies",
                type: "decimal(38,20)",
                nullable: false,
                defaultValue: 0m);

            // This reuses the ExchangeRateAmount name from StoreMultiCurrencies, which works
            // because each column belongs to its own table.
            migrationBuilder.AddColumn<decimal>(
                name: "ExchangeRateAmount",
                table: "PaymentLines",
                type: "decimal(38,20)",
                nullable: false,
                defaultValue: 0m);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any values written since Up ran; if the migration is
            // applied again, every row gets 0.
            migrationBuilder.DropColumn(
                name: "AmountRoundingPrecision",
                table: "StoreMultiCurrencies");

            migrationBuilder.DropColumn(
                name: "ExchangeRateAmount",
                table: "StoreMultiCurrencies");

            migrationBuilder.DropColumn(
                name: "ExchangeRateLcy",
                table: "StoreMultiCurrencies");

            migrationBuilder.DropColumn(
                name: "ExchangeRateAmount",
                table: "PaymentLines");
        }
    }
}
