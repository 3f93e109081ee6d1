/*
 * Extends the application's SQLite schema through Entity Framework Core. Up creates five tables:
 * staged customer records, staged employee records, webhook delivery records, per-scope sync
 * cursors and sync health checks. It then adds columns to the existing BcSales, ExSalesDetail,
 * ExCardUsage and ExSaleDetails tables, each either nullable or carrying a default. After that it
 * runs a raw statement that removes an older index and builds unique and lookup indexes. Down
 * undoes the indexes, columns and tables in that order, so every index is gone before the column
 * or table under it. The Migration attribute's id is what EF Core records in its
 * applied-migrations history, and the DbContext attribute binds the step to BraratiaDbContext.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// Adds: WebhookDeliveries, SyncCursors, ExCustomers, ExEmployees, SyncHealthLogs;
    /// extends BcSales with external-trace + result columns;
    /// adds ExSalesDetail, ExCardUsage and ExSaleDetails chain columns;
    /// creates UQ_BcSales_ExSalesHeaderID, UQ_ExCustomers_ExCustomerID,
    /// UQ_ExEmployees_ExEmployeeID and IX_SyncCursors_Scope as unique indexes;
    /// drops the legacy index IDX_ExHScopes_HeaderID.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260612101545_AddSyncAndMasterData")]
    public partial class AddSyncAndMasterData : Migration
    {
        /// <summary>
        /// Runs when the migration is applied, and EF Core executes the queued operations in the
        /// order written. Tables are created before any index on them, and each added column comes
        /// before the index that covers it, because CreateIndex on a table or column that does not
        /// yet exist fails. A column added to an existing table is either nullable, so old rows
        /// read NULL, or non-null with a defaultValue, so old rows get 0 or false. SQLite refuses
        /// ALTER TABLE ADD COLUMN for a NOT NULL column without a non-null default when rows may
        /// already exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ── ExCustomers ──────────────────────────────────────────────────
            migrationBuilder.CreateTable(
                name: "ExCustomers",
                columns: table => new
                {
                    ExCustomerID    = table.Column<int>(nullable: false),
                    CMMID           = table.Column<string>(maxLength: 50,  nullable: true),
                    CustomerName    = table.Column<string>(maxLength: 200, nullable: true),
                    Address         = table.Column<string>(maxLength: 200, nullable: true),
                    ContactPerson   = table.Column<string>(maxLength: 100, nullable: true),
                    HP              = table.Column<string>(maxLength: 50,  nullable: true),
                    Telephone       = table.Column<string>(maxLength: 50,  nullable: true),
                    Fax             = table.Column<string>(maxLength: 50,  nullable: true),
                    RegDate         = table.Column<DateTime>(nullable: true),
                    RegUserID       = table.Column<int>(nullable: true),
                    CustomerNameKor = table.Column<string>(maxLength: 200, nullable: true),
                    AddressKor      = table.Column<string>(maxLength: 200, nullable: true),
                    ContactPersonKor= table.Column<string>(maxLength: 100, nullable: true),
                    ListOrder       = table.Column<int>(nullable: true),
                    ExportedAt      = table.Column<DateTime>(nullable: true),
                    LastSeenAt      = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // ExCustomerID has no Sqlite:Autoincrement annotation, unlike the Id keys of
                    // WebhookDeliveries, SyncCursors and SyncHealthLogs, so SQLite's never-reuse
                    // guarantee does not apply to it. An insert whose ExCustomerID already exists
                    // fails on this key. Apart from the key, LastSeenAt is the only non-null
                    // column, so every insert must set it, while every other customer field may be
                    // NULL.
                    table.PrimaryKey("PK_ExCustomers", x => x.ExCustomerID);
                });

            // ── ExEmployees ──────────────────────────────────────────────────
            migrationBuilder.CreateTable(
                name: "ExEmployees",
                columns: table => new
                {
                    ExEmployeeID  = table.Column<int>(nullable: false),
                    EmployeeName  = table.Column<string>(maxLength: 50,  nullable: false),
                    Password      = table.Column<string>(maxLength: 50,  nullable: false),
                    Privilege     = table.Column<int>(nullable: false),
                    Telephone     = table.Column<string>(maxLength: 50,  nullable: true),
                    HP            = table.Column<string>(maxLength: 50,  nullable: true),
                    Remark        = table.Column<string>(maxLength: 500, nullable: true),
                    QuitDate      = table.Column<DateTime>(nullable: true),
                    ExportedAt    = table.Column<DateTime>(nullable: true),
                    LastSeenAt    = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Keyed the same way as ExCustomers, by an ID column with no autoincrement
                    // annotation. EmployeeName, Password and Privilege are non-null with no
                    // default, so an insert that reaches SQL without them fails. QuitDate,
                    // ExportedAt and the contact fields may stay NULL. LastSeenAt must be written
                    // on every insert, as for customers.
                    table.PrimaryKey("PK_ExEmployees", x => x.ExEmployeeID);
                });

            // ── WebhookDeliveries ────────────────────────────────────────────
            migrationBuilder.CreateTable(
                name: "WebhookDeliveries",
                columns: table => new
                {
                    Id             = table.Column<int>(nullable: false)
                                          .Annotation("Sqlite:Autoincrement", true),
                    Endpoint       = table.Column<string>(maxLength: 500, nullable: false),
                    Method         = table.Column<string>(maxLength: 10,  nullable: false),
                    PayloadJSON    = table.Column<string>(nullable: true),
                    ResponseStatus = table.Column<int>(nullable: true),
                    ResponseBody   = table.Column<string>(nullable: true),
                    DurationMs     = table.Column<int>(nullable: true),
                    AttemptCount   = table.Column<int>(nullable: false),
                    Status         = table.Column<string>(maxLength: 30, nullable: false),
                    ErrorMessage   = table.Column<string>(nullable: true),
                    CreatedAt      = table.Column<DateTime>(nullable: false),
                    SubmittedAt    = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // With the Sqlite:Autoincrement annotation the Id becomes INTEGER PRIMARY KEY
                    // AUTOINCREMENT. Ids then only grow, and the id of a deleted row is not handed
                    // out again. Endpoint, Method, AttemptCount, Status and CreatedAt must be set
                    // on insert. The response fields, DurationMs, ErrorMessage and SubmittedAt are
                    // nullable, so a row can be written before any response exists and completed
                    // by later updates of the same row.
                    table.PrimaryKey("PK_WebhookDeliveries", x => x.Id);
                });

            // ── SyncCursors ──────────────────────────────────────────────────
            migrationBuilder.CreateTable(
                name: "SyncCursors",
                columns: table => new
                {
                    Id                        = table.Column<int>(nullable: false)
                                                     .Annotation("Sqlite:Autoincrement", true),
                    Scope                     = table.Column<string>(maxLength: 40, nullable: false),
                    LastAppliedTimestampToken  = table.Column<byte[]>(nullable: true),
                    LastAppliedID             = table.Column<int>(nullable: true),
                    LastRunAt                 = table.Column<DateTime>(nullable: true),
                    LastRunType               = table.Column<string>(maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    // Rows are meant to be reached through Scope. The unique index created just
                    // below allows at most one row per Scope value. LastAppliedTimestampToken is
                    // an unbounded byte array. It is NULL on a freshly inserted row unless the
                    // insert sets it, as are LastAppliedID, LastRunAt and LastRunType.
                    table.PrimaryKey("PK_SyncCursors", x => x.Id);
                });

            // Unique on Scope, so inserting a second cursor for a scope that already has one
            // fails. Code that adds a cursor therefore has to look up the scope first or handle
            // the constraint error. Scope is non-null, so SQLite's rule that NULL entries never
            // collide in a unique index does not arise here.
            migrationBuilder.CreateIndex(
                name: "IX_SyncCursors_Scope",
                table: "SyncCursors",
                column: "Scope",
                unique: true);

            // ── SyncHealthLogs ───────────────────────────────────────────────
            migrationBuilder.CreateTable(
                name: "SyncHealthLogs",
                columns: table => new
                {
                    Id                      = table.Column<int>(nullable: false)
                                                   .Annotation("Sqlite:Autoincrement", true),
                    CheckedAt               = table.Column<DateTime>(nullable: false),
                    DurationMs              = table.Column<int>(nullable: false),
                    Phase                   = table.Column<int>(nullable: false),
                    DivergenceKind          = table.Column<string>(maxLength: 30, nullable: true),
                    DivergenceDetail        = table.Column<string>(nullable: true),
                    AddedCount              = table.Column<int>(nullable: false),
                    RemovedCount            = table.Column<int>(nullable: false),
                    ModifiedCount           = table.Column<int>(nullable: false),
                    AbortedDueToUnlock      = table.Column<bool>(nullable: false),
                    AbortedDueToOutOfWindow = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // The count and flag columns are all non-null with no default. Each insert
                    // must therefore give Phase, DurationMs, AddedCount, RemovedCount,
                    // ModifiedCount and both Aborted flags. Only DivergenceKind and
                    // DivergenceDetail may be left NULL. EF Core stores the two bool flags as
                    // SQLite INTEGER 0 or 1.
                    table.PrimaryKey("PK_SyncHealthLogs", x => x.Id);
                });

            // ── BcSales ← external trace + result columns ────────────────────
            migrationBuilder.AddColumn<int>(
                name: "ExSalesHeaderID",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            // ExSalesHeaderID, added just above, is nullable, so every BcSales row that exists
            // when this runs reads NULL there. The unique index built on it further down still
            // succeeds on those rows, because SQLite treats each NULL in a unique index as
            // distinct. Once built, the index rejects two rows that carry the same non-null value.
            migrationBuilder.AddColumn<string>(
                name: "SourceTimestampToken",
                table: "BcSales",
                type: "BLOB",
                maxLength: 8,
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "OrderNo",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            // SalesDate, and OrderTime and ReceiptTime below, are strings rather than DateTime.
            // They keep whatever text is written, and SQL comparisons on them are plain text
            // comparisons.
            migrationBuilder.AddColumn<string>(
                name: "SalesDate",
                table: "BcSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreditInfo",
                table: "BcSales",
                type: "TEXT",
                maxLength: 300,
                nullable: true);

            // EF Core's SQLite provider keeps decimal values in TEXT columns, as declared here. An
            // ORDER BY or a comparison done inside SQLite on such a column compares text. For
            // example, '9' sorts after '10'. Unlike the decimals below, SettleAmount is nullable
            // and reads NULL on old rows.
            migrationBuilder.AddColumn<decimal>(
                name: "SettleAmount",
                table: "BcSales",
                type: "TEXT",
                nullable: true);

            // Non-null with default 0, so every BcSales row present when this runs gets SettleType
            // 0. Privilege and SalesKind below are added the same way.
            migrationBuilder.AddColumn<int>(
                name: "SettleType",
                table: "BcSales",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "AccountID",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            // Bool columns are stored as INTEGER, and defaultValue false writes 0 into every
            // existing row. InOut below is added the same way.
            migrationBuilder.AddColumn<bool>(
                name: "TelegramSend",
                table: "BcSales",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "TelNo",
                table: "BcSales",
                type: "TEXT",
                maxLength: 30,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DeliveryRemark",
                table: "BcSales",
                type: "TEXT",
                maxLength: 60,
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Privilege",
                table: "BcSales",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "OrderTime",
                table: "BcSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReceiptTime",
                table: "BcSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Remark",
                table: "BcSales",
                type: "TEXT",
                maxLength: 500,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "OrderType",
                table: "BcSales",
                type: "TEXT",
                maxLength: 30,
                nullable: true);

            // SalesVat, DeliveryCost and DeliveryVAT are non-null decimals with default 0m, so
            // existing rows read 0 rather than NULL. Code summing these three across old and new
            // rows needs no NULL handling, unlike SettleAmount above.
            migrationBuilder.AddColumn<decimal>(
                name: "SalesVat",
                table: "BcSales",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "DeliveryCost",
                table: "BcSales",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "DeliveryVAT",
                table: "BcSales",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<int>(
                name: "SideType",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "InOut",
                table: "BcSales",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Email",
                table: "BcSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "OrderKind",
                table: "BcSales",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TableName",
                table: "BcSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TableNo",
                table: "BcSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DeliveryTType",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "UserID",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ShopNo",
                table: "BcSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ShopName",
                table: "BcSales",
                type: "TEXT",
                maxLength: 100,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DeliveryOrderNo",
                table: "BcSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SalesKind",
                table: "BcSales",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "ExCustomerID",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            // ExCustomerID, just above, is a plain nullable integer. This migration declares no
            // foreign key from it to ExCustomers, so the database does not check that the value
            // names an existing customer row.
            migrationBuilder.AddColumn<int>(
                name: "QueueNo",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "RATNo",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RATStatus",
                table: "BcSales",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            // DateTime values are stored as TEXT too. This column and the three result dates after
            // it are nullable and start out NULL on every existing row.
            migrationBuilder.AddColumn<DateTime>(
                name: "RATResultDate",
                table: "BcSales",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "RATRemoveNo",
                table: "BcSales",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "RATRemoveResultDate",
                table: "BcSales",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "RATResendResultDate",
                table: "BcSales",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "RATRemoveResendResultDate",
                table: "BcSales",
                type: "TEXT",
                nullable: true);

            // This is the last of the 41 columns added to BcSales. Each one has a matching
            // DropColumn in Down, and a column added here needs one there as well.
            migrationBuilder.AddColumn<string>(
                name: "PaymentStatus",
                table: "BcSales",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            // ── ExSalesDetail ← chain columns (17) ───────────────────────────
            migrationBuilder.AddColumn<int>(
                name: "SalesHeaderIDEx",
                table: "ExSalesDetail",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // SalesHeaderIDEx, just above, is non-null with default 0, so every ExSalesDetail row
            // present when this runs reads 0 there rather than NULL. OrderNo here and the other
            // nullable columns read NULL on those rows.
            migrationBuilder.AddColumn<int>(
                name: "OrderNo",
                table: "ExSalesDetail",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Price1Sign",
                table: "ExSalesDetail",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Cost",
                table: "ExSalesDetail",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Vat",
                table: "ExSalesDetail",
                type: "TEXT",
                nullable: true);

            // Taxable, and Printing and PriceChanged below, are non-null bools defaulting to false
            // (stored as 0). Status defaults to 0. Old rows therefore meet NOT NULL without any
            // backfill statement.
            migrationBuilder.AddColumn<bool>(
                name: "Taxable",
                table: "ExSalesDetail",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "MenuKey",
                table: "ExSalesDetail",
                type: "TEXT",
                maxLength: 30,
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Printing",
                table: "ExSalesDetail",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "Img2",
                table: "ExSalesDetail",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Img3",
                table: "ExSalesDetail",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "PriceChanged",
                table: "ExSalesDetail",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "ParentOrderNo",
                table: "ExSalesDetail",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Status",
                table: "ExSalesDetail",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "Remark",
                table: "ExSalesDetail",
                type: "TEXT",
                maxLength: 200,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Age",
                table: "ExSalesDetail",
                type: "TEXT",
                maxLength: 10,
                nullable: true);

            // The length limit of 1 here and on MenuType is recorded in the model, but SQLite does
            // not enforce lengths on TEXT columns. A longer string written directly through SQL is
            // accepted, so the limit holds only where the application checks it.
            migrationBuilder.AddColumn<string>(
                name: "Sex",
                table: "ExSalesDetail",
                type: "TEXT",
                maxLength: 1,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MenuType",
                table: "ExSalesDetail",
                type: "TEXT",
                maxLength: 1,
                nullable: true);

            // ── ExCardUsage ← ModSaleReceiptID, ModSalePrintCount ────────────
            migrationBuilder.AddColumn<int>(
                name: "ModSaleReceiptID",
                table: "ExCardUsage",
                type: "INTEGER",
                nullable: true);

            // Non-null with default 0, so existing ExCardUsage rows start with a print count of 0
            // while ModSaleReceiptID above stays NULL on them.
            migrationBuilder.AddColumn<int>(
                name: "ModSalePrintCount",
                table: "ExCardUsage",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // ── BcSales standalone indexes ────────────────────────────────────
            migrationBuilder.CreateIndex(
                name: "UQ_BcSales_ExSalesHeaderID",
                table: "BcSales",
                column: "ExSalesHeaderID",
                unique: true);

            // ── ExSaleDetails ← 9 additional chain columns ───────────────────
            migrationBuilder.AddColumn<decimal>(
                name: "BunrVatEx",
                table: "ExSaleDetails",
                type: "TEXT",
                nullable: true);

            // ExSaleDetails, which receives BunrVatEx above and the eight columns below, is a
            // separate table from ExSalesDetail, so check the table argument when editing either
            // group. All nine of these columns are nullable, so old rows read NULL and no defaults
            // are needed.
            migrationBuilder.AddColumn<int>(
                name: "CardUsageLimit",
                table: "ExSaleDetails",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "CardIssueKind",
                table: "ExSaleDetails",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "CardIssueValueID",
                table: "ExSaleDetails",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "CardIssueCount",
                table: "ExSaleDetails",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "CardAddVal",
                table: "ExSaleDetails",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "CardBonusID",
                table: "ExSaleDetails",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "DeliveryCostVat",
                table: "ExSaleDetails",
                type: "TEXT",
                nullable: true);

            // BcSales also gains a DeliveryVAT column above, non-null with default 0m. This one on
            // ExSaleDetails is nullable, so old rows of the two tables read 0 and NULL
            // respectively.
            migrationBuilder.AddColumn<decimal>(
                name: "DeliveryVAT",
                table: "ExSaleDetails",
                type: "TEXT",
                nullable: true);

            // ExCustomerID is also the primary key of this table, so this index is a second
            // uniqueness check on the same column. An insert with a repeated ID fails either way.
            migrationBuilder.CreateIndex(
                name: "UQ_ExCustomers_ExCustomerID",
                table: "ExCustomers",
                column: "ExCustomerID",
                unique: true);

            // Same arrangement as for customers: a unique index on the column that already serves
            // as the ExEmployees primary key.
            migrationBuilder.CreateIndex(
                name: "UQ_ExEmployees_ExEmployeeID",
                table: "ExEmployees",
                column: "ExEmployeeID",
                unique: true);

            // ── Drop the legacy IDX_ExHScopes_HeaderID index if present ──────
            migrationBuilder.Sql(
                "DROP INDEX IF EXISTS IDX_ExHScopes_HeaderID;");

            // Name lookups on the staging tables.
            migrationBuilder.CreateIndex(
                name: "IX_ExCustomers_CustomerName",
                table: "ExCustomers",
                column: "CustomerName");

            // Non-unique, like the CustomerName index just above, so two employees with the same
            // name are allowed. The index only speeds equality and range lookups on EmployeeName.
            migrationBuilder.CreateIndex(
                name: "IX_ExEmployees_EmployeeName",
                table: "ExEmployees",
                column: "EmployeeName");

            // WebhookDeliveries helper indexes.
            migrationBuilder.CreateIndex(
                name: "IX_WebhookDeliveries_Status",
                table: "WebhookDeliveries",
                column: "Status");

            // SubmittedAt is nullable, and SQLite keeps NULL entries in the index as well.
            // Together with the Status index above, it lets deliveries be filtered by state and by
            // submission time without a full table scan.
            migrationBuilder.CreateIndex(
                name: "IX_WebhookDeliveries_SubmittedAt",
                table: "WebhookDeliveries",
                column: "SubmittedAt");
        }

        /// <summary>
        /// Runs on rollback. Indexes go first, then the added columns, then the five created
        /// tables. Values held in the dropped columns and tables are discarded, because nothing is
        /// copied aside before the drops.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This index must be removed before the ExSalesHeaderID column is dropped further
            // down, because SQLite refuses to drop a column that an index still uses.
            migrationBuilder.DropIndex(
                name: "UQ_BcSales_ExSalesHeaderID",
                table: "BcSales");

            // The next seven drops are for indexes on tables that are themselves dropped at the
            // end, and SQLite removes a table's indexes with the table. So the order of these
            // drops relative to the table drops carries no weight, unlike the BcSales one above.
            migrationBuilder.DropIndex(
                name: "UQ_ExCustomers_ExCustomerID",
                table: "ExCustomers");

            migrationBuilder.DropIndex(
                name: "UQ_ExEmployees_ExEmployeeID",
                table: "ExEmployees");

            migrationBuilder.DropIndex(
                name: "IX_ExCustomers_CustomerName",
                table: "ExCustomers");

            migrationBuilder.DropIndex(
                name: "IX_ExEmployees_EmployeeName",
                table: "ExEmployees");

            migrationBuilder.DropIndex(
                name: "IX_WebhookDeliveries_Status",
                table: "WebhookDeliveries");

            migrationBuilder.DropIndex(
                name: "IX_WebhookDeliveries_SubmittedAt",
                table: "WebhookDeliveries");

            migrationBuilder.DropIndex(
                name: "IX_SyncCursors_Scope",
                table: "SyncCursors");

            // The BcSales column drops follow the order of the AddColumn calls in Up. After the
            // last one, BcSales has only the columns it had before this migration.
            migrationBuilder.DropColumn(
                name: "ExSalesHeaderID",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "SourceTimestampToken",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "OrderNo",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "SalesDate",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "CreditInfo",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "SettleAmount",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "SettleType",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "AccountID",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "TelegramSend",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "TelNo",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "DeliveryRemark",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "Privilege",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "OrderTime",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "ReceiptTime",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "Remark",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "OrderType",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "SalesVat",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "DeliveryCost",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "DeliveryVAT",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "SideType",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "InOut",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "Email",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "OrderKind",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "TableName",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "TableNo",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "DeliveryTType",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "UserID",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "ShopNo",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "ShopName",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "DeliveryOrderNo",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "SalesKind",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "ExCustomerID",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "QueueNo",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "RATNo",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "RATStatus",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "RATResultDate",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "RATRemoveNo",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "RATRemoveResultDate",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "RATResendResultDate",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "RATRemoveResendResultDate",
                table: "BcSales");

            migrationBuilder.DropColumn(
                name: "PaymentStatus",
                table: "BcSales");

            // ExSalesDetail's 17 columns come next, then ExCardUsage's two and ExSaleDetails'
            // nine, matching the groups added in Up.
            migrationBuilder.DropColumn(
                name: "SalesHeaderIDEx",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "OrderNo",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Price1Sign",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Cost",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Vat",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Taxable",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "MenuKey",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Printing",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Img2",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Img3",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "PriceChanged",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "ParentOrderNo",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Status",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Remark",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Age",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "Sex",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "MenuType",
                table: "ExSalesDetail");

            migrationBuilder.DropColumn(
                name: "ModSaleReceiptID",
                table: "ExCardUsage");

            migrationBuilder.DropColumn(
                name: "ModSalePrintCount",
                table: "ExCardUsage");

            migrationBuilder.DropColumn(
                name: "BunrVatEx",
                table: "ExSaleDetails");

            migrationBuilder.DropColumn(
                name: "CardUsageLimit",
                table: "ExSaleDetails");

            migrationBuilder.DropColumn(
                name: "CardIssueKind",
                table: "ExSaleDetails");

            migrationBuilder.DropColumn(
                name: "CardIssueValueID",
                table: "ExSaleDetails");

            migrationBuilder.DropColumn(
                name: "CardIssueCount",
                table: "ExSaleDetails");

            migrationBuilder.DropColumn(
                name: "CardAddVal",
                table: "ExSaleDetails");

            migrationBuilder.DropColumn(
                name: "CardBonusID",
                table: "ExSaleDetails");

            migrationBuilder.DropColumn(
                name: "DeliveryCostVat",
                table: "ExSaleDetails");

            migrationBuilder.DropColumn(
                name: "DeliveryVAT",
                table: "ExSaleDetails");

            // Tables go last, once their indexes are gone. This migration declares no foreign key
            // on or to any of these five tables, so their order among themselves makes no
            // difference.
            migrationBuilder.DropTable(
                name: "ExCustomers");

            migrationBuilder.DropTable(
                name: "ExEmployees");

            migrationBuilder.DropTable(
                name: "WebhookDeliveries");

            migrationBuilder.DropTable(
                name: "SyncCursors");

            migrationBuilder.DropTable(
                name: "SyncHealthLogs");
        }
    }
}
