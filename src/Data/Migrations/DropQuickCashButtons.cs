/*
 * Removes the QuickCashButtons table from the SQLite database and describes, in BuildTargetModel,
 * the full entity model that holds once that removal is done. Up runs a single DropTable, so any
 * rows in that table are gone after it. Down rebuilds the table's columns, primary key, foreign
 * key to PaymentMethods and index, but brings back no rows. BuildTargetModel sends nothing to the
 * database: it declares each remaining entity's columns, keys and indexes, then the relationships
 * between them, then the collection navigations on the principal side. No QuickCashButtons entity
 * appears in that model, which is what marks it as the state after Up.
 */
namespace BRARATIA.App.Data.Migrations;

using System;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

/// <summary>
/// Ties this migration to BraratiaDbContext and gives it the identifier that EF Core records in the
/// migrations history table. Renaming the identifier makes EF treat this as a different migration
/// and try to run it again.
/// </summary>
[DbContext(typeof(BraratiaDbContext))]
[Migration("20260925121336_DropQuickCashButtons")]
public class DropQuickCashButtons : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Dropping the table removes its rows with it; nothing here copies them elsewhere first.
        // The PaymentMethodCode index belongs to the table, and SQLite drops a table's indexes
        // with the table, so no separate DropIndex comes before this. In the target model below no
        // entity has a foreign key to QuickCashButtons, so no constraint blocks the drop.
        migrationBuilder.DropTable(
            name: "QuickCashButtons");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Recreates the table's layout only, so after a rollback the table exists but is empty.
        // These column definitions are the only record of the layout in this migration, because
        // the target model below no longer has the entity. Each CLR type is paired with a SQLite
        // store type by hand: bool with INTEGER, Guid and DateTime with TEXT, decimal with the
        // declared decimal(18,5). SystemId is the only nullable column.
        migrationBuilder.CreateTable(
            name: "QuickCashButtons",
            columns: table => new
            {
                Id = table.Column<int>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true),
                PaymentMethodCode = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                IsDefault = table.Column<bool>(type: "INTEGER", nullable: false),
                Amount = table.Column<decimal>(type: "decimal(18,5)", nullable: false),
                Label = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                SortOrder = table.Column<int>(type: "INTEGER", nullable: false),
                SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
            },
            constraints: table =>
            {
                // Id alone is the key. With the Autoincrement annotation on Id, SQLite creates the
                // column as INTEGER PRIMARY KEY AUTOINCREMENT, so the id of a deleted row is not
                // handed out again to a later insert.
                table.PrimaryKey("PK_QuickCashButtons", x => x.Id);
                // Each button's PaymentMethodCode must match an existing PaymentMethods.Code, and
                // both columns allow 20 characters in the model. Restrict makes the delete of a
                // referenced payment method fail rather than remove or orphan the button: with a
                // button on code CASH, deleting the CASH payment method raises a constraint error
                // while foreign keys are enforced, which Microsoft.Data.Sqlite turns on by
                // default.
                table.ForeignKey(
                    name: "FK_QuickCashButtons_PaymentMethods_PaymentMethodCode",
                    column: x => x.PaymentMethodCode,
                    principalTable: "PaymentMethods",
                    principalColumn: "Code",
                    onDelete: ReferentialAction.Restrict);
            });

        // Runs after CreateTable because an index needs its table to exist. The index is not
        // unique, so several buttons may share one payment method. It serves lookups of buttons by
        // method and the check SQLite makes on this child table when a PaymentMethods row is
        // deleted or its Code changes.
        migrationBuilder.CreateIndex(
            name: "IX_QuickCashButtons_PaymentMethodCode",
            table: "QuickCashButtons",
            column: "PaymentMethodCode");
    }

    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
        // Stores the product version as an annotation on this target model. The method builds a
        // model in memory only; changing anything here alters no table, since only Up and Down
        // issue commands. Entities below are named by full type-name strings rather than by type,
        // so the model describes them without referring to the current entity classes.
        modelBuilder.HasAnnotation("ProductVersion", "8.0.13");

        // Each price group appears once, because its 20-character PriceGroup is the whole key.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.AllPriceGroup", b =>
            {
                b.Property<string>("PriceGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // Name is required while PriceGroup carries no IsRequired; key properties are
                // required in EF anyway, so neither column can be null.
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // PricingPriority is an int stored as INTEGER. PriceGroupDiscount and
                // PriceGroupStore below carry their own PricingPriority per pair, so this value is
                // not the only priority in the model.
                b.Property<int>("PricingPriority")
                    .HasColumnType("INTEGER");

                // Most entities carry this nullable SystemId Guid and a non-null SystemModifiedAt
                // DateTime; the SQLite provider stores both as TEXT. A null SystemId means the row
                // has none.
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("PriceGroup");

                // Passing (string)null as the schema picks the ToTable overload that takes a
                // schema and leaves the schema unset. SQLite has no schemas, so the table is just
                // AllPriceGroups. Every ToTable call below uses the same cast.
                b.ToTable("AllPriceGroups", (string)null);
            });

        // A card type is identified within a store and payment method: StoreId, PaymentMethodCode
        // and Code together form the key.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.CardType", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // PaymentMethodCode is a plain column here with no relationship to PaymentMethods,
                // so the value is matched to a payment method by equality only.
                b.Property<string>("PaymentMethodCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<bool>("IsActive")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // The three-column key lets the same Code exist for two stores, while adding a row
                // whose three values all match an existing row fails. Column order matters for
                // lookups: the key's index serves a query on StoreId alone or on StoreId with
                // PaymentMethodCode, but not a query on Code alone.
                b.HasKey("StoreId", "PaymentMethodCode", "Code");

                b.ToTable("CardTypes", (string)null);
            });

        // Reason codes are unique per store only, because the key is StoreId with Code.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.CashDiscrepancyReason", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // AppliesTo and Description are required but have no length limit, so the model
                // caps neither.
                b.Property<string>("AppliesTo")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // bool columns throughout are declared INTEGER; the SQLite provider writes false
                // as 0 and true as 1.
                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // With StoreId first, the key's index finds all reasons of one store without a
                // separate index.
                b.HasKey("StoreId", "Code");

                b.ToTable("CashDiscrepancyReasons", (string)null);
            });

        // One logo row per 50-character Id.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.CompanyLogo", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // The logo text sits in a required TEXT column with no length limit, so its size
                // is bounded only by SQLite's own limits on a value.
                b.Property<string>("LogoBase64")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.ToTable("CompanyLogos", (string)null);
            });

        // Country and region codes keyed by a 10-character Code.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.CountryRegion", b =>
            {
                // Customer.CountryRegion uses the same 10-character limit, but no relationship
                // links the two in this model, so a customer's value is not checked against this
                // table.
                b.Property<string>("Code")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Code");

                b.ToTable("CountryRegions", (string)null);
            });

        // Keyed by No. Only Name is required; the other text columns are nullable, so a customer
        // row can be saved with just No and Name.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Customer", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Address")
                    .HasColumnType("TEXT");

                // BalanceLcy is declared decimal(18,5): up to 18 digits, 5 after the point, such
                // as 1234.56789. SQLite does not enforce declared precision, so the declaration
                // does not reject a longer value.
                b.Property<decimal>("BalanceLcy")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("City")
                    .HasColumnType("TEXT");

                b.Property<string>("CountryRegion")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("CustomerPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("CustomerPriceGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // CustomerTemplateCode is plain text with no length limit and no relationship to
                // CustomerTemplate.Code, so it is matched by value only.
                b.Property<string>("CustomerTemplateCode")
                    .HasColumnType("TEXT");

                b.Property<string>("Email")
                    .HasColumnType("TEXT");

                b.Property<string>("GenBusPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // IdempotencyKey and PendingOperation are plain nullable text here with no index
                // or uniqueness, unlike the IdempotencyKey on RetailTransaction and SuspendedSale,
                // which have unique indexes.
                b.Property<string>("IdempotencyKey")
                    .HasColumnType("TEXT");

                b.Property<string>("LocationCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // HasMaxLength on a TEXT column is model metadata only. SQLite does not enforce
                // declared lengths, and EF does not check them before saving by default, so a
                // 101-character Name would be stored unless code before SaveChanges rejects it.
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("PendingOperation")
                    .HasColumnType("TEXT");

                b.Property<string>("PhoneNo")
                    .HasColumnType("TEXT");

                b.Property<string>("PostCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("VatBusPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("VatRegistrationNo")
                    .HasColumnType("TEXT");

                // No is the whole key, and ShipToAddress.CustomerNo holds the same 20-character
                // value, but no relationship ties the two.
                b.HasKey("No");

                b.ToTable("Customers", (string)null);
            });

        // Customer templates keyed by a 20-character Code with a required description.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.CustomerTemplate", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // A bool flag stored as 0 or 1; the model does not link it to any Customer column.
                b.Property<bool>("TaxRegistrationIdMandatory")
                    .HasColumnType("INTEGER");

                b.HasKey("Code");

                b.ToTable("CustomerTemplates", (string)null);
            });

        // One row per store, payment method and PayValue.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Denomination", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethodCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                // PayValue is a decimal that is also a key column, so two denominations of the
                // same value for one store and method cannot coexist. EF does not let a tracked
                // entity's key change, so changing a denomination's value means deleting the row
                // and adding a new one.
                b.Property<decimal>("PayValue")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // PayType is an int stored as INTEGER; the model gives it no range.
                b.Property<int>("PayType")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // Key order puts StoreId first, so the key's index also serves listing all
                // denominations of one store.
                b.HasKey("StoreId", "PaymentMethodCode", "PayValue");

                b.ToTable("Denominations", (string)null);
            });

        // Discounts are identified by Discount2Type together with Name.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Discount", b =>
            {
                b.Property<string>("Discount2Type")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Amounts is a decimal(18,5) while DiscountValue below is an int, so the two hold
                // different kinds of number in this model.
                b.Property<decimal>("Amounts")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("CalculationTypeQuantity")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Currency")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("DateValidationType")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("DiscountAccount")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<int>("DiscountValue")
                    .HasColumnType("INTEGER");

                // Enddate, ExpirationDate, Startdate and StartingDate are nullable DateTime values
                // stored as TEXT; a null leaves the column empty, and no check in this model ties
                // a start to an end.
                b.Property<DateTime?>("Enddate")
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("ExpirationDate")
                    .HasColumnType("TEXT");

                b.Property<string>("ItemName")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("TEXT");

                b.Property<string>("Itemno")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // MinimumQuantity is an int here, while Price.MinimumQuantity further down is a
                // decimal(18,5).
                b.Property<int>("MinimumQuantity")
                    .HasColumnType("INTEGER");

                b.Property<string>("PaymentMethod")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // PercentageOff and Percentageooff are two distinct decimal(18,5) columns; the
                // model sets neither from the other.
                b.Property<decimal>("PercentageOff")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("Percentageooff")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("PublishStatus")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("Startdate")
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("StartingDate")
                    .HasColumnType("TEXT");

                // Status and PublishStatus are separate required strings of up to 20 characters,
                // with no index on either.
                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("ValidationPeriodCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // With Discount2Type first in the key, a lookup by Name alone cannot use the key's
                // index, and no separate index on Name is declared.
                b.HasKey("Discount2Type", "Name");

                b.ToTable("Discounts", (string)null);
            });

        // Each line is keyed by four values: Discount2Type, DiscountName, Itemno and Code. The
        // first two use the same lengths as the Discount key, 50 and 100, but no relationship is
        // configured, so lines reference a discount by matching values only.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.DiscountLinespart", b =>
            {
                b.Property<string>("Discount2Type")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("DiscountName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Itemno is a key column, so EF treats it as required even without IsRequired.
                b.Property<string>("Itemno")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Code")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("ItemName")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("LineType")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Discount2Type", "DiscountName", "Itemno", "Code");

                // Itemno is third in the key, so the key's index cannot serve a lookup by item
                // alone; this separate non-unique index does. Finding every discount line for item
                // 1000 searches this index instead of scanning the table.
                b.HasIndex("Itemno");

                b.ToTable("DiscountLinesparts", (string)null);
            });

        // Keyed by a 20-character Id.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<decimal>("Amount")
                    .HasColumnType("decimal(18,5)");

                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Store is an optional foreign key to Stores, configured near the end, so a drawer
                // may exist with no store.
                b.Property<string>("Store")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // Id is supplied by the caller; it has no ValueGeneratedOnAdd, so SQLite assigns
                // nothing.
                b.HasKey("Id");

                // The index on Store serves listing a store's drawers and the check SQLite makes
                // on this table when a store is deleted.
                b.HasIndex("Store");

                b.ToTable("Drawers", (string)null);
            });

        // StoreId and ReasonCode form the key and carry no length limit, unlike most keys here.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.IncomeExpenseAccount", b =>
            {
                b.Property<string>("StoreId")
                    .HasColumnType("TEXT");

                b.Property<string>("ReasonCode")
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // Type is an int stored as INTEGER.
                b.Property<int>("Type")
                    .HasColumnType("INTEGER");

                b.HasKey("StoreId", "ReasonCode");

                b.ToTable("IncomeExpenseAccounts", (string)null);
            });

        // Keyed by No. BaseUnitOfMeasure and TaxGroupCode are required; Description2 and
        // ItemCategoryCode are optional. ItemBarcode rows depend on this entity through a
        // cascading foreign key configured near the end, so deleting an item deletes its barcodes.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Item", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("BaseUnitOfMeasure")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                // Blocked and SalesBlocked are two independent flags, each stored as 0 or 1.
                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("Description2")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // ZaldarexQtyByLocation is declared TEXT while Inventory uses decimal(18,5). Both still
                // hold a decimal value; only the declared column type differs.
                b.Property<decimal>("ZaldarexQtyByLocation")
                    .HasColumnType("TEXT");

                // Inventory is declared decimal(18,5), while the column above is declared TEXT.
                b.Property<decimal>("Inventory")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("ItemCategoryCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<bool>("PriceIncludesVat")
                    .HasColumnType("INTEGER");

                b.Property<bool>("SalesBlocked")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("TaxGroupCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // decimal(5,2) declares five digits with two after the point, so the largest
                // declared value is 999.99. As with other declared types, SQLite stores a larger
                // value anyway.
                b.Property<decimal>("TaxRate")
                    .HasColumnType("decimal(5,2)");

                b.Property<decimal>("UnitPrice")
                    .HasColumnType("decimal(18,5)");

                b.HasKey("No");

                // The index on Description serves equality lookups and ordering by description; it
                // is not unique, so two items may share one.
                b.HasIndex("Description");

                b.ToTable("Items", (string)null);
            });

        // Barcodes of items, one per row.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                // Id is an INTEGER key marked ValueGeneratedOnAdd, so SQLite assigns it on insert
                // and EF reads it back into the entity after SaveChanges.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("Barcode")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("ItemNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("UnitOfMeasure")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // The Barcode index is not unique, so nothing here stops the same barcode being
                // stored on two rows, even with different ItemNo values; a lookup by barcode can
                // return several rows.
                b.HasIndex("Barcode");

                // The ItemNo index serves listing an item's barcodes and the cascade delete that
                // removes them with the item.
                b.HasIndex("ItemNo");

                b.ToTable("ItemBarcodes", (string)null);
            });

        // One row per unit code per item, because ItemNo and Code together are the key.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemUnitOfMeasure", b =>
            {
                b.Property<string>("ItemNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Code")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                // QtyPerUnitOfMeasure is a decimal(18,5). No relationship to Item is configured,
                // so ItemNo is matched by value.
                b.Property<decimal>("QtyPerUnitOfMeasure")
                    .HasColumnType("decimal(18,5)");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("ItemNo", "Code");

                b.ToTable("ItemUnitsOfMeasure", (string)null);
            });

        // Variants of items.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemVariant", b =>
            {
                b.Property<string>("ItemNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Code")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("Description2")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<decimal>("QtyByLocation")
                    .HasColumnType("decimal(18,5)");

                b.Property<bool>("SalesBlocked")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // ItemNo with Code is the key, so a variant code is unique within one item but may
                // repeat across items.
                b.HasKey("ItemNo", "Code");

                b.ToTable("ItemVariants", (string)null);
            });

        // Rows get an INTEGER Id assigned by SQLite on insert.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalDrawerEntry", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<decimal>("Amount")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("Comment")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<DateTime>("CreatedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("CurrencyCode")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("TEXT");

                b.Property<string>("DocumentType")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("DrawerId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethod")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // PostingDate and PostingTime are strings of up to 20 characters rather than
                // DateTime columns, while CreatedAt above is a DateTime. The string columns sort
                // as text, so their order matches time order only if their format makes it so.
                b.Property<string>("PostingDate")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("PostingTime")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("ReasonCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("ShiftNo")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // StaffId is a plain int here; no relationship to Staff is configured for this
                // entity.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // A bool flag stored as 0 or 1 with no index, so a query for entries where it is
                // false scans the table.
                b.Property<bool>("SyncedToBC")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.ToTable("LocalDrawerEntries", (string)null);
            });

        // A key/value table keyed by a 100-character Key, with Value required and up to 1000
        // characters.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalSetting", b =>
            {
                b.Property<string>("Key")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // SystemId is a non-nullable Guid here, unlike the nullable SystemId on most
                // entities, so every row holds a value.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("UpdatedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("Value")
                    .IsRequired()
                    .HasMaxLength(1000)
                    .HasColumnType("TEXT");

                b.HasKey("Key");

                b.ToTable("LocalSettings", (string)null);
            });

        // One row per DeviceId and CounterType pair.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.NumberCounter", b =>
            {
                b.Property<string>("DeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<int>("CounterType")
                    .HasColumnType("INTEGER");

                // BlockCeiling and LastValue are long, stored as 64-bit INTEGER values. This
                // entity has no SystemId or SystemModifiedAt, only its own UpdatedAt.
                b.Property<long>("BlockCeiling")
                    .HasColumnType("INTEGER");

                b.Property<long>("LastValue")
                    .HasColumnType("INTEGER");

                // Prefix is required, up to 50 characters in the model.
                b.Property<string>("Prefix")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<DateTime>("UpdatedAt")
                    .HasColumnType("TEXT");

                b.HasKey("DeviceId", "CounterType");

                b.ToTable("NumberCounters", (string)null);
            });

        // Each payment line belongs to one RetailTransaction through TransactionNo, configured
        // near the end.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<decimal>("AmountApplied")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("AmountTendered")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("ChangeGiven")
                    .HasColumnType("decimal(18,5)");

                // ExchangeRate is declared TEXT while the amount columns around it are
                // decimal(18,5).
                b.Property<decimal>("ExchangeRate")
                    .HasColumnType("TEXT");

                // LineNo is not part of the key; the key is the Id SQLite assigns, so two lines of
                // one transaction may carry the same LineNo unless the caller prevents it.
                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");

                b.Property<string>("PaymentCurrency")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethodCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<decimal>("SurchargeAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("SurchargePct")
                    .HasColumnType("decimal(18,5)");

                // SystemId is a non-nullable Guid on this entity.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<decimal>("TenderDiscount")
                    .HasColumnType("decimal(18,5)");

                // TransactionNo allows 50 characters, the same as RetailTransaction.No, which it
                // references.
                b.Property<string>("TransactionNo")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // The index on TransactionNo serves loading a transaction's payments and the
                // cascade delete that removes them with the transaction.
                b.HasIndex("TransactionNo");

                b.ToTable("PaymentLines", (string)null);
            });

        // Keyed by a 20-character Code. StorePaymentMethod below repeats most of these column
        // names with StoreId added to the key, so the same settings can be held per store.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentMethod", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // The AllowFor flags are independent bools, each stored as 0 or 1.
                b.Property<bool>("AllowForAddToDrawer")
                    .HasColumnType("INTEGER");

                b.Property<bool>("AllowForClosingAmount")
                    .HasColumnType("INTEGER");

                b.Property<bool>("AllowForRemoveFromDrawer")
                    .HasColumnType("INTEGER");

                b.Property<bool>("AllowForStartingAmount")
                    .HasColumnType("INTEGER");

                b.Property<bool>("AllowReturn")
                    .HasColumnType("INTEGER");

                b.Property<string>("BalAccNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("BalAccType")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("ChangeTenderCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("CommentPromptCaption")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<bool>("CountingRequired")
                    .HasColumnType("INTEGER");

                b.Property<string>("Currency")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("DefaultFunction")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<bool>("EnableBankDrop")
                    .HasColumnType("INTEGER");

                b.Property<bool>("EnableSafeDrop")
                    .HasColumnType("INTEGER");

                // MaximumOvertender is a decimal(18,5) and Overtender below an int; the model
                // relates them in no way.
                b.Property<decimal>("MaximumOvertender")
                    .HasColumnType("decimal(18,5)");

                b.Property<bool>("OpenCashDrawer")
                    .HasColumnType("INTEGER");

                b.Property<int>("Overtender")
                    .HasColumnType("INTEGER");

                b.Property<bool>("RequireComment")
                    .HasColumnType("INTEGER");

                b.Property<bool>("StoreCredit")
                    .HasColumnType("INTEGER");

                b.Property<decimal>("SurchargePct")
                    .HasColumnType("decimal(18,5)");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // With QuickCashButtons gone, no relationship in this model points at
                // PaymentMethods, so no configured foreign key blocks deleting a payment method.
                b.HasKey("Code");

                b.ToTable("PaymentMethods", (string)null);
            });

        // A settings row keyed by a 50-character Code; apart from SalesPostingMethod every setting
        // is a bool stored as 0 or 1.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.PosAdministration", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<bool>("CloseItemListOnSelect")
                    .HasColumnType("INTEGER");

                b.Property<bool>("DeletePayment")
                    .HasColumnType("INTEGER");

                b.Property<bool>("ManualUnitPrice")
                    .HasColumnType("INTEGER");

                b.Property<bool>("MultiCurrencyPayments")
                    .HasColumnType("INTEGER");

                b.Property<bool>("OpenDrawerWithoutSale")
                    .HasColumnType("INTEGER");

                b.Property<bool>("RequireVoidReason")
                    .HasColumnType("INTEGER");

                // SalesPostingMethod is required, up to 50 characters.
                b.Property<string>("SalesPostingMethod")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<bool>("ShowExactMethods")
                    .HasColumnType("INTEGER");

                b.Property<bool>("StockoutWarningAtPos")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Code");

                b.ToTable("PosAdministrations", (string)null);
            });

        // POS devices keyed by DeviceId.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
            {
                b.Property<string>("DeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("DeviceName")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("HardwareProfile")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // StoreId is optional and references Stores with Restrict, configured near the
                // end, so deleting a store that still has devices fails.
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("DeviceId");

                // The StoreId index serves listing a store's devices and backs that foreign key.
                b.HasIndex("StoreId");

                b.ToTable("PosDevices", (string)null);
            });

        // Keyed by UserName; both email columns are optional and allow up to 250 characters.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.PosUser", b =>
            {
                b.Property<string>("UserName")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("AuthenticationEmail")
                    .HasMaxLength(250)
                    .HasColumnType("TEXT");

                b.Property<string>("ContactEmail")
                    .HasMaxLength(250)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("UserName");

                b.ToTable("PosUsers", (string)null);
            });

        // One setup row per UserId. ZaldarexPosDeviceId and SalespersonPurchaserCode are plain columns,
        // not foreign keys, in this model.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.PosUserSetup", b =>
            {
                b.Property<string>("UserId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("ZaldarexPosDeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("SalespersonPurchaserCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("UserId");

                b.ToTable("PosUserSetups", (string)null);
            });

        // A price list line, keyed by PriceListCode and LineNo.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Price", b =>
            {
                b.Property<string>("PriceListCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");

                // AssetNo and AssetType are required, so every price names an asset.
                b.Property<string>("AssetNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("AssetType")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("CurrencyCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                // EndingDate and StartingDate are nullable, so a row may leave its start or end
                // open.
                b.Property<DateTime?>("EndingDate")
                    .HasColumnType("TEXT");

                b.Property<decimal>("MinimumQuantity")
                    .HasColumnType("decimal(18,5)");

                b.Property<bool>("PriceIncludesVat")
                    .HasColumnType("INTEGER");

                b.Property<string>("PriceType")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("SourceNo")
                    .HasColumnType("TEXT");

                b.Property<string>("SourceType")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("StartingDate")
                    .HasColumnType("TEXT");

                b.Property<string>("Status")
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // UnitOfMeasureCode, VariantCode and CurrencyCode are optional, so a price may
                // leave them empty.
                b.Property<string>("UnitOfMeasureCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<decimal>("UnitPrice")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("PriceListCode", "LineNo");

                // The AssetNo index lets prices be found by asset without knowing the price list,
                // which the key's index cannot do because PriceListCode comes first.
                b.HasIndex("AssetNo");

                b.ToTable("Prices", (string)null);
            });

        // One row per PriceGroup and DiscountName pair, so a discount can link to many price
        // groups and a group to many discounts.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.PriceGroupDiscount", b =>
            {
                b.Property<string>("PriceGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("DiscountName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<int>("PricingPriority")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // A repeated PriceGroup and DiscountName pair fails on insert.
                b.HasKey("PriceGroup", "DiscountName");

                b.ToTable("PriceGroupDiscounts", (string)null);
            });

        // One row per PriceGroup and StoreId pair, each carrying its own Name and PricingPriority.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.PriceGroupStore", b =>
            {
                b.Property<string>("PriceGroup")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("StoreId")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<int>("PricingPriority")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // With PriceGroup first, the key's index serves a lookup by group but not by
                // StoreId alone.
                b.HasKey("PriceGroup", "StoreId");

                b.ToTable("PriceGroupStores", (string)null);
            });

        // Maps a name of up to 20 characters to an int PricingPriority.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.PricingPriorityRow", b =>
            {
                b.Property<string>("PricingPriorityName")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<int>("PricingPriority")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // The name is the key, so each name appears once, but nothing here stops two names
                // from sharing one priority value.
                b.HasKey("PricingPriorityName");

                b.ToTable("PricingPriorities", (string)null);
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Reason", b =>
            {
                // Store is part of the key and has a database default. Because it is marked
                // ValueGeneratedOnAdd, EF leaves it out of the INSERT when the property still
                // holds null, the CLR default for a string, and the database default fills it; any
                // other value is written as given.
                b.Property<string>("Store")
                    .ValueGeneratedOnAdd()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT")
                    .HasDefaultValue("");

                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<bool>("Active")
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Purpose and Type are ints stored as INTEGER.
                b.Property<int>("Purpose")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<int>("Type")
                    .HasColumnType("INTEGER");

                // Store comes first, so the same Code can be defined for several stores.
                b.HasKey("Store", "Code");

                b.ToTable("Reasons", (string)null);
            });

        // Rows are keyed by an INTEGER No that SQLite assigns.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ReconciliationConfig", b =>
            {
                b.Property<int>("No")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // The rounding and tolerance values are decimals declared TEXT.
                b.Property<decimal>("AmountRoundingPrecision")
                    .HasColumnType("TEXT");

                b.Property<bool>("BlockCloseOnDiscrepancy")
                    .HasColumnType("INTEGER");

                b.Property<bool>("DiscrepancyReasonCodeMandatory")
                    .HasColumnType("INTEGER");

                b.Property<bool>("EnableDayEndReconciliation")
                    .HasColumnType("INTEGER");

                // Store below has columns with the same names (BlockCloseOnDiscrepancy,
                // DiscrepancyReasonCodeMandatory, EnableDayEndReconciliation, OverShortTolerance),
                // so these settings exist both here and per store; the model alone does not say
                // which one applies.
                b.Property<decimal>("OverShortTolerance")
                    .HasColumnType("TEXT");

                // SubscriptionInvalidReason and TimeZone are required strings with no length
                // limit.
                b.Property<string>("SubscriptionInvalidReason")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<bool>("SubscriptionValid")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("TimeZone")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<decimal>("UnitAmountRoundingPrecision")
                    .HasColumnType("TEXT");

                b.HasKey("No");

                b.ToTable("ReconciliationConfigs", (string)null);
            });

        // One row per StoreId.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ReconciliationStoreEnrollment", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("StoreName")
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // No relationship to Store is configured, so enrollment rows are matched to stores
                // by value.
                b.HasKey("StoreId");

                b.ToTable("ReconciliationStoreEnrollments", (string)null);
            });

        // Transaction header keyed by a 50-character No. Its Lines and Payments collections come
        // from the two cascading relationships near the end, so deleting a transaction removes its
        // lines and payments.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<decimal>("AmountExclTax")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("AmountInclTax")
                    .HasColumnType("decimal(18,5)");

                b.Property<bool>("BcPostedStatus")
                    .HasColumnType("INTEGER");

                b.Property<string>("BcReceiptNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("BcSyncedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("CustomerName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("CustomerNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("DeviceId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // DocumentType and PosStatus are ints stored as INTEGER.
                b.Property<int>("DocumentType")
                    .HasColumnType("INTEGER");

                b.Property<string>("Drawer")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<decimal>("LineDiscountTotal")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("OriginalReceiptNo")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // PaymentDiscountPct is declared decimal(5,2), so its declared largest value is
                // 999.99.
                b.Property<decimal>("PaymentDiscountPct")
                    .HasColumnType("decimal(5,2)");

                b.Property<int>("PosStatus")
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("PostingDateTime")
                    .HasColumnType("TEXT");

                b.Property<string>("ReceiptEmailAddress")
                    .HasMaxLength(80)
                    .HasColumnType("TEXT");

                // ReceiptNo is required but has no length limit, unlike BcReceiptNo,
                // OriginalReceiptNo and RemintedFromReceiptNo.
                b.Property<string>("ReceiptNo")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("RemintedFromReceiptNo")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<decimal>("RoundedOff")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("SalesPersonCode")
                    .HasColumnType("TEXT");

                b.Property<string>("ShiftId")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // SystemId is a non-nullable Guid on this entity.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<decimal>("TaxAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("TenderDiscountAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("TransactionDiscountAmount")
                    .HasColumnType("decimal(18,5)");

                // TransactionDiscountOverrideStaffId is a nullable int with no relationship to
                // Staff.
                b.Property<int?>("TransactionDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("TransactionDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("No");

                // BcSyncedAt is nullable and indexed; SQLite keeps nulls in an index, so queries
                // for rows where it is null, or older than a given time, can both use it.
                b.HasIndex("BcSyncedAt");

                // The unique index stops two transactions sharing an IdempotencyKey: a second
                // insert with key K1 fails at SaveChanges with a constraint error instead of
                // adding a duplicate row.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();

                // OriginalReceiptNo is optional and indexed; it is a plain column with no
                // relationship to another transaction.
                b.HasIndex("OriginalReceiptNo");

                b.ToTable("RetailTransactions", (string)null);
            });

        // Lines of a RetailTransaction.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
            {
                // SQLite assigns Id; LineNo below is a separate int that is neither part of the
                // key nor unique.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("ItemNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<decimal>("LineAmountExclTax")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("LineAmountInclTax")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("LineDiscountAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<int?>("LineDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");

                b.Property<decimal>("LineDiscountPct")
                    .HasColumnType("decimal(5,2)");

                b.Property<string>("LineDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");

                b.Property<int>("LineStatus")
                    .HasColumnType("INTEGER");

                // OriginalLineNo is a nullable int, not a relationship.
                b.Property<int?>("OriginalLineNo")
                    .HasColumnType("INTEGER");

                b.Property<int>("PosStatus")
                    .HasColumnType("INTEGER");

                b.Property<decimal>("Quantity")
                    .HasColumnType("decimal(18,5)");

                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<decimal>("TaxAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("TaxRate")
                    .HasColumnType("decimal(5,2)");

                // TransactionNo is required and ties each line to its RetailTransaction through
                // the cascading relationship near the end.
                b.Property<string>("TransactionNo")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<int>("TransactionType")
                    .HasColumnType("INTEGER");

                b.Property<string>("UnitOfMeasure")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<decimal>("UnitPriceExclTax")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("VoidReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("VoidReasonComment")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Voided is a bool stored as 0 or 1; VoidReasonCode and VoidReasonComment above
                // are optional and are not tied to it by the model.
                b.Property<bool>("Voided")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // The TransactionNo index serves loading a transaction's lines and the cascade
                // delete that removes them.
                b.HasIndex("TransactionNo");

                b.ToTable("RetailTransactionLines", (string)null);
            });

        // Keyed by Code, with no length limits on any column.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesPerson", b =>
            {
                b.Property<string>("Code")
                    .HasColumnType("TEXT");

                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");

                // CommissionPct is a decimal declared TEXT, unlike the decimal(5,2) percentage
                // columns elsewhere.
                b.Property<decimal>("CommissionPct")
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("Store")
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Code");

                b.ToTable("SalesPersons", (string)null);
            });

        // Keyed by ProfileId.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
            {
                b.Property<string>("ProfileId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Drawer is a required plain column with no relationship to Drawers.
                b.Property<string>("Drawer")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<bool>("EmailReceipt")
                    .HasColumnType("INTEGER");

                b.Property<bool>("PrintSlipAutomatically")
                    .HasColumnType("INTEGER");

                b.Property<string>("SlipPrintingMethod")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // Store is required and references Stores with Restrict, configured near the end.
                b.Property<string>("Store")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("ProfileId");

                // The Store index serves listing a store's profiles and backs that foreign key.
                b.HasIndex("Store");

                b.ToTable("SalesProfiles", (string)null);
            });

        // Keyed by SecurityOperation, so each operation has a single row holding one required
        // SecurityRole.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.SecurityRule", b =>
            {
                b.Property<string>("SecurityOperation")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("SecurityRole")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("SecurityOperation");

                b.ToTable("SecurityRules", (string)null);
            });

        // A log table.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.SenderLog", b =>
            {
                // SQLite assigns the INTEGER Id on insert.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("AssignedReceiptNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<DateTime>("AttemptUtc")
                    .HasColumnType("TEXT");

                b.Property<string>("ClientKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("DeviceId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // ErrorText is capped at 500 characters in the model only, and RequestPayload has
                // no cap.
                b.Property<string>("ErrorText")
                    .HasMaxLength(500)
                    .HasColumnType("TEXT");

                // HttpStatus is a nullable int, so a row can record no status.
                b.Property<int?>("HttpStatus")
                    .HasColumnType("INTEGER");

                b.Property<string>("Lane")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("LocalReceiptNo")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("Outcome")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("RequestPayload")
                    .HasColumnType("TEXT");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // The ClientKey index is not unique, so several rows may share a key and all of
                // them can be found together.
                b.HasIndex("ClientKey");

                b.ToTable("SenderLogs", (string)null);
            });

        // Keyed by a 50-character ShiftId.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                b.Property<string>("ShiftId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("BcShiftCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // ClosingAmount and EndDateTime are nullable while StartingAmount and
                // StartDateTime are not.
                b.Property<decimal?>("ClosingAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("DeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("DiscrepancyReasonCode")
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("EndDateTime")
                    .HasColumnType("TEXT");

                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("OwnerUserName")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // StaffId is required and references Staff.Id with Restrict, configured near the
                // end, so a staff member with shifts cannot be deleted.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("StartDateTime")
                    .HasColumnType("TEXT");

                b.Property<decimal>("StartingAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<int>("Status")
                    .HasColumnType("INTEGER");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("ShiftId");

                // The StoreId index serves listing a store's shifts and backs the Restrict foreign
                // key to Stores.
                b.HasIndex("StoreId");

                // The composite index leads with StaffId, so it serves queries on StaffId alone
                // and on StaffId with Status; it does not help a query on Status alone.
                b.HasIndex("StaffId", "Status");

                b.ToTable("Shifts", (string)null);
            });

        // Reconciliation header.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                // The key is a Guid marked ValueGeneratedOnAdd; for Guid keys EF creates the value
                // on the client when the entity is added, so Id is known before SaveChanges.
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("TEXT");

                b.Property<DateTime>("BusinessDate")
                    .HasColumnType("TEXT");

                b.Property<string>("CashierName")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<DateTime>("ClosedDateTime")
                    .HasColumnType("TEXT");

                b.Property<string>("RegisterId")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("ShiftId")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // TotalVariance is a decimal declared TEXT; the model does not compute it from the
                // lines.
                b.Property<decimal>("TotalVariance")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.ToTable("ShiftReconciliations", (string)null);
            });

        // Lines of a ShiftReconciliation, each with its own client-created Guid Id.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliationLine", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("TEXT");

                b.Property<string>("Comment")
                    .HasColumnType("TEXT");

                // DeclaredAmount, ExpectedAmount and Variance are decimals declared TEXT; the
                // model stores Variance as given and does not derive it from the other two.
                b.Property<decimal>("DeclaredAmount")
                    .HasColumnType("TEXT");

                b.Property<decimal>("ExpectedAmount")
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethodCode")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // ShiftReconciliationId links the line to its header by Guid.
                b.Property<Guid>("ShiftReconciliationId")
                    .HasColumnType("TEXT");

                b.Property<decimal>("Variance")
                    .HasColumnType("TEXT");

                b.Property<string>("VarianceReasonCode")
                    .HasColumnType("TEXT");

                b.Property<bool>("WithinTolerance")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // The index serves loading a reconciliation's lines and the cascade delete that
                // removes them with the header.
                b.HasIndex("ShiftReconciliationId");

                b.ToTable("ShiftReconciliationLines", (string)null);
            });

        // Ship-to addresses of customers.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ShipToAddress", b =>
            {
                // SQLite assigns the INTEGER Id.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("Address")
                    .HasColumnType("TEXT");

                b.Property<string>("City")
                    .HasColumnType("TEXT");

                b.Property<string>("Code")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("CountryRegion")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("CustomerNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("IdempotencyKey")
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("PendingOperation")
                    .HasColumnType("TEXT");

                b.Property<string>("PhoneNo")
                    .HasColumnType("TEXT");

                b.Property<string>("PostCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("CustomerNo");

                // CustomerNo plus Code must be unique: customer C1 can have codes HOME and WORK,
                // but a second HOME row for C1 fails on insert.
                b.HasIndex("CustomerNo", "Code")
                    .IsUnique();

                b.ToTable("ShipToAddresses", (string)null);
            });

        // Staff rows keyed by an INTEGER Id that SQLite assigns.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                // Shift.StaffId and SuspendedSale.StaffNavigationId reference this Id through
                // relationships configured near the end; other StaffId columns in the model are
                // plain ints.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // The CanApprove columns are independent bools, each stored as 0 or 1.
                b.Property<bool>("CanApproveBankDrop")
                    .HasColumnType("INTEGER");

                b.Property<bool>("CanApproveSafeDrop")
                    .HasColumnType("INTEGER");

                b.Property<bool>("CanApproveSaleReturn")
                    .HasColumnType("INTEGER");

                b.Property<bool>("CanApproveVoidLine")
                    .HasColumnType("INTEGER");

                b.Property<bool>("CanApproveVoidPayment")
                    .HasColumnType("INTEGER");

                b.Property<bool>("CanApproveVoidTransaction")
                    .HasColumnType("INTEGER");

                b.Property<string>("Drawer")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("Password")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Role and Status are ints stored as INTEGER.
                b.Property<int>("Role")
                    .HasColumnType("INTEGER");

                b.Property<string>("SalesProfile")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<int>("Status")
                    .HasColumnType("INTEGER");

                // Store is required and references Stores with Restrict, so a store with staff
                // cannot be deleted.
                b.Property<string>("Store")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("Store");

                b.ToTable("Staff", (string)null);
            });

        // Operations held for later processing.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.StagedOperation", b =>
            {
                // SQLite assigns the INTEGER Id.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<decimal>("Amount")
                    .HasColumnType("TEXT");

                // ClientKey is a Guid with a unique index, so the same key cannot be stored twice.
                b.Property<Guid>("ClientKey")
                    .HasColumnType("TEXT");

                b.Property<bool>("JobOverdue")
                    .HasColumnType("INTEGER");

                b.Property<string>("JobQueueStatus")
                    .IsRequired()
                    .HasMaxLength(30)
                    .HasColumnType("TEXT");

                b.Property<string>("Kind")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // LastError is required and capped at 2048 characters in the model.
                b.Property<string>("LastError")
                    .IsRequired()
                    .HasMaxLength(2048)
                    .HasColumnType("TEXT");

                b.Property<string>("Operation")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Outcome")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // ProcessedAtUtc is nullable while RequestedAtUtc is not.
                b.Property<DateTime?>("ProcessedAtUtc")
                    .HasColumnType("TEXT");

                b.Property<string>("Reference")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("ReportedOutcome")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<DateTime>("RequestedAtUtc")
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("ClientKey")
                    .IsUnique();

                b.ToTable("StagedOperations", (string)null);
            });

        // Keyed by a 20-character Id. Drawer, PosDevice, SalesProfile, Shift, Staff and
        // SuspendedSale reference it through relationships near the end, and each except
        // SuspendedSale uses Restrict: deleting a store that still has a drawer or staff row
        // fails, while a store with only suspended sales is deleted with those sales and, through
        // their cascade, their lines.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Store", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Address")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("TEXT");

                b.Property<bool>("BlockCloseOnDiscrepancy")
                    .HasColumnType("INTEGER");

                b.Property<string>("City")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<bool>("CountAtCloseOut")
                    .HasColumnType("INTEGER");

                b.Property<bool>("CountAtStart")
                    .HasColumnType("INTEGER");

                b.Property<bool>("DiscrepancyReasonCodeMandatory")
                    .HasColumnType("INTEGER");

                b.Property<string>("EmailTemplateCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<bool>("EnableDayEndReconciliation")
                    .HasColumnType("INTEGER");

                b.Property<string>("FooterNote")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("LocationCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // MaxNumberLength and TillSequenceLength are ints with no range in the model.
                b.Property<int>("MaxNumberLength")
                    .HasColumnType("INTEGER");

                // MaxReturnAmount and ReturnPeriodDays are nullable, so either can be left unset
                // rather than zero.
                b.Property<decimal?>("MaxReturnAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // OverShortTolerance is a decimal declared TEXT.
                b.Property<decimal>("OverShortTolerance")
                    .HasColumnType("TEXT");

                b.Property<string>("PosCashAccount")
                    .HasColumnType("TEXT");

                b.Property<string>("PosCustomerProfile")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("ReceiptDateFormat")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("ReceiptTimeFormat")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<int?>("ReturnPeriodDays")
                    .HasColumnType("INTEGER");

                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("State")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<bool>("SuspendedSalesInvoice")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<bool>("TaxLiable")
                    .HasColumnType("INTEGER");

                // The Till format columns are required strings; two are capped at 50 characters
                // and the others have no cap.
                b.Property<string>("TillReceiptNoFormat")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("TillReturnReceiptNoFormat")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<int>("TillSequenceLength")
                    .HasColumnType("INTEGER");

                b.Property<string>("TillShiftNoFormat")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("TillSuspendNoFormat")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("TillTransactionNoFormat")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // UnitOfMeasure here is a bool flag, not a code as on the line entities.
                b.Property<bool>("UnitOfMeasure")
                    .HasColumnType("INTEGER");

                b.Property<string>("Zip")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.ToTable("Stores", (string)null);
            });

        // One row per StoreId and LocationCode pair, with a required LocationName.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreFulfillmentLocation", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("LocationCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("LocationName")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // No relationship to Store is configured, so rows are matched to stores by value.
                b.HasKey("StoreId", "LocationCode");

                b.ToTable("StoreFulfillmentLocations", (string)null);
            });

        // Keyed by StoreId and ToCurrency.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreMultiCurrency", b =>
            {
                b.Property<string>("StoreId")
                    .HasColumnType("TEXT");

                b.Property<string>("ToCurrency")
                    .HasColumnType("TEXT");

                // ExchangeRate is declared TEXT, while ExchangeRateAmount and ExchangeRateLcy are
                // decimal(18,5).
                b.Property<decimal>("ExchangeRate")
                    .HasColumnType("TEXT");

                b.Property<decimal>("ExchangeRateAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("ExchangeRateLcy")
                    .HasColumnType("decimal(18,5)");

                // FromCurrency is required but not part of the key, so one store cannot hold two
                // source currencies for the same ToCurrency.
                b.Property<string>("FromCurrency")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("StoreId", "ToCurrency");

                b.ToTable("StoreMultiCurrencies", (string)null);
            });

        // Per-store payment method settings.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.StorePaymentMethod", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethodCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<bool>("AllowForAddToDrawer")
                    .HasColumnType("INTEGER");

                b.Property<bool>("AllowForClosingAmount")
                    .HasColumnType("INTEGER");

                b.Property<bool>("AllowForRemoveFromDrawer")
                    .HasColumnType("INTEGER");

                b.Property<bool>("AllowForStartingAmount")
                    .HasColumnType("INTEGER");

                // AllowForTenderDiscount, CountingDiffGLAccount, SurchargeGLAccount and
                // SurchargeItem appear only here, not on PaymentMethod.
                b.Property<bool>("AllowForTenderDiscount")
                    .HasColumnType("INTEGER");

                b.Property<bool>("AllowReturn")
                    .HasColumnType("INTEGER");

                b.Property<string>("BalAccNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("BalAccType")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("ChangeTenderCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("CommentPromptCaption")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("CountingDiffGLAccount")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<bool>("CountingRequired")
                    .HasColumnType("INTEGER");

                // Currency is optional and capped at 10 characters here, while
                // PaymentMethod.Currency is required with no cap.
                b.Property<string>("Currency")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("DefaultFunction")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<bool>("EnableBankDrop")
                    .HasColumnType("INTEGER");

                b.Property<bool>("EnableSafeDrop")
                    .HasColumnType("INTEGER");

                b.Property<decimal>("MaximumOvertender")
                    .HasColumnType("decimal(18,5)");

                b.Property<bool>("OpenCashDrawer")
                    .HasColumnType("INTEGER");

                b.Property<int>("Overtender")
                    .HasColumnType("INTEGER");

                b.Property<bool>("RequireComment")
                    .HasColumnType("INTEGER");

                b.Property<bool>("StoreCredit")
                    .HasColumnType("INTEGER");

                b.Property<string>("SurchargeGLAccount")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("SurchargeItem")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<decimal>("SurchargePct")
                    .HasColumnType("decimal(18,5)");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // Keyed by StoreId then PaymentMethodCode.
                b.HasKey("StoreId", "PaymentMethodCode");

                // PaymentMethodCode is second in the key, so the key's index cannot serve lookups
                // by method across stores; this index does.
                b.HasIndex("PaymentMethodCode");

                b.HasIndex("StoreId");

                b.ToTable("StorePaymentMethods", (string)null);
            });

        // Suspended sales keyed by a 50-character SuspendId.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                b.Property<string>("SuspendId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<decimal>("AmountInclTax")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("Comment")
                    .HasMaxLength(250)
                    .HasColumnType("TEXT");

                b.Property<string>("CustomerName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("CustomerNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("DocumentNo")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // ExpiresAt is a required DateTime with its own index below.
                b.Property<DateTime>("ExpiresAt")
                    .HasColumnType("TEXT");

                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<int>("LineCount")
                    .HasColumnType("INTEGER");

                b.Property<string>("OriginalDeviceId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<int>("OriginalStaffId")
                    .HasColumnType("INTEGER");

                // PushedToRemote has a database default of false and is marked
                // ValueGeneratedOnAdd. Because false is also the CLR default for bool, EF leaves
                // the column out of the INSERT when the property is false and the database
                // supplies false; true is written as given.
                b.Property<bool>("PushedToRemote")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasDefaultValue(false);

                b.Property<DateTime?>("RecalledAt")
                    .HasColumnType("TEXT");

                b.Property<int?>("RecalledByStaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("SalesPersonCode")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("SalesPersonName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // StaffNavigationId is the nullable foreign key of the optional Staff relationship
                // near the end; OriginalStaffId and RecalledByStaffId are plain ints with no
                // relationship.
                b.Property<int?>("StaffNavigationId")
                    .HasColumnType("INTEGER");

                b.Property<int>("Status")
                    .HasColumnType("INTEGER");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SuspendedAt")
                    .HasColumnType("TEXT");

                // SystemId is a non-nullable Guid here.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<decimal>("TransactionDiscountAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<int?>("TransactionDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");

                b.Property<decimal>("TransactionDiscountPct")
                    .HasColumnType("decimal(5,2)");

                b.Property<string>("TransactionDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("SuspendId");

                // The ExpiresAt index serves queries by expiry time, such as finding sales whose
                // ExpiresAt is before a given moment.
                b.HasIndex("ExpiresAt");

                // The unique index rejects a second suspended sale with the same IdempotencyKey,
                // so a retried save cannot add a duplicate.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();

                // The StaffNavigationId index backs the optional Staff relationship.
                b.HasIndex("StaffNavigationId");

                // Leading with StoreId, this index serves a store's suspended sales and those of
                // one store in one Status.
                b.HasIndex("StoreId", "Status");

                b.ToTable("SuspendedSales", (string)null);
            });

        // Lines of a SuspendedSale.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSaleLine", b =>
            {
                // SQLite assigns the INTEGER Id.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("ItemNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<decimal>("LineDiscountAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<int?>("LineDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");

                b.Property<decimal>("LineDiscountPct")
                    .HasColumnType("decimal(5,2)");

                b.Property<string>("LineDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");

                // QtyPerUom is a required decimal while UomPriceBasis below is the only nullable
                // decimal on the line.
                b.Property<decimal>("QtyPerUom")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("Quantity")
                    .HasColumnType("decimal(18,5)");

                // SuspendId is required and ties the line to its SuspendedSale through the
                // cascading relationship near the end.
                b.Property<string>("SuspendId")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<decimal>("TaxRate")
                    .HasColumnType("decimal(5,2)");

                b.Property<string>("UnitOfMeasure")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<decimal>("UnitPriceExclTax")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal?>("UomPriceBasis")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // The SuspendId index serves loading a sale's lines and the cascade delete that
                // removes them.
                b.HasIndex("SuspendId");

                b.ToTable("SuspendedSaleLines", (string)null);
            });

        // One row per EntityName, holding a cursor, a last error and two nullable UTC timestamps.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.SyncState", b =>
            {
                b.Property<string>("EntityName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("LastCursor")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("LastError")
                    .HasMaxLength(2000)
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("LastRunUtc")
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("LastSuccessUtc")
                    .HasColumnType("TEXT");

                // Status is an int stored as INTEGER. This entity has no SystemId or
                // SystemModifiedAt.
                b.Property<int>("Status")
                    .HasColumnType("INTEGER");

                b.HasKey("EntityName");

                b.ToTable("SyncStates", (string)null);
            });

        // Tiers keyed by Id together with DiscountName.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ThresholdTier", b =>
            {
                // Id has no ValueGeneratedOnAdd; EF does not generate values for a composite key's
                // columns by convention, so each row needs its Id set before saving, and the same
                // Id may repeat under different discount names.
                b.Property<int>("Id")
                    .HasColumnType("INTEGER");

                b.Property<string>("DiscountName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Amount is an int while DiscountValue is a decimal(18,5).
                b.Property<int>("Amount")
                    .HasColumnType("INTEGER");

                b.Property<string>("CalculationType")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<decimal>("DiscountValue")
                    .HasColumnType("decimal(18,5)");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Id", "DiscountName");

                b.ToTable("ThresholdTiers", (string)null);
            });

        // Keyed by a 20-character No.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.TransferOrder", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("AssignedUserId")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<bool>("DirectTransfer")
                    .HasColumnType("INTEGER");

                b.Property<string>("ExternalDocumentNo")
                    .IsRequired()
                    .HasMaxLength(35)
                    .HasColumnType("TEXT");

                // Id is an int column that is neither the key nor assigned by SQLite.
                b.Property<int>("Id")
                    .HasColumnType("INTEGER");

                b.Property<string>("InTransitCode")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("LastReceiptNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("LastShipmentNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // PostingDate, ReceiptDate and ShipmentDate are nullable DateTime columns.
                b.Property<DateTime?>("PostingDate")
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("ReceiptDate")
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("ShipmentDate")
                    .HasColumnType("TEXT");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("TransferFromCode")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("TransferToCode")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.HasKey("No");

                // The TransferFromCode and TransferToCode indexes are non-unique and serve lookups
                // by either location code.
                b.HasIndex("TransferFromCode");

                b.HasIndex("TransferToCode");

                b.ToTable("TransferOrders", (string)null);
            });

        // Keyed by DocumentNo then LineNo, so line numbers are unique within one document.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.TransferOrderLine", b =>
            {
                // No relationship to TransferOrder is configured; a line is tied to its order only
                // by DocumentNo matching TransferOrder.No.
                b.Property<string>("DocumentNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Id is a plain int, not the key.
                b.Property<int>("Id")
                    .HasColumnType("INTEGER");

                b.Property<string>("ItemNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // The six quantity columns are independent decimal(18,5) values; the model derives
                // none of them from the others.
                b.Property<decimal>("OutstandingQuantity")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("QtyToReceive")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("QtyToShip")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("Quantity")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("QuantityReceived")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("QuantityShipped")
                    .HasColumnType("decimal(18,5)");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("TransferFromCode")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("TransferToCode")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("UnitOfMeasureCode")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                // VariantCode is required here, while on most other entities it is optional.
                b.Property<string>("VariantCode")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.HasKey("DocumentNo", "LineNo");

                b.HasIndex("DocumentNo");

                b.ToTable("TransferOrderLines", (string)null);
            });

        // One row per UserId and StaffCode pair.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.UserStaffLink", b =>
            {
                b.Property<string>("UserId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<int>("StaffCode")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // A user can be linked to several staff codes and a staff code to several users; a
                // repeated pair fails on insert.
                b.HasKey("UserId", "StaffCode");

                b.ToTable("UserStaffLinks", (string)null);
            });

        // Keyed by ValidationPeriodId with a required description; it shares the key name and
        // length with ValidationPeriod, but no relationship joins the two.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ValidationListEntry", b =>
            {
                b.Property<string>("ValidationPeriodId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("ValidationPeriodId");

                b.ToTable("ValidationListEntries", (string)null);
            });

        // Keyed by ValidationPeriodId.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ValidationPeriod", b =>
            {
                b.Property<string>("ValidationPeriodId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // StartDate and EndDate are nullable DateTime values, while StartTime and EndTime
                // are required strings of up to 20 characters.
                b.Property<DateTime?>("EndDate")
                    .HasColumnType("TEXT");

                b.Property<string>("EndTime")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // The seven weekday columns are separate bools, each stored as 0 or 1.
                b.Property<bool>("Friday")
                    .HasColumnType("INTEGER");

                b.Property<bool>("Monday")
                    .HasColumnType("INTEGER");

                b.Property<bool>("Saturday")
                    .HasColumnType("INTEGER");

                b.Property<DateTime?>("StartDate")
                    .HasColumnType("TEXT");

                b.Property<string>("StartTime")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<bool>("Sunday")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<bool>("Thursday")
                    .HasColumnType("INTEGER");

                b.Property<bool>("Tuesday")
                    .HasColumnType("INTEGER");

                b.Property<string>("ValidityPeriod")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<bool>("Wednesday")
                    .HasColumnType("INTEGER");

                b.HasKey("ValidationPeriodId");

                b.ToTable("ValidationPeriods", (string)null);
            });

        // One row per VatBusPostingGroup and VatProdPostingGroup pair.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.VatSetup", b =>
            {
                b.Property<string>("VatBusPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("VatProdPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<string>("VatCalculationType")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("VatIdentifier")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // VatPct is declared decimal(5,2), a declared largest value of 999.99.
                b.Property<decimal>("VatPct")
                    .HasColumnType("decimal(5,2)");

                // VatBusPostingGroup comes first, so the key's index also serves lookups by that
                // column alone.
                b.HasKey("VatBusPostingGroup", "VatProdPostingGroup");

                b.ToTable("VatSetups", (string)null);
            });

        // SQLite assigns the INTEGER Id.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.VoidedTransaction", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<decimal>("AmountInclTax")
                    .HasColumnType("decimal(18,5)");

                b.Property<int>("ItemCount")
                    .HasColumnType("INTEGER");

                b.Property<string>("ReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("ReasonComment")
                    .HasMaxLength(250)
                    .HasColumnType("TEXT");

                b.Property<string>("ShiftId")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<DateTime>("VoidedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // ShiftId is required and indexed so a shift's voided transactions can be listed;
                // no relationship to Shift is configured.
                b.HasIndex("ShiftId");

                b.ToTable("VoidedTransactions", (string)null);
            });

        // From here on, blocks revisit entities declared above to add relationships. The principal
        // is named by string and its key is already declared, so HasForeignKey maps Drawer.Store
        // onto Store.Id. WithMany() with no argument means Store has no collection back to
        // drawers. No IsRequired makes the link optional, and Restrict blocks deleting a store
        // that drawers still reference.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict);

                // Registers StoreNavigation as this relationship's reference navigation; the later
                // Navigation calls do the same for their entities.
                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                // A required, cascading relationship: deleting an Item deletes its barcodes, and a
                // barcode cannot be saved without an ItemNo.
                b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                    .WithMany()
                    .HasForeignKey("ItemNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("ItemNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                // WithMany("Payments") names the collection on RetailTransaction, pairing it with
                // TransactionNavigation as the two ends of one relationship. Deleting transaction
                // T1 deletes every PaymentLine whose TransactionNo is T1.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Payments")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("TransactionNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
            {
                // Optional, like Drawer's: a device may have no store, and Restrict makes deleting
                // a store with devices fail.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Restrict);

                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
            {
                // Cascade pairs with the Lines collection on RetailTransaction, so deleting a
                // transaction removes its lines together with its payments.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("TransactionNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
            {
                // Required and Restrict: a profile must name an existing store, and that store
                // cannot be deleted while the profile exists.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                // A shift needs a Staff row whose Id equals its StaffId; Restrict makes deleting a
                // staff member with shifts fail.
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffId")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                // The second required link from Shift, again with Restrict, so both the staff
                // member and the store of a shift must stay while it exists.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("StaffNavigation");

                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliationLine", b =>
            {
                // Deleting a reconciliation header deletes its lines; each line must reference an
                // existing header.
                b.HasOne("BRARATIA.App.Data.Entities.ShiftReconciliation", "ShiftReconciliation")
                    .WithMany("Lines")
                    .HasForeignKey("ShiftReconciliationId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("ShiftReconciliation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                // Required and Restrict, like Shift's link to Store.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                // No OnDelete and no IsRequired: the link is optional through the nullable
                // StaffNavigationId, and EF's default delete behavior for an optional relationship
                // applies, which does not cascade.
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffNavigationId");

                // Unlike the other references to Store, this one cascades: deleting a store
                // deletes its suspended sales, and through the next cascade their lines. The
                // delete still fails if any Restrict reference to the store remains, such as a
                // drawer.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("StaffNavigation");

                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSaleLine", b =>
            {
                // Deleting a suspended sale deletes its lines; each line must reference an
                // existing sale.
                b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("SuspendId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("SuspendedSaleNavigation");
            });

        // These final blocks add the collection navigations on the principal side, matching the
        // names given to WithMany above, so each relationship is complete at both ends.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Navigation("Lines");

                b.Navigation("Payments");
            });

        // Lines here pairs with WithMany("Lines") on ShiftReconciliationLine.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                b.Navigation("Lines");
            });

        // Lines here pairs with WithMany("Lines") on SuspendedSaleLine.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                b.Navigation("Lines");
            });
    }
}
