/*
 * Extends the point-of-sale database schema with item variants, units of measure, price groups,
 * discounts and validation periods. Up first adds six columns to four existing tables
 * (SuspendedSaleLines, Stores, RetailTransactionLines, Items), then creates twelve new tables and
 * one index. Each new column is either nullable or has a default, so rows that already exist stay
 * valid under the new NOT NULL rules. The new tables use string natural keys, often composite, and
 * declare no foreign keys, so the database does not check references between them. Down reverses
 * Up by dropping the twelve tables and then the six added columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddVariantUomDiscountEntities : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of 0 is what every existing suspended
            // sale line receives. Without a default, adding a NOT NULL column to a table with rows
            // would fail. The declared decimal(18,5) allows five fractional digits, so a ratio
            // such as one unit in twelve fits as 0.08333.
            migrationBuilder.AddColumn<decimal>(
                name: "QtyPerUom",
                table: "SuspendedSaleLines",
                type: "decimal(18,5)",
                nullable: false,
                defaultValue: 0m);

            // Nullable with no default, so lines already saved before this migration read back as
            // null. Code that reads the column must handle that case. Two fractional digits match
            // the scale used for money-like values elsewhere in this migration.
            migrationBuilder.AddColumn<decimal>(
                name: "UomPriceBasis",
                table: "SuspendedSaleLines",
                type: "decimal(18,2)",
                nullable: true);

            // Nullable, so existing suspended lines and lines without a variant need no value. No
            // foreign key to ItemVariants is declared, so the database accepts any code up to 20
            // characters.
            migrationBuilder.AddColumn<string>(
                name: "VariantCode",
                table: "SuspendedSaleLines",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            // A bool stored in an INTEGER column, which gives 0 or 1 in the store. With the
            // default of false, every existing store starts with this flag off.
            migrationBuilder.AddColumn<bool>(
                name: "UnitOfMeasure",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Uses the same shape as VariantCode on SuspendedSaleLines (nullable, 20 characters),
            // so a value carried from a suspended line to a transaction line fits both columns.
            migrationBuilder.AddColumn<string>(
                name: "VariantCode",
                table: "RetailTransactionLines",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            // The CLR type is decimal but the declared store type is TEXT, so the value is kept in
            // a text column. Existing items receive 0 through the non-null default.
            migrationBuilder.AddColumn<decimal>(
                name: "ZaldarexQtyByLocation",
                table: "Items",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            // Every new table ends with the same pair of columns: a nullable SystemId Guid and a
            // required SystemModifiedAt timestamp.
            migrationBuilder.CreateTable(
                name: "AllPriceGroups",
                columns: table => new
                {
                    PriceGroup = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    PricingPriority = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // A single-column key, so each PriceGroup code can appear only once in this
                    // table.
                    table.PrimaryKey("PK_AllPriceGroups", x => x.PriceGroup);
                });

            // Has no surrogate id. A row is identified only by the four key columns set below.
            migrationBuilder.CreateTable(
                name: "DiscountLinesparts",
                columns: table => new
                {
                    Discount2Type = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    DiscountName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Itemno = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Code = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    ItemName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    LineType = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // With this composite key, one item and code can appear under many discounts,
                    // but an exact repeat of all four values is rejected. Discount2Type and
                    // DiscountName lead the key, so lookups of all lines for one discount can use
                    // the primary key's index.
                    table.PrimaryKey("PK_DiscountLinesparts", x => new { x.Discount2Type, x.DiscountName, x.Itemno, x.Code });
                });

            // Holds both a Startdate/Enddate pair and a StartingDate/ExpirationDate pair, all
            // nullable, and two separate percentage columns. All of them are created as shown, and
            // this migration defines no link between them.
            migrationBuilder.CreateTable(
                name: "Discounts",
                columns: table => new
                {
                    Discount2Type = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Amounts = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    CalculationTypeQuantity = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Currency = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    DateValidationType = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    DiscountAccount = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    DiscountValue = table.Column<int>(type: "INTEGER", nullable: false),
                    Enddate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ExpirationDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ItemName = table.Column<string>(type: "TEXT", maxLength: 200, nullable: false),
                    Itemno = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    MinimumQuantity = table.Column<int>(type: "INTEGER", nullable: false),
                    PaymentMethod = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    PercentageOff = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    Percentageooff = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    PublishStatus = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Startdate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    StartingDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Status = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ValidationPeriodCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false)
                },
                constraints: table =>
                {
                    // The key pairs the type with the name, so the same discount name may exist
                    // under different types. DiscountLinesparts repeats these two values as the
                    // first two columns of its own key, but no foreign key enforces that the
                    // parent discount exists.
                    table.PrimaryKey("PK_Discounts", x => new { x.Discount2Type, x.Name });
                });

            // Each row holds the quantity for one unit-of-measure code of an item. Like QtyPerUom
            // on SuspendedSaleLines, it uses five fractional digits.
            migrationBuilder.CreateTable(
                name: "ItemUnitsOfMeasure",
                columns: table => new
                {
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Code = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    QtyPerUnitOfMeasure = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key allows one row per item per unit code. Adding the same code twice
                    // for the same item is rejected.
                    table.PrimaryKey("PK_ItemUnitsOfMeasure", x => new { x.ItemNo, x.Code });
                });

            // Blocked and SalesBlocked are separate required flags stored as INTEGER. Description2
            // is the only optional text column in this table.
            migrationBuilder.CreateTable(
                name: "ItemVariants",
                columns: table => new
                {
                    ItemNo = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Code = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    Blocked = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Description2 = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    QtyByLocation = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SalesBlocked = table.Column<bool>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key has the same (ItemNo, Code) shape as ItemUnitsOfMeasure. A variant
                    // code is therefore unique only within one item, not across items.
                    table.PrimaryKey("PK_ItemVariants", x => new { x.ItemNo, x.Code });
                });

            // Holds one row of POS settings per Code, combining payment method codes, reason codes
            // and on/off switches. All of these columns are required.
            migrationBuilder.CreateTable(
                name: "PosAdministrations",
                columns: table => new
                {
                    Code = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    CardPayment = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    CashPayment = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    CloseItemListOnSelect = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeletePayment = table.Column<bool>(type: "INTEGER", nullable: false),
                    EnableCustomer = table.Column<bool>(type: "INTEGER", nullable: false),
                    ManualUnitPrice = table.Column<bool>(type: "INTEGER", nullable: false),
                    OpenDrawerWithoutSale = table.Column<bool>(type: "INTEGER", nullable: false),
                    ReasonCodeNegAdjustment = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    RequireVoidReason = table.Column<bool>(type: "INTEGER", nullable: false),
                    SalesPostingMethod = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    SelectedCashPayment = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    ShowExactMethods = table.Column<bool>(type: "INTEGER", nullable: false),
                    StockoutWarningAtPos = table.Column<bool>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed only by Code, so each settings profile code appears once.
                    table.PrimaryKey("PK_PosAdministrations", x => x.Code);
                });

            // Pairs a price group with a discount and carries its own Name and PricingPriority. No
            // foreign keys are declared to AllPriceGroups or Discounts.
            migrationBuilder.CreateTable(
                name: "PriceGroupDiscounts",
                columns: table => new
                {
                    PriceGroup = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    DiscountName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    PricingPriority = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets one discount be linked to a given price group only
                    // once, while the same discount can still appear under several groups.
                    table.PrimaryKey("PK_PriceGroupDiscounts", x => new { x.PriceGroup, x.DiscountName });
                });

            migrationBuilder.CreateTable(
                name: "PriceGroupStores",
                columns: table => new
                {
                    PriceGroup = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    StoreId = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    PricingPriority = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // A store can belong to many price groups and a group can cover many stores,
                    // but each pairing appears once.
                    table.PrimaryKey("PK_PriceGroupStores", x => new { x.PriceGroup, x.StoreId });
                });

            // Maps a priority name to an integer. PricingPriority also appears as a plain integer
            // column in AllPriceGroups, PriceGroupDiscounts and PriceGroupStores.
            migrationBuilder.CreateTable(
                name: "PricingPriorities",
                columns: table => new
                {
                    PricingPriorityName = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    PricingPriority = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Each priority name appears once, but nothing here stops two names from
                    // sharing the same integer.
                    table.PrimaryKey("PK_PricingPriorities", x => x.PricingPriorityName);
                });

            // Each row is one tier of a discount. Amount is an integer and DiscountValue keeps
            // five fractional digits.
            migrationBuilder.CreateTable(
                name: "ThresholdTiers",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    DiscountName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    Amount = table.Column<int>(type: "INTEGER", nullable: false),
                    CalculationType = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    DiscountValue = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id is part of a composite key with DiscountName, so the same Id value, such
                    // as 1, may be reused under each discount. The pair must still be unique.
                    table.PrimaryKey("PK_ThresholdTiers", x => new { x.Id, x.DiscountName });
                });

            // Has only an id and a description besides the two common columns. Its key uses the
            // same column name and length as ValidationPeriods.
            migrationBuilder.CreateTable(
                name: "ValidationListEntries",
                columns: table => new
                {
                    ValidationPeriodId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ValidationListEntries", x => x.ValidationPeriodId);
                });

            // The seven weekday flags are separate required booleans. StartTime and EndTime are
            // stored as strings of up to 20 characters, while StartDate and EndDate are nullable
            // dates.
            migrationBuilder.CreateTable(
                name: "ValidationPeriods",
                columns: table => new
                {
                    ValidationPeriodId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    EndDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    EndTime = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Friday = table.Column<bool>(type: "INTEGER", nullable: false),
                    Monday = table.Column<bool>(type: "INTEGER", nullable: false),
                    Saturday = table.Column<bool>(type: "INTEGER", nullable: false),
                    StartDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    StartTime = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Sunday = table.Column<bool>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Thursday = table.Column<bool>(type: "INTEGER", nullable: false),
                    Tuesday = table.Column<bool>(type: "INTEGER", nullable: false),
                    ValidityPeriod = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    Wednesday = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // One row per ValidationPeriodId. Discounts refers to a period through
                    // ValidationPeriodCode only by value, with no foreign key.
                    table.PrimaryKey("PK_ValidationPeriods", x => x.ValidationPeriodId);
                });

            // Itemno is the third column of the table's primary key, so the key's index cannot
            // serve a search on Itemno alone. This separate index covers lookups of all discount
            // lines for one item.
            migrationBuilder.CreateIndex(
                name: "IX_DiscountLinesparts_Itemno",
                table: "DiscountLinesparts",
                column: "Itemno");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops the tables before the columns, reversing Up. Since none of the new tables
            // declares a foreign key, their drop order is not constrained.
            migrationBuilder.DropTable(
                name: "AllPriceGroups");

            // Dropping the table also removes IX_DiscountLinesparts_Itemno, so Down needs no
            // separate DropIndex step.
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

            // Any values saved in these columns are lost. Running Up again brings back only the
            // defaults (0, false) or null.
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

            migrationBuilder.DropColumn(
                name: "VariantCode",
                table: "RetailTransactionLines");

            // This is the last reversal step. After it, Items and the other three altered tables
            // have their earlier column set again.
            migrationBuilder.DropColumn(
                name: "ZaldarexQtyByLocation",
                table: "Items");
        }
    }
}
