/*
 * Adds the storage for customer orders and layaways as an Entity Framework Core migration. Up adds
 * settings columns to Stores, order and deposit fields to RetailTransactions, and per-line
 * fulfilment quantities to RetailTransactionLines. It then creates four tables for order headers,
 * order lines, order invoices and order payment entries. Down removes the four tables first and
 * then the added columns, so it returns the schema to its prior shape, but any data held in these
 * columns or tables is lost. Headers must exist before lines because of the one foreign key, so
 * creation and dropping follow that dependency in opposite orders.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddCustomerOrderAndLayaway : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every non-nullable column added to an existing table carries a defaultValue so rows
            // already in Stores get a valid value when the column appears. Here each existing
            // store gets 0.
            migrationBuilder.AddColumn<int>(
                name: "CustomerOrderDefaultDelivery",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Existing stores start with a customer order deposit percentage of 25. The store type
            // is TEXT, so precision 18 and scale 2 describe the model's decimal rather than
            // limiting the database column.
            migrationBuilder.AddColumn<decimal>(
                name: "CustomerOrderDepositPct",
                table: "Stores",
                type: "TEXT",
                precision: 18,
                scale: 2,
                nullable: false,
                defaultValue: 25m);

            // Non-nullable string settings default to an empty string, so code reading these
            // columns on older stores sees "" rather than null. maxLength 20 goes into the model
            // metadata, while the column itself is declared as TEXT.
            migrationBuilder.AddColumn<string>(
                name: "CustomerOrderNoSeries",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "CustomerOrderPickupLocation",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            // CustomerTemplateCode uses the same empty-string default and 20-character length as
            // the other code-like store settings.
            migrationBuilder.AddColumn<string>(
                name: "CustomerTemplateCode",
                table: "Stores",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            // Unlike the neighbouring string settings, DepositSettlingBatch and
            // InvoiceSettlingBatch have no maxLength, so no length is recorded for them.
            migrationBuilder.AddColumn<string>(
                name: "DepositSettlingBatch",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "InvoiceSettlingBatch",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Existing stores start with a layaway minimum deposit percentage of 30, which is
            // distinct from the customer order deposit default of 25 above.
            migrationBuilder.AddColumn<decimal>(
                name: "LayawayMinDepositPct",
                table: "Stores",
                type: "TEXT",
                precision: 18,
                scale: 2,
                nullable: false,
                defaultValue: 30m);

            // The RetailTransactions money columns declare "decimal(18,2)" as their store type,
            // unlike the Stores decimals, which use TEXT. Existing transactions get a balance of
            // 0.
            migrationBuilder.AddColumn<decimal>(
                name: "BalanceDue",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "DepositAmount",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // decimal(5,2) allows three integer digits and two decimals, so a percentage such as
            // 25.00 or 100.00 fits, but the declared type cannot describe 1000 or more.
            migrationBuilder.AddColumn<decimal>(
                name: "DepositPercentage",
                table: "RetailTransactions",
                type: "decimal(5,2)",
                nullable: false,
                defaultValue: 0m);

            // FulfillmentAction is nullable and has no default, so every existing transaction gets
            // null here.
            migrationBuilder.AddColumn<string>(
                name: "FulfillmentAction",
                table: "RetailTransactions",
                type: "TEXT",
                nullable: true);

            // Booleans are stored as INTEGER, where false is 0. Existing transactions are
            // therefore marked as neither customer orders nor layaways.
            migrationBuilder.AddColumn<bool>(
                name: "IsCustomerOrder",
                table: "RetailTransactions",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsLayaway",
                table: "RetailTransactions",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // OrderReferenceNo is nullable with no length limit, so transactions that are not
            // orders can leave it empty.
            migrationBuilder.AddColumn<string>(
                name: "OrderReferenceNo",
                table: "RetailTransactions",
                type: "TEXT",
                nullable: true);

            // The DateTime is stored in a TEXT column and is nullable, so existing transactions
            // have no requested delivery date.
            migrationBuilder.AddColumn<DateTime>(
                name: "RequestedDeliveryDate",
                table: "RetailTransactions",
                type: "TEXT",
                nullable: true);

            // The line-level fulfilment method and location are nullable with a 20-character
            // length, so existing lines simply hold null for them.
            migrationBuilder.AddColumn<string>(
                name: "FulfillmentMethod",
                table: "RetailTransactionLines",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LocationCode",
                table: "RetailTransactionLines",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            // The line quantity counters default to 0, so every existing line starts with nothing
            // to invoice, nothing to ship and nothing yet shipped or invoiced. These use two
            // decimal places, while the matching CustomerOrderLines quantities use four.
            migrationBuilder.AddColumn<decimal>(
                name: "QtyToInvoice",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "QtyToShip",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // QuantityInvoiced and QuantityShipped are NOT NULL with a default of 0, so arithmetic
            // on them never meets a null for older lines.
            migrationBuilder.AddColumn<decimal>(
                name: "QuantityInvoiced",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "QuantityShipped",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // This is a second RequestedDeliveryDate column on the lines table, separate from the
            // transaction-level one, so a date can be held per line.
            migrationBuilder.AddColumn<DateTime>(
                name: "RequestedDeliveryDate",
                table: "RetailTransactionLines",
                type: "TEXT",
                nullable: true);

            // Order headers are keyed by SalesOrderNo. OrderDate is a string column and not a
            // DateTime, so whatever reads it must parse it. StaffId and SystemId are the only
            // nullable columns in the table.
            migrationBuilder.CreateTable(
                name: "CustomerOrderHeaders",
                columns: table => new
                {
                    SalesOrderNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    AmountIncludingVAT = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    BalanceDue = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    CanEdit = table.Column<bool>(type: "INTEGER", nullable: false),
                    CustomerAddress = table.Column<string>(type: "TEXT", nullable: false),
                    CustomerName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    CustomerNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    CustomerPhone = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    DepositPercentage = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    FulfillmentStatus = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    IsLayaway = table.Column<bool>(type: "INTEGER", nullable: false),
                    LayawayMinDepositPct = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    OrderDate = table.Column<string>(type: "TEXT", nullable: false),
                    PaymentMethodCode = table.Column<string>(type: "TEXT", nullable: false),
                    PrepaymentAmountInvoiced = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    StaffId = table.Column<int>(type: "INTEGER", nullable: true),
                    StaffName = table.Column<string>(type: "TEXT", nullable: false),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The single-column primary key makes SalesOrderNo unique, so inserting a
                    // second header with the same number fails.
                    table.PrimaryKey("PK_CustomerOrderHeaders", x => x.SalesOrderNo);
                });

            // Invoices hold a SalesOrderNo and a StoreId, but this table declares no foreign key.
            // The link to an order rests only on matching values, and an invoice row can name an
            // order number that has no header.
            migrationBuilder.CreateTable(
                name: "CustomerOrderInvoices",
                columns: table => new
                {
                    InvoiceNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    AmountRemaining = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    CustomerName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    CustomerNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    InvoiceAmount = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    IsOpen = table.Column<bool>(type: "INTEGER", nullable: false),
                    PostingDate = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SalesOrderNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // InvoiceNo alone is the key, so one invoice number can appear only once, even
                    // across different orders.
                    table.PrimaryKey("PK_CustomerOrderInvoices", x => x.InvoiceNo);
                });

            // Payment entries are keyed by a string Id of up to 50 characters. IsSynced, SyncError
            // and SyncedDocumentNo hold each entry's sync state, and only the error and the
            // resulting document number may be null.
            migrationBuilder.CreateTable(
                name: "CustomerOrderPaymentEntries",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    AccountNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    AccountType = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Amount = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    AppliesToDocNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    AppliesToDocType = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    InvoiceNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    IsSynced = table.Column<bool>(type: "INTEGER", nullable: false),
                    JournalBatchName = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    JournalTemplateName = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    PaymentMethodCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    PostingDateTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SalesOrderNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    StaffId = table.Column<int>(type: "INTEGER", nullable: true),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SyncError = table.Column<string>(type: "TEXT", nullable: true),
                    SyncedDocumentNo = table.Column<string>(type: "TEXT", nullable: true),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Like the invoice table, the payment entries table relates to orders and
                    // invoices only through plain text columns and declares no foreign key.
                    table.PrimaryKey("PK_CustomerOrderPaymentEntries", x => x.Id);
                });

            // The lines table is created last because its foreign key references
            // CustomerOrderHeaders, which must already exist.
            migrationBuilder.CreateTable(
                name: "CustomerOrderLines",
                columns: table => new
                {
                    SalesOrderNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LineNo = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    FulfillmentMethod = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LineAmount = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
                    LocationCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    QtyInvoiced = table.Column<decimal>(type: "TEXT", precision: 18, scale: 4, nullable: false),
                    QtyShipped = table.Column<decimal>(type: "TEXT", precision: 18, scale: 4, nullable: false),
                    QtyToInvoice = table.Column<decimal>(type: "TEXT", precision: 18, scale: 4, nullable: false),
                    QtyToShip = table.Column<decimal>(type: "TEXT", precision: 18, scale: 4, nullable: false),
                    Quantity = table.Column<decimal>(type: "TEXT", precision: 18, scale: 4, nullable: false),
                    RequestedDeliveryDate = table.Column<string>(type: "TEXT", nullable: true),
                    StaffId = table.Column<int>(type: "INTEGER", nullable: true),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UnitOfMeasure = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    UnitPrice = table.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false)
                },
                constraints: table =>
                {
                    // The key is the pair of SalesOrderNo and LineNo, so line numbers repeat
                    // freely across orders. For example, (SO1, 10) and (SO2, 10) can both exist,
                    // but a second (SO1, 10) cannot.
                    table.PrimaryKey("PK_CustomerOrderLines", x => new { x.SalesOrderNo, x.LineNo });
                    // No onDelete argument is given, so the builder's default of no action
                    // applies. A header that still has lines cannot be deleted while the
                    // constraint is enforced, and its lines must be removed first. SalesOrderNo
                    // leads the composite key, so that key's index already covers lookups on this
                    // column.
                    table.ForeignKey(
                        name: "FK_CustomerOrderLines_CustomerOrderHeaders_SalesOrderNo",
                        column: x => x.SalesOrderNo,
                        principalTable: "CustomerOrderHeaders",
                        principalColumn: "SalesOrderNo");
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables go first, and the lines table is dropped before the headers table that its
            // foreign key references.
            migrationBuilder.DropTable(
                name: "CustomerOrderInvoices");

            migrationBuilder.DropTable(
                name: "CustomerOrderLines");

            migrationBuilder.DropTable(
                name: "CustomerOrderPaymentEntries");

            // Headers are dropped only after the lines, because dropping them first would leave
            // the lines table pointing at a missing table.
            migrationBuilder.DropTable(
                name: "CustomerOrderHeaders");

            // Dropping a column discards its stored values. Running Up again recreates the column
            // with the default value, not with the earlier data.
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

            // The RetailTransactions columns are removed next. The deposit and balance figures
            // recorded for existing transactions are lost with them.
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

            // RequestedDeliveryDate exists on both RetailTransactions and RetailTransactionLines,
            // so each drop names its table explicitly.
            migrationBuilder.DropColumn(
                name: "RequestedDeliveryDate",
                table: "RetailTransactions");

            // The line-level columns come last, and they mirror the order in which Up added them
            // to RetailTransactionLines.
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

            // After this drop, every column that Up added to the three existing tables has been
            // removed.
            migrationBuilder.DropColumn(
                name: "RequestedDeliveryDate",
                table: "RetailTransactionLines");
        }
    }
}
