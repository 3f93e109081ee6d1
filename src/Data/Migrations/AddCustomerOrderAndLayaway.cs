#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddCustomerOrderAndLayaway : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down undoes this step in full. Every row in the order tables and every value in the
            // dropped columns is lost, and nothing is copied aside first.
            migrationBuilder.DropTable(
                name: "CustomerOrderInvoices");

            migrationBuilder.DropTable(
                name: "CustomerOrderLines");

            migrationBuilder.DropTable(
                name: "CustomerOrderPaymentEntries");

            // The headers are dropped after the invoices, lines and payment entries. If those
            // tables reference the headers, keep this order so no remaining table points at a
            // dropped one.
            migrationBuilder.DropTable(
                name: "CustomerOrderHeaders");

            // These are the store settings for orders and layaways. Only the columns go; each
            // Stores row stays.
            migrationBuilder.DropColumn(
                name: "CustomerOrderDefaultDelivery",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "CustomerOrderDepositPct",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "CustomerOrderNoSeries",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "CustomerOrderPickupLocation",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "CustomerTemplateCode",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "DepositSettlingBatch",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "InvoiceSettlingBatch",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "LayawayMinDepositPct",
                table: "Stores");

            // Existing transactions keep their rows but lose their deposit, balance-due, order and
            // layaway values, so that information cannot be recovered after a rollback.
            migrationBuilder.DropColumn(
                name: "BalanceDue",
                table: "RetailTransactions");

            migrationBuilder.DropColumn(
                name: "DepositAmount",
                table: "RetailTransactions");

            migrationBuilder.DropColumn(
                name: "DepositPercentage",
                table: "RetailTransactions");

            migrationBuilder.DropColumn(
                name: "FulfillmentAction",
                table: "RetailTransactions");

            migrationBuilder.DropColumn(
                name: "IsCustomerOrder",
                table: "RetailTransactions");

            migrationBuilder.DropColumn(
                name: "IsLayaway",
                table: "RetailTransactions");

            migrationBuilder.DropColumn(
                name: "OrderReferenceNo",
                table: "RetailTransactions");

            migrationBuilder.DropColumn(
                name: "RequestedDeliveryDate",
                table: "RetailTransactions");

            // These are the line-level fulfilment and quantity columns. Any shipped or invoiced
            // quantities recorded so far are discarded along with them.
            migrationBuilder.DropColumn(
                name: "FulfillmentMethod",
                table: "RetailTransactionLines");

            migrationBuilder.DropColumn(
                name: "LocationCode",
                table: "RetailTransactionLines");

            migrationBuilder.DropColumn(
                name: "QtyToInvoice",
                table: "RetailTransactionLines");

            migrationBuilder.DropColumn(
                name: "QtyToShip",
                table: "RetailTransactionLines");

            migrationBuilder.DropColumn(
                name: "QuantityInvoiced",
                table: "RetailTransactionLines");

            migrationBuilder.DropColumn(
                name: "QuantityShipped",
                table: "RetailTransactionLines");

            migrationBuilder.DropColumn(
                name: "RequestedDeliveryDate",
                table: "RetailTransactionLines");
        }
    }
}
