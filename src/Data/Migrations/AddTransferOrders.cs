using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddTransferOrders : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // TransferOrderLines is dropped before TransferOrders because child lines presumably
            // reference their parent order, and dropping the parent first could fail on that
            // reference.
            migrationBuilder.DropTable(
                name: "TransferOrderLines");

            migrationBuilder.DropTable(
                name: "TransferOrders");

            // Dropping these columns permanently discards their stored values.
            migrationBuilder.DropColumn(
                name: "Comment",
                table: "SuspendedSales");

            migrationBuilder.DropColumn(
                name: "DocumentNo",
                table: "SuspendedSales");

            migrationBuilder.DropColumn(
                name: "MaxReturnAmount",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "ReturnPeriodDays",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "CanApproveSaleReturn",
                table: "Staff");

            // SQLite cannot alter a column in place, so EF Core rebuilds the table. TEXT is the
            // SQLite provider's default decimal storage.
            migrationBuilder.AlterColumn<decimal>(
                name: "ExchangeRateLcy",
                table: "StoreMultiCurrencies",
                type: "TEXT",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "ExchangeRateAmount",
                table: "StoreMultiCurrencies",
                type: "TEXT",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // These columns are nullable, so existing rows get null. Any values dropped earlier
            // are not restored.
            migrationBuilder.AddColumn<string>(
                name: "Comment",
                table: "RetailTransactions",
                type: "TEXT",
                maxLength: 250,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DocumentNo",
                table: "RetailTransactions",
                type: "TEXT",
                maxLength: 50,
                nullable: true);
        }
    }
}
