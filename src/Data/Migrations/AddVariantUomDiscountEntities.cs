using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260612121823_AddVariantUomDiscountEntities")]
    public partial class AddVariantUomDiscountEntities : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down reverses the schema step: it drops the variant, unit-of-measure, discount,
            // price-group and validation tables, then removes the columns added to existing
            // tables. Any data held in them is lost.
            migrationBuilder.DropTable(
                name: "AllPriceGroups");

            migrationBuilder.DropTable(
                name: "DiscountLinesparts");

            migrationBuilder.DropTable(
                name: "Discounts");

            migrationBuilder.DropTable(
                name: "ItemUnitsOfMeasure");

            migrationBuilder.DropTable(
                name: "ItemVariants");

            migrationBuilder.DropTable(
                name: "PosAdministrations");

            migrationBuilder.DropTable(
                name: "PriceGroupDiscounts");

            migrationBuilder.DropTable(
                name: "PriceGroupStores");

            migrationBuilder.DropTable(
                name: "PricingPriorities");

            migrationBuilder.DropTable(
                name: "ThresholdTiers");

            migrationBuilder.DropTable(
                name: "ValidationListEntries");

            migrationBuilder.DropTable(
                name: "ValidationPeriods");

            // Tables come first and columns after. On SQLite, dropping a column makes EF Core
            // rebuild the table, so these drops copy the rest of each table's data.
            migrationBuilder.DropColumn(
                name: "QtyPerUom",
                table: "SuspendedSaleLines");

            migrationBuilder.DropColumn(
                name: "UomPriceBasis",
                table: "SuspendedSaleLines");

            migrationBuilder.DropColumn(
                name: "VariantCode",
                table: "SuspendedSaleLines");

            migrationBuilder.DropColumn(
                name: "UnitOfMeasure",
                table: "Stores");

            // Sales that were posted or suspended lose their variant code here. After this, such
            // lines can only be matched to the item, not to its variant.
            migrationBuilder.DropColumn(
                name: "VariantCode",
                table: "RetailTransactionLines");

            migrationBuilder.DropColumn(
                name: "DlcQtyByLocation",
                table: "Items");
        }
    }
}
