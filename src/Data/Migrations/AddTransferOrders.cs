/*
 * Defines an Entity Framework Core schema migration: Up creates four tables (StoreMultiCurrencies,
 * StoreFulfillmentLocations, TransferOrderLines and TransferOrders), adds columns to eleven
 * existing tables and indexes the transfer order tables. Down drops the two transfer order tables
 * and the SuspendedSales columns, and makes further column changes of its own. The migration
 * runner calls Up when the migration is applied and Down when it is rolled back, and each method
 * runs its operations in the order written. Bool columns are declared INTEGER, Guid and DateTime
 * columns TEXT, and quantity and some rate columns decimal(18,5).
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddTransferOrders : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ExchangeRate is declared TEXT while ExchangeRateAmount and ExchangeRateLcy are
            // declared decimal(18,5), so the three rate values in a row are stored under different
            // declared types.
            migrationBuilder.CreateTable(
                name: "StoreMultiCurrencies",
                columns: table => new
                {
                    StoreId = table.Column<string>(type: "TEXT", nullable: false),
                    ToCurrency = table.Column<string>(type: "TEXT", nullable: false),
                    ExchangeRate = table.Column<decimal>(type: "TEXT", nullable: false),
                    ExchangeRateAmount = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    ExchangeRateLcy = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    FromCurrency = table.Column<string>(type: "TEXT", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // With the key on (StoreId, ToCurrency), a store holds at most one row per
                    // target currency. For example, (S1, EUR) and (S1, USD) can coexist, but a
                    // second (S1, EUR) row fails the key even if its FromCurrency differs.
                    table.PrimaryKey("PK_StoreMultiCurrencies", x => new { x.StoreId, x.ToCurrency });
                });

            // A non-nullable string column added to a table that already has rows needs a default.
            // Each existing LocalDrawerEntries row gets an empty string instead of breaking NOT
            // NULL, and the other required string columns below follow the same pattern.
            migrationBuilder.AddColumn<string>(
                name: "CurrencyCode",
                table: "LocalDrawerEntries",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "Currency",
                table: "PaymentMethods",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Existing payment methods get false, stored as INTEGER 0, so both EnableBankDrop and
            // the EnableSafeDrop flag added next start switched off.
            migrationBuilder.AddColumn<bool>(
                name: "EnableBankDrop",
                table: "PaymentMethods",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "EnableSafeDrop",
                table: "PaymentMethods",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Every existing PosAdministrations row starts with MultiCurrencyPayments set to
            // false.
            migrationBuilder.AddColumn<bool>(
                name: "MultiCurrencyPayments",
                table: "PosAdministrations",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The column is nullable and has no default, so existing users get null and later
            // values are declared with a maximum of 250 characters.
            migrationBuilder.AddColumn<string>(
                name: "ContactEmail",
                table: "PosUsers",
                type: "TEXT",
                maxLength: 250,
                nullable: true);

            // Existing transactions get null, and the declared limit is 80 characters, shorter
            // than the 250 used for ContactEmail.
            migrationBuilder.AddColumn<string>(
                name: "ReceiptEmailAddress",
                table: "RetailTransactions",
                type: "TEXT",
                maxLength: 80,
                nullable: true);

            // Both count flags on Stores, this one and CountAtStart, default to false for stores
            // that already exist.
            migrationBuilder.AddColumn<bool>(
                name: "CountAtCloseOut",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "CountAtStart",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Existing stores get a sequence length of 0 until a value is written.
            migrationBuilder.AddColumn<int>(
                name: "ReturnReceiptNoSequenceLength",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Required format string; existing stores receive an empty string as their format.
            migrationBuilder.AddColumn<string>(
                name: "TillReturnReceiptNoFormat",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Existing payment lines get an ExchangeRate of 0, stored under the declared type
            // TEXT, and the PaymentCurrency column below gives them an empty string.
            migrationBuilder.AddColumn<decimal>(
                name: "ExchangeRate",
                table: "PaymentLines",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<string>(
                name: "PaymentCurrency",
                table: "PaymentLines",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<bool>(
                name: "EmailReceipt",
                table: "SalesProfiles",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Both Staff approval flags default to false, so no existing staff member gets either
            // right from this migration.
            migrationBuilder.AddColumn<bool>(
                name: "CanApproveBankDrop",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "CanApproveSafeDrop",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The column is nullable with a 50-character limit, so shifts already stored have no
            // owner name recorded.
            migrationBuilder.AddColumn<string>(
                name: "OwnerUserName",
                table: "Shifts",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            // Both SuspendedSales columns, this one and DocumentNo, are nullable, so existing
            // suspended sales take null and need no default.
            migrationBuilder.AddColumn<string>(
                name: "Comment",
                table: "SuspendedSales",
                type: "TEXT",
                maxLength: 250,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DocumentNo",
                table: "SuspendedSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            // Every column except SystemId is required, and the string columns carry explicit
            // length limits: 20 for StoreId, 10 for LocationCode and 100 for LocationName.
            migrationBuilder.CreateTable(
                name: "StoreFulfillmentLocations",
                columns: table => new
                {
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LocationCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    LocationName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows a location code once per store. For example, (S1,
                    // MAIN) and (S2, MAIN) can both exist, but not two (S1, MAIN) rows.
                    table.PrimaryKey("PK_StoreFulfillmentLocations", x => new { x.StoreId, x.LocationCode });
                });

            // The six quantity columns use decimal(18,5), which holds up to 18 digits with 5 after
            // the point, so 12.34567 fits and extra decimal places beyond five do not. Every
            // column except SystemId is non-nullable.
            migrationBuilder.CreateTable(
                name: "TransferOrderLines",
                columns: table => new
                {
                    DocumentNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LineNo = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    OutstandingQuantity = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    QtyToReceive = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    QtyToShip = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    QuantityReceived = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    QuantityShipped = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    Status = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TransferFromCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    TransferToCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    UnitOfMeasureCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    VariantCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false)
                },
                constraints: table =>
                {
                    // Line numbers only need to be unique within one DocumentNo. For example, (T1,
                    // 10000) and (T2, 10000) can both exist. Id is an ordinary column outside the
                    // key, so this schema does not make it unique.
                    table.PrimaryKey("PK_TransferOrderLines", x => new { x.DocumentNo, x.LineNo });
                });

            // PostingDate, ReceiptDate and ShipmentDate are the only nullable columns apart from
            // SystemId, so an order can be stored before any of these dates is known. All string
            // columns are required.
            migrationBuilder.CreateTable(
                name: "TransferOrders",
                columns: table => new
                {
                    No = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    AssignedUserId = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    DirectTransfer = table.Column<bool>(type: "INTEGER", nullable: false),
                    ExternalDocumentNo = table.Column<string>(type: "TEXT", maxLength: 35, nullable: false),
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    InTransitCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    LastReceiptNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LastShipmentNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    PostingDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ReceiptDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ShipmentDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Status = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TransferFromCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    TransferToCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false)
                },
                constraints: table =>
                {
                    // Orders are keyed on No alone. Id is not part of the key, so its values are
                    // not constrained to be unique here.
                    table.PrimaryKey("PK_TransferOrders", x => x.No);
                });

            // A non-unique index on DocumentNo supports fetching all lines of one document.
            migrationBuilder.CreateIndex(
                name: "IX_TransferOrderLines_DocumentNo",
                table: "TransferOrderLines",
                column: "DocumentNo");

            // The from and to location indexes are created without a unique flag, so many orders
            // can share a location code while filtering by either code can use an index.
            migrationBuilder.CreateIndex(
                name: "IX_TransferOrders_TransferFromCode",
                table: "TransferOrders",
                column: "TransferFromCode");

            migrationBuilder.CreateIndex(
                name: "IX_TransferOrders_TransferToCode",
                table: "TransferOrders",
                column: "TransferToCode");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback begins by dropping both transfer order tables, which discards all their
            // rows along with the table definitions.
            migrationBuilder.DropTable(
                name: "TransferOrderLines");

            migrationBuilder.DropTable(
                name: "TransferOrders");

            // This step and the DocumentNo drop below remove the two SuspendedSales columns that
            // Up added, so any comments and document numbers stored in them are lost.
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
