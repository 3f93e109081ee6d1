/*
 * Builds the starting SQLite schema in one Up: first the tables with no foreign keys, then the
 * tables that reference them, then the indexes, so each principal table exists before a foreign
 * key points at it. Down undoes this by dropping every dependent table before Items,
 * PaymentMethods, RetailTransactions, SuspendedSales, Staff and Stores, the tables they point at.
 * The attributes bind the migration to BraratiaDbContext and give it the id EF sorts by, so it
 * runs before any migration whose id sorts later. Column types follow the SQLite provider's
 * mapping: strings, Guids and DateTimes as TEXT, bools and ints as INTEGER.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// Creates the base schema: the first recorded model (the AddVariantUomDiscountEntities
    /// Designer) less the tables and columns that migration adds.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260612100000_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Keyed by Code alone, so a card type code can exist only once; the CardType class
            // also has StoreId and PaymentMethodCode, which this table does not create. SQLite
            // itself does not enforce maxLength on TEXT columns here or in the tables below.
            migrationBuilder.CreateTable(
                name: "CardTypes",
                columns: table => new
                {
                    Code = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    IsActive = table.Column<bool>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CardTypes", x => x.Code);
                });

            // Only No, Name, BalanceLcy and the two sync columns are NOT NULL; the address,
            // contact and posting-group columns may be null, so code reading them must handle
            // missing values.
            migrationBuilder.CreateTable(
                name: "Customers",
                columns: table => new
                {
                    No = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Address = table.Column<string>(type: "TEXT", nullable: true),
                    BalanceLcy = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    City = table.Column<string>(type: "TEXT", nullable: true),
                    CustomerPostingGroup = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    CustomerPriceGroup = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    Email = table.Column<string>(type: "TEXT", nullable: true),
                    GenBusPostingGroup = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    LocationCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    PhoneNo = table.Column<string>(type: "TEXT", nullable: true),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    VatBusPostingGroup = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    VatRegistrationNo = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // No is the whole key, so inserting a second customer with the same number
                    // fails as a duplicate.
                    table.PrimaryKey("PK_Customers", x => x.No);
                });

            // Has no StoreId column, unlike the Denomination class, so rows here are per payment
            // method, not per store.
            migrationBuilder.CreateTable(
                name: "Denominations",
                columns: table => new
                {
                    PaymentMethodCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    PayValue = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    PayType = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Composite key (PaymentMethodCode, PayValue): one row per value per method,
                    // so two 50.00 rows for the same method collide, while 50.00 under two
                    // different methods is allowed.
                    table.PrimaryKey("PK_Denominations", x => new { x.PaymentMethodCode, x.PayValue });
                });

            // Price and tax sit on the item row itself (UnitPriceExclTax, TaxRate, TaxGroupCode)
            // beside the Blocked and SalesBlocked flags; TaxRate is declared decimal(5,2), three
            // whole digits and two decimals.
            migrationBuilder.CreateTable(
                name: "Items",
                columns: table => new
                {
                    No = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    BaseUnitOfMeasure = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    Blocked = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Description2 = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Inventory = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ItemCategoryCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    SalesBlocked = table.Column<bool>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TaxGroupCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    TaxRate = table.Column<decimal>(type: "decimal(5,2)", nullable: false),
                    UnitPriceExclTax = table.Column<decimal>(type: "decimal(18,2)", nullable: false)
                },
                constraints: table =>
                {
                    // Items.No is the principal that ItemBarcodes.ItemNo refers to, so Items has
                    // to exist before ItemBarcodes is created below.
                    table.PrimaryKey("PK_Items", x => x.No);
                });

            // One row per Key; SystemId is NOT NULL here, matching the non-nullable Guid on
            // LocalSetting, so every row written must carry one.
            migrationBuilder.CreateTable(
                name: "LocalSettings",
                columns: table => new
                {
                    Key = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: false),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 1000, nullable: false)
                },
                constraints: table =>
                {
                    // Because Key is the primary key, writing a setting that already exists has to
                    // update the row, since a second insert with the same Key fails.
                    table.PrimaryKey("PK_LocalSettings", x => x.Key);
                });

            // Every column but SystemId is NOT NULL, so text fields with nothing to say must hold
            // an empty string rather than null; SurchargePct and MaximumOvertender are
            // decimal(18,2).
            migrationBuilder.CreateTable(
                name: "PaymentMethods",
                columns: table => new
                {
                    Code = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    AllowReturn = table.Column<bool>(type: "INTEGER", nullable: false),
                    BalAccNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    BalAccType = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    ChangeTenderCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    CommentPromptCaption = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    DefaultFunction = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    MaximumOvertender = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    OpenCashDrawer = table.Column<bool>(type: "INTEGER", nullable: false),
                    Overtender = table.Column<int>(type: "INTEGER", nullable: false),
                    RequireComment = table.Column<bool>(type: "INTEGER", nullable: false),
                    StoreCredit = table.Column<bool>(type: "INTEGER", nullable: false),
                    SurchargePct = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Code is the principal key that QuickCashButtons.PaymentMethodCode refers to,
                    // with Restrict on delete.
                    table.PrimaryKey("PK_PaymentMethods", x => x.Code);
                });

            // One row per UserId; SalespersonPurchaserCode and ZaldarexPosDeviceId are nullable,
            // so a user row can exist with neither set.
            migrationBuilder.CreateTable(
                name: "PosUserSetups",
                columns: table => new
                {
                    UserId = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    SalespersonPurchaserCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ZaldarexPosDeviceId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PosUserSetups", x => x.UserId);
                });

            // Each price row is addressed by its list and line number; starting and ending dates,
            // currency, unit and variant are all nullable, so a row may carry none of them.
            migrationBuilder.CreateTable(
                name: "Prices",
                columns: table => new
                {
                    PriceListCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LineNo = table.Column<int>(type: "INTEGER", nullable: false),
                    AssetNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    AssetType = table.Column<string>(type: "TEXT", nullable: false),
                    CurrencyCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: true),
                    EndingDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    MinimumQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    PriceIncludesVat = table.Column<bool>(type: "INTEGER", nullable: false),
                    PriceType = table.Column<string>(type: "TEXT", nullable: false),
                    SourceNo = table.Column<string>(type: "TEXT", nullable: true),
                    SourceType = table.Column<string>(type: "TEXT", nullable: false),
                    StartingDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UnitOfMeasureCode = table.Column<string>(type: "TEXT", maxLength: 10, nullable: true),
                    UnitPrice = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    VariantCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    // Composite key (PriceListCode, LineNo): the same line number may recur in
                    // different price lists, but not twice within one list.
                    table.PrimaryKey("PK_Prices", x => new { x.PriceListCode, x.LineNo });
                });

            // Keyed by Code alone, so one reason code exists once and carries a single Type value
            // and Active flag.
            migrationBuilder.CreateTable(
                name: "Reasons",
                columns: table => new
                {
                    Code = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Active = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Reasons", x => x.Code);
                });

            // Header row of a retail transaction with its amounts, discount and rounding totals,
            // tax, and the device, shift, staff and store it belongs to. StoreId, ShiftId and
            // StaffId are plain columns with no foreign key, so the database does not check that
            // they name existing rows.
            migrationBuilder.CreateTable(
                name: "RetailTransactions",
                columns: table => new
                {
                    No = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    AmountExclTax = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    AmountInclTax = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    CustomerName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    CustomerNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    DeviceId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    DocumentType = table.Column<int>(type: "INTEGER", nullable: false),
                    IdempotencyKey = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    LineDiscountTotal = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    OriginalReceiptNo = table.Column<string>(type: "TEXT", maxLength: 50, nullable: true),
                    PosStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    PostingDateTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    RoundedOff = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ShiftId = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    StaffId = table.Column<int>(type: "INTEGER", nullable: false),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: false),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TaxAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TransactionDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TransactionDiscountOverrideStaffId = table.Column<int>(type: "INTEGER", nullable: true),
                    TransactionDiscountReasonCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    // No is the key that PaymentLines and RetailTransactionLines both reference,
                    // each with Cascade on delete.
                    table.PrimaryKey("PK_RetailTransactions", x => x.No);
                });

            // SecurityOperation alone is the key, so each operation has exactly one row and maps
            // to a single SecurityRole string.
            migrationBuilder.CreateTable(
                name: "SecurityRules",
                columns: table => new
                {
                    SecurityOperation = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    SecurityRole = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SecurityRules", x => x.SecurityOperation);
                });

            // Every column but SystemId is required, including StaffId. Drawers, PosDevices,
            // SalesProfiles, Staff and Shifts below point at Id with Restrict, and SuspendedSales
            // points at it with Cascade.
            migrationBuilder.CreateTable(
                name: "Stores",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Address = table.Column<string>(type: "TEXT", maxLength: 200, nullable: false),
                    City = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    LocationCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    PosCustomerProfile = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    ReceiptNos = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    StaffId = table.Column<int>(type: "INTEGER", nullable: false),
                    State = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TaxLiable = table.Column<bool>(type: "INTEGER", nullable: false),
                    Zip = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false)
                },
                constraints: table =>
                {
                    // Id is the principal for all of those foreign keys, so Stores is created
                    // before any of them here and dropped after all of them in Down.
                    table.PrimaryKey("PK_Stores", x => x.Id);
                });

            // One row per EntityName holding a cursor, the last error, the last run and success
            // times and a status; there are no SystemId or SystemModifiedAt columns, unlike the
            // synced tables.
            migrationBuilder.CreateTable(
                name: "SyncStates",
                columns: table => new
                {
                    EntityName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    LastCursor = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    LastError = table.Column<string>(type: "TEXT", maxLength: 2000, nullable: true),
                    LastRunUtc = table.Column<DateTime>(type: "TEXT", nullable: true),
                    LastSuccessUtc = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Status = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // With EntityName as the key, a second state row for the same name is
                    // rejected, so a state must be updated in place.
                    table.PrimaryKey("PK_SyncStates", x => x.EntityName);
                });

            // Links users to staff codes; StaffCode is an int but has no foreign key to Staff.Id,
            // so the database does not check it.
            migrationBuilder.CreateTable(
                name: "UserStaffLinks",
                columns: table => new
                {
                    UserId = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    StaffCode = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The pair (UserId, StaffCode) is the key: a given link is stored once, while
                    // one user may still have several staff codes and one code several users.
                    table.PrimaryKey("PK_UserStaffLinks", x => new { x.UserId, x.StaffCode });
                });

            // VatPct is a required decimal(5,2); the calculation type and the identifier may be
            // null.
            migrationBuilder.CreateTable(
                name: "VatSetups",
                columns: table => new
                {
                    VatBusPostingGroup = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    VatProdPostingGroup = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    VatCalculationType = table.Column<string>(type: "TEXT", maxLength: 50, nullable: true),
                    VatIdentifier = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    VatPct = table.Column<decimal>(type: "decimal(5,2)", nullable: false)
                },
                constraints: table =>
                {
                    // One VAT row per business and product posting group pair, so one business
                    // group combined with two product groups gives two rows.
                    table.PrimaryKey("PK_VatSetups", x => new { x.VatBusPostingGroup, x.VatProdPostingGroup });
                });

            // First table with a foreign key, created after Items so its principal exists; Id is
            // an autoincrement surrogate, so the barcode text is not the key.
            migrationBuilder.CreateTable(
                name: "ItemBarcodes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Barcode = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UnitOfMeasure = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    VariantCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    // As the key is the surrogate Id, nothing here stops the same Barcode from
                    // being stored twice, and IX_ItemBarcodes_Barcode below is not unique either.
                    table.PrimaryKey("PK_ItemBarcodes", x => x.Id);
                    // Cascade: deleting an Items row deletes all of its barcode rows with it.
                    table.ForeignKey(
                        name: "FK_ItemBarcodes_Items_ItemNo",
                        column: x => x.ItemNo,
                        principalTable: "Items",
                        principalColumn: "No",
                        onDelete: ReferentialAction.Cascade);
                });

            // Buttons per payment method with an amount, description and SortOrder; with the
            // Sqlite:Autoincrement annotation SQLite does not reuse the id of a deleted row.
            migrationBuilder.CreateTable(
                name: "QuickCashButtons",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PaymentMethodCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Active = table.Column<bool>(type: "INTEGER", nullable: false),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    SortOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_QuickCashButtons", x => x.Id);
                    // Restrict: a payment method that still has quick cash buttons cannot be
                    // deleted until those buttons are removed.
                    table.ForeignKey(
                        name: "FK_QuickCashButtons_PaymentMethods_PaymentMethodCode",
                        column: x => x.PaymentMethodCode,
                        principalTable: "PaymentMethods",
                        principalColumn: "Code",
                        onDelete: ReferentialAction.Restrict);
                });

            // Tender lines of a transaction: amount tendered, amount applied, change given and
            // surcharge per payment method; PaymentMethodCode has no foreign key to PaymentMethods
            // here.
            migrationBuilder.CreateTable(
                name: "PaymentLines",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TransactionNo = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    AmountApplied = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    AmountTendered = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ChangeGiven = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LineNo = table.Column<int>(type: "INTEGER", nullable: false),
                    PaymentMethodCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SurchargeAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: false),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed by the surrogate Id; LineNo is a plain column, so this table does not
                    // make line numbers unique within a transaction.
                    table.PrimaryKey("PK_PaymentLines", x => x.Id);
                    // Cascade from RetailTransactions: deleting a transaction header deletes its
                    // payment lines.
                    table.ForeignKey(
                        name: "FK_PaymentLines_RetailTransactions_TransactionNo",
                        column: x => x.TransactionNo,
                        principalTable: "RetailTransactions",
                        principalColumn: "No",
                        onDelete: ReferentialAction.Cascade);
                });

            // Item lines of a transaction with quantity, unit price, discount, tax and line
            // amounts; OriginalLineNo is nullable and ItemNo has no foreign key to Items.
            migrationBuilder.CreateTable(
                name: "RetailTransactionLines",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TransactionNo = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LineAmountExclTax = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LineAmountInclTax = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LineDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LineDiscountOverrideStaffId = table.Column<int>(type: "INTEGER", nullable: true),
                    LineDiscountPct = table.Column<decimal>(type: "decimal(5,2)", nullable: false),
                    LineDiscountReasonCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    LineNo = table.Column<int>(type: "INTEGER", nullable: false),
                    OriginalLineNo = table.Column<int>(type: "INTEGER", nullable: true),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: false),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TaxAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TaxRate = table.Column<decimal>(type: "decimal(5,2)", nullable: false),
                    UnitOfMeasure = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    UnitPriceExclTax = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Voided = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Surrogate Id key, as in PaymentLines, so LineNo and OriginalLineNo carry no
                    // uniqueness rule.
                    table.PrimaryKey("PK_RetailTransactionLines", x => x.Id);
                    // Cascade here too, so removing a header removes both its item lines and its
                    // payment lines in one delete.
                    table.ForeignKey(
                        name: "FK_RetailTransactionLines_RetailTransactions_TransactionNo",
                        column: x => x.TransactionNo,
                        principalTable: "RetailTransactions",
                        principalColumn: "No",
                        onDelete: ReferentialAction.Cascade);
                });

            // A drawer belongs to one store and has an amount and a Blocked flag; it is created
            // after Stores because Store is a foreign key.
            migrationBuilder.CreateTable(
                name: "Drawers",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Store = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Blocked = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id alone is the key, so drawer ids must be unique across all stores, not
                    // just within one.
                    table.PrimaryKey("PK_Drawers", x => x.Id);
                    // Restrict: a store that still has drawers cannot be deleted.
                    table.ForeignKey(
                        name: "FK_Drawers_Stores_Store",
                        column: x => x.Store,
                        principalTable: "Stores",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // StoreId is NOT NULL and a foreign key to Stores, so every device row in this table
            // must name an existing store.
            migrationBuilder.CreateTable(
                name: "PosDevices",
                columns: table => new
                {
                    DeviceId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    DeviceName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    HardwareProfile = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PosDevices", x => x.DeviceId);
                    // Restrict: a store with devices cannot be deleted.
                    table.ForeignKey(
                        name: "FK_PosDevices_Stores_StoreId",
                        column: x => x.StoreId,
                        principalTable: "Stores",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // A per-store profile with a drawer code and slip printing settings; Drawer is plain
            // text with no foreign key to Drawers.
            migrationBuilder.CreateTable(
                name: "SalesProfiles",
                columns: table => new
                {
                    ProfileId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Store = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Drawer = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    PrintSlipAutomatically = table.Column<bool>(type: "INTEGER", nullable: false),
                    SlipPrintingMethod = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SalesProfiles", x => x.ProfileId);
                    // Restrict on Store, as with Drawers and PosDevices.
                    table.ForeignKey(
                        name: "FK_SalesProfiles_Stores_Store",
                        column: x => x.Store,
                        principalTable: "Stores",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Staff rows get an autoincrement int Id, which Shifts and SuspendedSales reference;
            // Store is a required foreign key, while Drawer and SalesProfile are plain text.
            migrationBuilder.CreateTable(
                name: "Staff",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Store = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Drawer = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Password = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Role = table.Column<int>(type: "INTEGER", nullable: false),
                    SalesProfile = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Staff", x => x.Id);
                    // Restrict: a store with staff cannot be deleted; Staff is created here so
                    // that it exists before Shifts and SuspendedSales refer to it.
                    table.ForeignKey(
                        name: "FK_Staff_Stores_Store",
                        column: x => x.Store,
                        principalTable: "Stores",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Only ClosingAmount, EndDateTime and DeviceId may be null; unlike RetailTransactions
            // and SuspendedSales, no unique index is put on this table's IdempotencyKey.
            migrationBuilder.CreateTable(
                name: "Shifts",
                columns: table => new
                {
                    ShiftId = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    StaffId = table.Column<int>(type: "INTEGER", nullable: false),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    ClosingAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    DeviceId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    EndDateTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IdempotencyKey = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    StartDateTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    StartingAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: false),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // ShiftId, text of up to 50 characters, is the whole key.
                    table.PrimaryKey("PK_Shifts", x => x.ShiftId);
                    // Restrict to Staff: a staff member who has any shift row cannot be deleted.
                    table.ForeignKey(
                        name: "FK_Shifts_Staff_StaffId",
                        column: x => x.StaffId,
                        principalTable: "Staff",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Restrict to Stores as well, so any shift blocks deleting its store.
                    table.ForeignKey(
                        name: "FK_Shifts_Stores_StoreId",
                        column: x => x.StoreId,
                        principalTable: "Stores",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // A parked sale with totals, line count, expiry, and who suspended and recalled it;
            // OriginalStaffId and RecalledByStaffId are plain ints, and StaffNavigationId is the
            // only column tied to Staff.
            migrationBuilder.CreateTable(
                name: "SuspendedSales",
                columns: table => new
                {
                    SuspendId = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    StaffNavigationId = table.Column<int>(type: "INTEGER", nullable: true),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    AmountInclTax = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    CustomerName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    CustomerNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    ExpiresAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IdempotencyKey = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    LineCount = table.Column<int>(type: "INTEGER", nullable: false),
                    OriginalDeviceId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    OriginalStaffId = table.Column<int>(type: "INTEGER", nullable: false),
                    RecalledAt = table.Column<DateTime>(type: "TEXT", nullable: true),
                    RecalledByStaffId = table.Column<int>(type: "INTEGER", nullable: true),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    SuspendedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: false),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TransactionDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TransactionDiscountOverrideStaffId = table.Column<int>(type: "INTEGER", nullable: true),
                    TransactionDiscountPct = table.Column<decimal>(type: "decimal(5,2)", nullable: false),
                    TransactionDiscountReasonCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SuspendedSales", x => x.SuspendId);
                    // No onDelete is given, so the migration builder's default NO ACTION applies;
                    // StaffNavigationId is nullable, so a row may have no linked staff at all.
                    table.ForeignKey(
                        name: "FK_SuspendedSales_Staff_StaffNavigationId",
                        column: x => x.StaffNavigationId,
                        principalTable: "Staff",
                        principalColumn: "Id");
                    // Cascade, unlike the other foreign keys to Stores: a store delete removes its
                    // suspended sales and, through the next table's cascade, their lines, though
                    // the Restrict keys above still block deleting a store that has staff,
                    // drawers, devices, profiles or shifts.
                    table.ForeignKey(
                        name: "FK_SuspendedSales_Stores_StoreId",
                        column: x => x.StoreId,
                        principalTable: "Stores",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Lines of a suspended sale; created last because its only foreign key points at
            // SuspendedSales.
            migrationBuilder.CreateTable(
                name: "SuspendedSaleLines",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SuspendId = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    LineDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LineDiscountOverrideStaffId = table.Column<int>(type: "INTEGER", nullable: true),
                    LineDiscountPct = table.Column<decimal>(type: "decimal(5,2)", nullable: false),
                    LineDiscountReasonCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    LineNo = table.Column<int>(type: "INTEGER", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: false),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TaxRate = table.Column<decimal>(type: "decimal(5,2)", nullable: false),
                    UnitOfMeasure = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    UnitPriceExclTax = table.Column<decimal>(type: "decimal(18,2)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SuspendedSaleLines", x => x.Id);
                    // Cascade: deleting a suspended sale deletes its lines.
                    table.ForeignKey(
                        name: "FK_SuspendedSaleLines_SuspendedSales_SuspendId",
                        column: x => x.SuspendId,
                        principalTable: "SuspendedSales",
                        principalColumn: "SuspendId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Indexes on foreign key columns, here Drawers.Store, let the database find the child
            // rows of a principal without scanning the table, which the Restrict and Cascade
            // checks on delete rely on.
            migrationBuilder.CreateIndex(
                name: "IX_Drawers_Store",
                table: "Drawers",
                column: "Store");

            // Not unique, so a lookup by barcode can return more than one row and callers must
            // cope with that.
            migrationBuilder.CreateIndex(
                name: "IX_ItemBarcodes_Barcode",
                table: "ItemBarcodes",
                column: "Barcode");

            // Index on the ItemBarcodes foreign key, read when an item's barcodes are fetched or
            // removed by the cascade.
            migrationBuilder.CreateIndex(
                name: "IX_ItemBarcodes_ItemNo",
                table: "ItemBarcodes",
                column: "ItemNo");

            // Not unique, so two items may share a description.
            migrationBuilder.CreateIndex(
                name: "IX_Items_Description",
                table: "Items",
                column: "Description");

            migrationBuilder.CreateIndex(
                name: "IX_PaymentLines_TransactionNo",
                table: "PaymentLines",
                column: "TransactionNo");

            migrationBuilder.CreateIndex(
                name: "IX_PosDevices_StoreId",
                table: "PosDevices",
                column: "StoreId");

            // AssetNo is not part of the Prices key, so this separate index serves lookups of all
            // price rows for one asset.
            migrationBuilder.CreateIndex(
                name: "IX_Prices_AssetNo",
                table: "Prices",
                column: "AssetNo");

            migrationBuilder.CreateIndex(
                name: "IX_QuickCashButtons_PaymentMethodCode",
                table: "QuickCashButtons",
                column: "PaymentMethodCode");

            migrationBuilder.CreateIndex(
                name: "IX_RetailTransactionLines_TransactionNo",
                table: "RetailTransactionLines",
                column: "TransactionNo");

            // Unique: inserting a second transaction with an IdempotencyKey already stored fails,
            // so saving the same document twice cannot create two rows.
            migrationBuilder.CreateIndex(
                name: "IX_RetailTransactions_IdempotencyKey",
                table: "RetailTransactions",
                column: "IdempotencyKey",
                unique: true);

            // Not unique: several rows may name the same OriginalReceiptNo, and rows with null
            // there are allowed.
            migrationBuilder.CreateIndex(
                name: "IX_RetailTransactions_OriginalReceiptNo",
                table: "RetailTransactions",
                column: "OriginalReceiptNo");

            migrationBuilder.CreateIndex(
                name: "IX_SalesProfiles_Store",
                table: "SalesProfiles",
                column: "Store");

            // Composite (StaffId, Status) index; as StaffId leads, it also serves lookups on the
            // Staff foreign key, and no separate StaffId index is created.
            migrationBuilder.CreateIndex(
                name: "IX_Shifts_StaffId_Status",
                table: "Shifts",
                columns: new[] { "StaffId", "Status" });

            migrationBuilder.CreateIndex(
                name: "IX_Shifts_StoreId",
                table: "Shifts",
                column: "StoreId");

            migrationBuilder.CreateIndex(
                name: "IX_Staff_Store",
                table: "Staff",
                column: "Store");

            migrationBuilder.CreateIndex(
                name: "IX_SuspendedSaleLines_SuspendId",
                table: "SuspendedSaleLines",
                column: "SuspendId");

            // Index on ExpiresAt lets queries filter or order suspended sales by expiry time
            // without a table scan.
            migrationBuilder.CreateIndex(
                name: "IX_SuspendedSales_ExpiresAt",
                table: "SuspendedSales",
                column: "ExpiresAt");

            // Unique, like the RetailTransactions index: only one suspended sale may hold a given
            // IdempotencyKey.
            migrationBuilder.CreateIndex(
                name: "IX_SuspendedSales_IdempotencyKey",
                table: "SuspendedSales",
                column: "IdempotencyKey",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_SuspendedSales_StaffNavigationId",
                table: "SuspendedSales",
                column: "StaffNavigationId");

            // StoreId leads this composite index, so it covers the Stores foreign key as well as
            // lookups by store and status together.
            migrationBuilder.CreateIndex(
                name: "IX_SuspendedSales_StoreId_Status",
                table: "SuspendedSales",
                columns: new[] { "StoreId", "Status" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the tables so that no foreign key is left pointing at a dropped table:
            // each dependent table goes before the principal it references.
            migrationBuilder.DropTable(
                name: "CardTypes");

            migrationBuilder.DropTable(
                name: "Customers");

            migrationBuilder.DropTable(
                name: "Denominations");

            // Drawers goes here, well before Stores, which is dropped last.
            migrationBuilder.DropTable(
                name: "Drawers");

            // ItemBarcodes must go before Items, which is dropped further down.
            migrationBuilder.DropTable(
                name: "ItemBarcodes");

            migrationBuilder.DropTable(
                name: "LocalSettings");

            // PaymentLines, and RetailTransactionLines below, both go before RetailTransactions.
            migrationBuilder.DropTable(
                name: "PaymentLines");

            migrationBuilder.DropTable(
                name: "PosDevices");

            migrationBuilder.DropTable(
                name: "PosUserSetups");

            migrationBuilder.DropTable(
                name: "Prices");

            // QuickCashButtons goes before PaymentMethods, its principal.
            migrationBuilder.DropTable(
                name: "QuickCashButtons");

            migrationBuilder.DropTable(
                name: "Reasons");

            migrationBuilder.DropTable(
                name: "RetailTransactionLines");

            migrationBuilder.DropTable(
                name: "SalesProfiles");

            migrationBuilder.DropTable(
                name: "SecurityRules");

            // Shifts goes before both Staff and Stores, the two tables it references.
            migrationBuilder.DropTable(
                name: "Shifts");

            // SuspendedSaleLines goes before SuspendedSales, which in turn goes before Staff and
            // Stores.
            migrationBuilder.DropTable(
                name: "SuspendedSaleLines");

            migrationBuilder.DropTable(
                name: "SyncStates");

            migrationBuilder.DropTable(
                name: "UserStaffLinks");

            migrationBuilder.DropTable(
                name: "VatSetups");

            // From here on only principal tables remain, and each has lost all of its dependents
            // by the time it is dropped.
            migrationBuilder.DropTable(
                name: "Items");

            migrationBuilder.DropTable(
                name: "PaymentMethods");

            migrationBuilder.DropTable(
                name: "RetailTransactions");

            migrationBuilder.DropTable(
                name: "SuspendedSales");

            // Staff goes before Stores, since Staff.Store references Stores.
            migrationBuilder.DropTable(
                name: "Staff");

            // Stores is last: Drawers, PosDevices, SalesProfiles, Staff, Shifts and SuspendedSales
            // all referenced it and are already gone.
            migrationBuilder.DropTable(
                name: "Stores");
        }
    }
}
