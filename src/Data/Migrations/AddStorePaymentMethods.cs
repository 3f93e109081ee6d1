/*
 * Updates the SQLite schema behind BraratiaDbContext with store payment methods, drawer entries,
 * sender logs and related till, shift and staff settings. Up first creates three tables with
 * auto-incremented integer keys. It then adds columns to existing tables such as Customers,
 * RetailTransactions, RetailTransactionLines, Staff, Stores and Shifts, changes PosDevices.StoreId
 * to allow null, and creates six more tables, most of them keyed by codes or names. Indexes come
 * last, once every table they point at exists. Down drops the StorePaymentMethods table.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260808143734_AddStorePaymentMethods")]
    public partial class AddStorePaymentMethods : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Sqlite:Autoincrement makes Id an INTEGER PRIMARY KEY AUTOINCREMENT, so SQLite hands
            // out ascending ids and never reuses the id of a deleted row. Amount is declared
            // decimal(18,2), which in SQLite only gives the column NUMERIC affinity; the database
            // does not enforce the precision or the scale. DateTime values are stored in TEXT
            // columns and bools in INTEGER columns that hold 0 or 1. The maxLength values are kept
            // in the EF model, but because the column type is plain TEXT, SQLite stores strings of
            // any length.
            migrationBuilder.CreateTable(
                name: "LocalDrawerEntries",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 200, nullable: false),
                    DocumentType = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    DrawerId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    IdempotencyKey = table.Column<string>(type: "TEXT", nullable: false),
                    PaymentMethod = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    PostingDate = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    PostingTime = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    ReasonCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    ShiftNo = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    StaffId = table.Column<int>(type: "INTEGER", nullable: false),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SyncedToBC = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LocalDrawerEntries", x => x.Id);
                });

            // Several rows may share a ClientKey, because the index created on it at the end of Up
            // is not unique. HttpStatus, ErrorText and AssignedReceiptNo are nullable, so a row
            // can record an Outcome with no HTTP status, no error text and no receipt number.
            migrationBuilder.CreateTable(
                name: "SenderLogs",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssignedReceiptNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    AttemptUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ClientKey = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    DeviceId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    ErrorText = table.Column<string>(type: "TEXT", maxLength: 500, nullable: true),
                    HttpStatus = table.Column<int>(type: "INTEGER", nullable: true),
                    Lane = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LocalReceiptNo = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    Outcome = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SenderLogs", x => x.Id);
                });

            // The autoincrement Id is the key, not Code, so as far as the schema goes the same
            // CustomerNo and Code pair can appear more than once. No foreign key ties CustomerNo
            // to Customers, so the database does not check that the customer exists.
            migrationBuilder.CreateTable(
                name: "ShipToAddresses",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Address = table.Column<string>(type: "TEXT", nullable: true),
                    City = table.Column<string>(type: "TEXT", nullable: true),
                    Code = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    CountryRegion = table.Column<string>(type: "TEXT", maxLength: 10, nullable: true),
                    CustomerNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    PostCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ShipToAddresses", x => x.Id);
                });

            // CountryRegion and PostCode are added to Customers as nullable columns, so rows
            // already there read back NULL for both. Their lengths of 10 and 20 match the columns
            // of the same names in ShipToAddresses.
            migrationBuilder.AddColumn<string>(
                name: "CountryRegion",
                table: "Customers",
                type: "TEXT",
                maxLength: 10,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PostCode",
                table: "Customers",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            // Prices.Status is nullable TEXT with no maximum length, so existing prices get NULL.
            migrationBuilder.AddColumn<string>(
                name: "Status",
                table: "Prices",
                type: "TEXT",
                nullable: true);

            // SQLite only accepts a NOT NULL column in ADD COLUMN when it has a non-null default.
            // That is why this column and every required column added after it in Up carries a
            // defaultValue. Each existing Reasons row gets Purpose 0.
            migrationBuilder.AddColumn<int>(
                name: "Purpose",
                table: "Reasons",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // BcReceiptNo and BcSyncedAt start as NULL on existing transactions. BcSyncedAt is
            // indexed at the end of Up, so queries can filter on it, for example to find rows
            // where it is still NULL.
            migrationBuilder.AddColumn<string>(
                name: "BcReceiptNo",
                table: "RetailTransactions",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "BcSyncedAt",
                table: "RetailTransactions",
                type: "TEXT",
                nullable: true);

            // Drawer is required, so every existing transaction receives the empty-string default
            // instead of NULL. ReceiptNo below is handled the same way.
            migrationBuilder.AddColumn<string>(
                name: "Drawer",
                table: "RetailTransactions",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            // PaymentDiscountPct is declared decimal(5,2), a type whose range tops out at 999.99,
            // for example 12.50 for a percentage. TenderDiscountAmount uses the wider
            // decimal(18,2) of the other amounts. Existing transactions get 0 for both.
            migrationBuilder.AddColumn<decimal>(
                name: "PaymentDiscountPct",
                table: "RetailTransactions",
                type: "decimal(5,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<string>(
                name: "ReceiptNo",
                table: "RetailTransactions",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<decimal>(
                name: "TenderDiscountAmount",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // FooterNote is required, so every existing store gets the empty-string default.
            migrationBuilder.AddColumn<string>(
                name: "FooterNote",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Existing payment lines get a TenderDiscount of 0.
            migrationBuilder.AddColumn<decimal>(
                name: "TenderDiscount",
                table: "PaymentLines",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // LineStatus, PosStatus and TransactionType are required integers with a default of 0,
            // so every existing transaction line reads 0 in all three.
            migrationBuilder.AddColumn<int>(
                name: "LineStatus",
                table: "RetailTransactionLines",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "PosStatus",
                table: "RetailTransactionLines",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "TransactionType",
                table: "RetailTransactionLines",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // VoidReasonCode and VoidReasonComment are nullable, with model lengths of 20 and 100,
            // so lines saved before this migration have neither.
            migrationBuilder.AddColumn<string>(
                name: "VoidReasonCode",
                table: "RetailTransactionLines",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "VoidReasonComment",
                table: "RetailTransactionLines",
                type: "TEXT",
                maxLength: 100,
                nullable: true);

            // The three approval flags are stored as INTEGER 0 or 1 and default to false, so every
            // existing staff row starts with none of them set.
            migrationBuilder.AddColumn<bool>(
                name: "CanApproveVoidLine",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "CanApproveVoidPayment",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "CanApproveVoidTransaction",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // BcShiftCode is nullable, so existing shifts read NULL until a value is written.
            migrationBuilder.AddColumn<string>(
                name: "BcShiftCode",
                table: "Shifts",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            // EnableBankDrop and EnableSafeDrop default to false, so both are off for every
            // existing store.
            migrationBuilder.AddColumn<bool>(
                name: "EnableBankDrop",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "EnableSafeDrop",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // PosCashAccount is nullable with no maximum length, while ReturnReceiptNos below is
            // required and defaults to an empty string.
            migrationBuilder.AddColumn<string>(
                name: "PosCashAccount",
                table: "Stores",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReturnReceiptNos",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // For every existing store, TillReceiptNoFormat, TillShiftNoFormat and
            // TillTransactionNoFormat default to an empty string and TillSequenceLength defaults
            // to 0.
            migrationBuilder.AddColumn<string>(
                name: "TillReceiptNoFormat",
                table: "Stores",
                type: "TEXT",
                maxLength: 50,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<int>(
                name: "TillSequenceLength",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "TillShiftNoFormat",
                table: "Stores",
                type: "TEXT",
                maxLength: 50,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "TillTransactionNoFormat",
                table: "Stores",
                type: "TEXT",
                maxLength: 50,
                nullable: false,
                defaultValue: "");

            // DiscrepancyReasonCode is plain nullable TEXT. No foreign key links it to
            // CashDiscrepancyReasons, which is created later in this same Up.
            migrationBuilder.AddColumn<string>(
                name: "DiscrepancyReasonCode",
                table: "Shifts",
                type: "TEXT",
                nullable: true);

            // SalesPersonCode is nullable, and no foreign key links it to the SalesPersons table
            // created below.
            migrationBuilder.AddColumn<string>(
                name: "SalesPersonCode",
                table: "RetailTransactions",
                type: "TEXT",
                nullable: true);

            // Only nullability changes here: StoreId stays TEXT with a maximum length of 20 but
            // now accepts NULL. SQLite cannot alter a column in place, so the EF Core SQLite
            // provider applies this by rebuilding PosDevices. It creates a new table, copies the
            // rows into it, drops the old table and renames the new one.
            migrationBuilder.AlterColumn<string>(
                name: "StoreId",
                table: "PosDevices",
                type: "TEXT",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "TEXT",
                oldMaxLength: 20);

            // Each table created from here on has a nullable Guid SystemId and a required
            // SystemModifiedAt, both stored as TEXT. CashDiscrepancyReasons is keyed by its Code
            // string rather than by an autoincrement id, so an insert must supply the code and a
            // repeated code is rejected.
            migrationBuilder.CreateTable(
                name: "CashDiscrepancyReasons",
                columns: table => new
                {
                    Code = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Blocked = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CashDiscrepancyReasons", x => x.Code);
                });

            // UserName, at most 50 characters, is the key, so each user name can appear only once.
            // AuthenticationEmail is optional.
            migrationBuilder.CreateTable(
                name: "PosUsers",
                columns: table => new
                {
                    UserName = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    AuthenticationEmail = table.Column<string>(type: "TEXT", maxLength: 250, nullable: true),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PosUsers", x => x.UserName);
                });

            // This table keeps an autoincrement No as its key. OverShortTolerance is a decimal
            // declared as TEXT, not decimal(18,2) as elsewhere, so SQLite gives the column TEXT
            // affinity and keeps its values as text rather than as numbers.
            migrationBuilder.CreateTable(
                name: "ReconciliationConfigs",
                columns: table => new
                {
                    No = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BlockCloseOnDiscrepancy = table.Column<bool>(type: "INTEGER", nullable: false),
                    DiscrepancyReasonCodeMandatory = table.Column<bool>(type: "INTEGER", nullable: false),
                    EnableDayEndReconciliation = table.Column<bool>(type: "INTEGER", nullable: false),
                    OverShortTolerance = table.Column<decimal>(type: "TEXT", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReconciliationConfigs", x => x.No);
                });

            // StoreId is the key, so a store can be enrolled at most once. StoreName is optional.
            migrationBuilder.CreateTable(
                name: "ReconciliationStoreEnrollments",
                columns: table => new
                {
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    StoreName = table.Column<string>(type: "TEXT", nullable: true),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReconciliationStoreEnrollments", x => x.StoreId);
                });

            // Code is the key and has no maximum length. CommissionPct is a decimal declared as
            // TEXT, like OverShortTolerance. Store is nullable and is not linked to any store
            // table by a foreign key.
            migrationBuilder.CreateTable(
                name: "SalesPersons",
                columns: table => new
                {
                    Code = table.Column<string>(type: "TEXT", nullable: false),
                    Blocked = table.Column<bool>(type: "INTEGER", nullable: false),
                    CommissionPct = table.Column<decimal>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    Store = table.Column<string>(type: "TEXT", nullable: true),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SalesPersons", x => x.Code);
                });

            // Each row holds the settings of one payment method at one store. Every string column
            // is required, so a method with no surcharge account or change tender must still store
            // some value. Overtender is an INTEGER, while MaximumOvertender and SurchargePct use
            // decimal(18,2).
            migrationBuilder.CreateTable(
                name: "StorePaymentMethods",
                columns: table => new
                {
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    PaymentMethodCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    AllowForAddToDrawer = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowForClosingAmount = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowForRemoveFromDrawer = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowForStartingAmount = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowForTenderDiscount = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowReturn = table.Column<bool>(type: "INTEGER", nullable: false),
                    BalAccNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    BalAccType = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    ChangeTenderCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    CommentPromptCaption = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    CountingDiffGLAccount = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    CountingRequired = table.Column<bool>(type: "INTEGER", nullable: false),
                    DefaultFunction = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    MaximumOvertender = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    OpenCashDrawer = table.Column<bool>(type: "INTEGER", nullable: false),
                    Overtender = table.Column<int>(type: "INTEGER", nullable: false),
                    RequireComment = table.Column<bool>(type: "INTEGER", nullable: false),
                    StoreCredit = table.Column<bool>(type: "INTEGER", nullable: false),
                    SurchargeGLAccount = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SurchargeItem = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SurchargePct = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes the pair of StoreId and PaymentMethodCode unique: a
                    // code may appear for many stores, but only once per store. Because StoreId
                    // comes first in the key, the key's own index serves lookups by store.
                    table.PrimaryKey("PK_StorePaymentMethods", x => new { x.StoreId, x.PaymentMethodCode });
                });

            // None of the indexes below is unique; they speed up lookups and still allow repeated
            // values.
            migrationBuilder.CreateIndex(
                name: "IX_RetailTransactions_BcSyncedAt",
                table: "RetailTransactions",
                column: "BcSyncedAt");

            // Lets all log rows for one ClientKey be found without scanning SenderLogs.
            migrationBuilder.CreateIndex(
                name: "IX_SenderLogs_ClientKey",
                table: "SenderLogs",
                column: "ClientKey");

            // Supports listing the ship-to addresses of one customer by CustomerNo.
            migrationBuilder.CreateIndex(
                name: "IX_ShipToAddresses_CustomerNo",
                table: "ShipToAddresses",
                column: "CustomerNo");

            // PaymentMethodCode is the second column of the composite key, so that key cannot
            // serve a lookup by code alone; this index does.
            migrationBuilder.CreateIndex(
                name: "IX_StorePaymentMethods_PaymentMethodCode",
                table: "StorePaymentMethods",
                column: "PaymentMethodCode");

            // StoreId also leads the composite key, so lookups by StoreId can use either index.
            migrationBuilder.CreateIndex(
                name: "IX_StorePaymentMethods_StoreId",
                table: "StorePaymentMethods",
                column: "StoreId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // In SQLite, dropping this table also removes its composite key and the two indexes
            // that Up created on it.
            migrationBuilder.DropTable(
                name: "StorePaymentMethods");
        }
    }
}
