/*
 * Adds two non-nullable decimal amount columns and one string tag column to three existing tables,
 * and drops them again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations;

/// <summary>
/// Add store-funded discount columns + per-discount funding tag.
/// </summary>
[DbContext(typeof(BraratiaDbContext))]
[Migration("20261008035322_TenderDiscountFunding")]
public partial class TenderDiscountFunding : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column is non-nullable, so existing rows receive the default and read as a zero
        // store-funded amount.
        migrationBuilder.AddColumn<decimal>(name: "StoreFundedDiscountAmount", table: "RetailTransactions", type: "TEXT", nullable: false,
            defaultValue: 0m);

        migrationBuilder.AddColumn<decimal>(name: "StoreFundedDiscount", table: "PaymentLines", type: "TEXT", nullable: false,
            defaultValue: 0m);

        // Existing discounts get an empty string here, not null.
        migrationBuilder.AddColumn<string>(name: "DiscountFunding", table: "Discounts", type: "TEXT", nullable: false,
            defaultValue: "");
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping discards any stored values, and reapplying Up restores only the defaults.
        migrationBuilder.DropColumn(name: "StoreFundedDiscountAmount", table: "RetailTransactions");

        migrationBuilder.DropColumn(name: "StoreFundedDiscount", table: "PaymentLines");

        migrationBuilder.DropColumn(name: "DiscountFunding", table: "Discounts");
    }
}
