/*
 * Adds a required SurchargePct decimal column to the PaymentLines table, and describes in
 * BuildTargetModel the whole entity model of BraratiaDbContext as it stands once that column
 * exists. Up runs when the migration is applied and Down when it is reverted, and Down removes
 * exactly what Up added. BuildTargetModel issues no SQL; EF Core's migrations machinery reads it
 * as this step's target model, so it has to match the entity classes, including the new
 * PaymentLine.SurchargePct property. The column types it records (INTEGER for bool, int and long,
 * TEXT for string, Guid and DateTime) are the SQLite provider's mappings. Relationships are
 * declared in a second group of Entity calls after every entity type has been described.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations;

/// <summary>
/// These attributes tie the migration to BraratiaDbContext and give it its identifier. Migrations are
/// applied in the order of their identifiers, so the timestamp prefix decides where this step runs
/// relative to the others.
/// </summary>
[DbContext(typeof(BraratiaDbContext))]
[Migration("20260920164326_AddSurchargePctToPaymentLine")]
/// <inheritdoc />
public class AddSurchargePctToPaymentLine : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // A NOT NULL column added to a table that already has rows needs a value for those rows,
        // and SQLite rejects ALTER TABLE ADD COLUMN with NOT NULL unless a non-null default is
        // given. The 0m default covers both. If PaymentLines holds three rows before Up, it holds
        // the same three rows afterwards, each with SurchargePct = 0, and only rows written later
        // carry other percentages. The decimal(18,5) type here matches the type that
        // BuildTargetModel records for the property.
        migrationBuilder.AddColumn<decimal>(
            name: "SurchargePct",
            table: "PaymentLines",
            type: "decimal(18,5)",
            nullable: false,
            defaultValue: 0m);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Reverting drops the column together with every percentage stored in it. Applying Up
        // again brings the column back with 0 on every row, not the values it held before. The
        // other PaymentLines columns, SurchargeAmount among them, are left as they were.
        migrationBuilder.DropColumn(
            name: "SurchargePct",
            table: "PaymentLines");
    }

    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
        // This annotation is model metadata only; it records which EF Core version built the model
        // and creates nothing in the database.
        modelBuilder
            .HasAnnotation("ProductVersion", "8.0.13");

        // Each Entity call names an entity type by its full CLR name and lists its mapped
        // properties, its key and its table. Calling Entity again later with the same name, as the
        // relationship section near the end does, configures this same entity type instead of
        // declaring a second one.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.AllPriceGroup", b =>
            {
                // HasMaxLength acts as metadata in this model. SQLite does not enforce a declared
                // length, and EF Core does not check MaxLength when saving, so a longer string is
                // stored whole unless the application limits it first. The same holds for every
                // HasMaxLength below. As the key column, PriceGroup is NOT NULL even though
                // IsRequired is not called on it.
                b.Property<string>("PriceGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // IsRequired makes the column NOT NULL. String properties without it, such as
                // Customer.Address further down, map to nullable columns and accept null.
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                b.Property<int>("PricingPriority")
                    .HasColumnType("INTEGER");
                // Guid? maps to a nullable TEXT column, so a row may have no SystemId.
                // LocalSetting, PaymentLine, RetailTransaction and a few other entities declare a
                // non-nullable Guid instead.
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                // The SQLite provider keeps DateTime values as TEXT. The property is not nullable,
                // so the column always holds a value; a row saved without setting it stores the
                // CLR default DateTime rather than null.
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("PriceGroup");
                b.ToTable("AllPriceGroups");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.CardType", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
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
                // bool maps to INTEGER, and SQLite stores false and true as 0 and 1, as it does
                // for every bool in this model.
                b.Property<bool>("IsActive")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // With a three-part key the same Code may appear under different stores or payment
                // methods; only the full (StoreId, PaymentMethodCode, Code) triple has to be
                // unique. The order of the key columns matters for lookups: a filter on StoreId,
                // or on StoreId and PaymentMethodCode, can use the key's index, but a filter on
                // Code alone cannot.
                b.HasKey("StoreId", "PaymentMethodCode", "Code");
                b.ToTable("CardTypes");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.CashDiscrepancyReason", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("AppliesTo")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // Codes are unique per store only, so two stores may each hold the same Code with
                // different AppliesTo, Blocked or Description values.
                b.HasKey("StoreId", "Code");
                b.ToTable("CashDiscrepancyReasons");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.CompanyLogo", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // A required TEXT column with no length set accepts a string of any size, but a
                // row cannot be saved with LogoBase64 null.
                b.Property<string>("LogoBase64")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                b.ToTable("CompanyLogos");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.CountryRegion", b =>
            {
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
                b.ToTable("CountryRegions");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Customer", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Address")
                    .HasColumnType("TEXT");
                // SQLite ignores the precision and scale in decimal(18,5). The type name gives the
                // column NUMERIC affinity, so the database neither limits the number of digits nor
                // rounds to five decimal places. Any rounding has to be done in code before
                // saving. The same applies to every decimal(18,5) column in this model.
                b.Property<decimal>("BalanceLcy")
                    .HasColumnType("decimal(18,5)");
                b.Property<string>("City")
                    .HasColumnType("TEXT");
                // No relationship ties this column to the CountryRegions table in this model, so
                // the database does not check that a customer's code exists there.
                b.Property<string>("CountryRegion")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");
                b.Property<string>("CustomerPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("CustomerPriceGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("CustomerTemplateCode")
                    .HasColumnType("TEXT");
                b.Property<string>("Email")
                    .HasColumnType("TEXT");
                b.Property<string>("GenBusPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // Unlike RetailTransaction's IdempotencyKey, this one is nullable and has no
                // unique index, so the database accepts nulls and repeated values here.
                b.Property<string>("IdempotencyKey")
                    .HasColumnType("TEXT");
                b.Property<string>("LocationCode")
                    .HasMaxLength(20)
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
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<string>("VatBusPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("VatRegistrationNo")
                    .HasColumnType("TEXT");
                // Customers are keyed on No alone, so a second insert with an existing No fails
                // with a primary-key violation and does not overwrite the first row.
                b.HasKey("No");
                b.ToTable("Customers");
            });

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
                b.Property<bool>("TaxRegistrationIdMandatory")
                    .HasColumnType("INTEGER");
                b.HasKey("Code");
                b.ToTable("CustomerTemplates");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Denomination", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");
                b.Property<string>("PaymentMethodCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");
                // A decimal as part of a key: denominations are told apart by their value within a
                // store and payment method. In .NET 5m and 5.00m compare equal, so EF Core treats
                // them as the same key value in its change tracker.
                b.Property<decimal>("PayValue")
                    .HasColumnType("decimal(18,5)");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // PayType is stored as a plain INTEGER, and nothing in this model limits the range
                // of values it may hold.
                b.Property<int>("PayType")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // For example, a store can hold one row for (StoreId, PaymentMethodCode, 10) and
                // another for (StoreId, PaymentMethodCode, 20). Adding a second row with value 10
                // for the same store and method is a key conflict.
                b.HasKey("StoreId", "PaymentMethodCode", "PayValue");
                b.ToTable("Denominations");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Discount", b =>
            {
                b.Property<string>("Discount2Type")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<string>("Name")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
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
                // DiscountValue is an int mapped to INTEGER, while Amounts and the percentage
                // columns of the same entity are decimal(18,5); no fractional part is stored for
                // it.
                b.Property<int>("DiscountValue")
                    .HasColumnType("INTEGER");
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
                b.Property<int>("MinimumQuantity")
                    .HasColumnType("INTEGER");
                b.Property<string>("PaymentMethod")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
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
                // Discounts are identified by the (Discount2Type, Name) pair. Name is a key part,
                // so it cannot be null even though IsRequired is not called on it.
                b.HasKey("Discount2Type", "Name");
                b.ToTable("Discounts");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.DiscountLinespart", b =>
            {
                b.Property<string>("Discount2Type")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<string>("DiscountName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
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
                // A four-part key: one row per item and code within a given discount, and the same
                // item may appear under several discounts.
                b.HasKey("Discount2Type", "DiscountName", "Itemno", "Code");
                // The key begins with Discount2Type, so a lookup by Itemno alone cannot use it.
                // This separate index lets such lookups seek instead of scanning the table.
                b.HasIndex("Itemno");
                b.ToTable("DiscountLinesparts");
            });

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
                // Store is the foreign key to Stores (see the relationship near the end). It is
                // nullable here, so a drawer may belong to no store.
                b.Property<string>("Store")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // EF Core indexes foreign-key columns by convention. This index supports finding a
                // store's drawers and the database's check of the Restrict rule when a store is
                // deleted.
                b.HasIndex("Store");
                b.ToTable("Drawers");
            });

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
                // Type is kept as INTEGER and, together with the (StoreId, ReasonCode) key, has no
                // constraint on its values in the database.
                b.Property<int>("Type")
                    .HasColumnType("INTEGER");
                // The key is the (StoreId, ReasonCode) pair. Neither column has a length set, and
                // as key parts both are NOT NULL.
                b.HasKey("StoreId", "ReasonCode");
                b.ToTable("IncomeExpenseAccounts");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Item", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("BaseUnitOfMeasure")
                    .IsRequired()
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
                // This decimal is stored as TEXT, which is how the SQLite provider keeps decimals
                // by default, while Inventory and UnitPrice beside it use decimal(18,5) with
                // NUMERIC affinity. Raw SQL that sorts or compares a TEXT column compares strings,
                // so "10" comes before "9".
                b.Property<decimal>("ZaldarexQtyByLocation")
                    .HasColumnType("TEXT");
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
                // SQLite does not enforce (5,2) either, so a rate such as 12.345 keeps its three
                // decimals in the column unless code rounds it before saving.
                b.Property<decimal>("TaxRate")
                    .HasColumnType("decimal(5,2)");
                b.Property<decimal>("UnitPrice")
                    .HasColumnType("decimal(18,5)");
                b.HasKey("No");
                // This index supports lookups and ordering by Description. Like every index, it is
                // updated on each insert or change to an item.
                b.HasIndex("Description");
                b.ToTable("Items");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                // ValueGeneratedOnAdd on an INTEGER key means EF Core sends no Id on insert and
                // reads back the value SQLite assigns, so new rows get increasing integers.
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
                // This index is not unique, so the database allows the same Barcode on several
                // rows. A lookup by barcode may return more than one item, unit or variant.
                b.HasIndex("Barcode");
                // This index covers ItemNo, the foreign key to Items, and serves queries for an
                // item's barcodes and the cascade delete declared further down.
                b.HasIndex("ItemNo");
                b.ToTable("ItemBarcodes");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemUnitOfMeasure", b =>
            {
                b.Property<string>("ItemNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Code")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");
                b.Property<decimal>("QtyPerUnitOfMeasure")
                    .HasColumnType("decimal(18,5)");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // One row per unit code per item. This model declares no relationship to Items, so
                // the database does not check that ItemNo exists.
                b.HasKey("ItemNo", "Code");
                b.ToTable("ItemUnitsOfMeasure");
            });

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
                // One row per variant code per item. As with units of measure, no foreign key to
                // Items is declared.
                b.HasKey("ItemNo", "Code");
                b.ToTable("ItemVariants");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalDrawerEntry", b =>
            {
                // A surrogate key assigned by SQLite on insert. Nothing in the model makes any
                // other column of a drawer entry unique, including IdempotencyKey.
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
                // PostingDate and PostingTime are strings, not DateTime. Their order in SQL is
                // plain text order and depends on the format the writing code uses.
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
                // StaffId is a plain int here; no relationship to Staff is declared for drawer
                // entries, so the value is not checked against that table.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");
                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // A plain 0/1 flag. No index covers it, so selecting entries by it scans the
                // table.
                b.Property<bool>("SyncedToBC")
                    .HasColumnType("INTEGER");
                b.HasKey("Id");
                b.ToTable("LocalDrawerEntries");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalSetting", b =>
            {
                b.Property<string>("Key")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // This SystemId is a non-nullable Guid, unlike the Guid? of most entities, so
                // every setting row must hold one.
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
                b.ToTable("LocalSettings");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.NumberCounter", b =>
            {
                b.Property<string>("DeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<int>("CounterType")
                    .HasColumnType("INTEGER");
                // long maps to INTEGER, which SQLite stores as up to a 64-bit signed integer, so
                // the full long range fits without loss.
                b.Property<long>("BlockCeiling")
                    .HasColumnType("INTEGER");
                b.Property<long>("LastValue")
                    .HasColumnType("INTEGER");
                b.Property<string>("Prefix")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<DateTime>("UpdatedAt")
                    .HasColumnType("TEXT");
                // Each device holds at most one counter per CounterType. Two rows for the same
                // device and type are a key conflict.
                b.HasKey("DeviceId", "CounterType");
                b.ToTable("NumberCounters");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                // Payment lines use a SQLite-assigned surrogate key, and LineNo is an ordinary
                // column, so the database does not stop two lines of one transaction from sharing
                // a LineNo.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<decimal>("AmountApplied")
                    .HasColumnType("decimal(18,5)");
                b.Property<decimal>("AmountTendered")
                    .HasColumnType("decimal(18,5)");
                b.Property<decimal>("ChangeGiven")
                    .HasColumnType("decimal(18,5)");
                // ExchangeRate is stored as TEXT rather than decimal(18,5), so its value is kept
                // as the string the provider writes.
                b.Property<decimal>("ExchangeRate")
                    .HasColumnType("TEXT");
                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");
                b.Property<string>("PaymentCurrency")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<string>("PaymentMethodCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // SurchargeAmount was already part of the model before this step; Up leaves it
                // untouched.
                b.Property<decimal>("SurchargeAmount")
                    .HasColumnType("decimal(18,5)");
                // The property that Up adds. It is non-nullable decimal(18,5) here, as in the
                // AddColumn call, and a line saved without setting it stores 0. PaymentMethod and
                // StorePaymentMethod carry a SurchargePct of the same type.
                b.Property<decimal>("SurchargePct")
                    .HasColumnType("decimal(18,5)");
                // Non-nullable Guid: every payment line stores a SystemId.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<decimal>("TenderDiscount")
                    .HasColumnType("decimal(18,5)");
                b.Property<string>("TransactionNo")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // EF Core indexes the TransactionNo foreign key by convention. It serves loading a
                // transaction's payments and the cascade delete from RetailTransactions.
                b.HasIndex("TransactionNo");
                b.ToTable("PaymentLines");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentMethod", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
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
                b.Property<decimal>("MaximumOvertender")
                    .HasColumnType("decimal(18,5)");
                b.Property<bool>("OpenCashDrawer")
                    .HasColumnType("INTEGER");
                // Overtender is stored as a plain INTEGER alongside the decimal MaximumOvertender.
                b.Property<int>("Overtender")
                    .HasColumnType("INTEGER");
                b.Property<bool>("RequireComment")
                    .HasColumnType("INTEGER");
                b.Property<bool>("StoreCredit")
                    .HasColumnType("INTEGER");
                // The same column name and decimal(18,5) type as the one Up adds to PaymentLines.
                b.Property<decimal>("SurchargePct")
                    .HasColumnType("decimal(18,5)");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // Payment methods are keyed on Code alone. QuickCash rows refer to this key
                // through a Restrict relationship declared further down.
                b.HasKey("Code");
                b.ToTable("PaymentMethods");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.PosAdministration", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<string>("CardPayment")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("CashPayment")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<bool>("CloseItemListOnSelect")
                    .HasColumnType("INTEGER");
                b.Property<bool>("DeletePayment")
                    .HasColumnType("INTEGER");
                b.Property<bool>("EnableCustomer")
                    .HasColumnType("INTEGER");
                b.Property<bool>("ManualUnitPrice")
                    .HasColumnType("INTEGER");
                b.Property<bool>("MultiCurrencyPayments")
                    .HasColumnType("INTEGER");
                b.Property<bool>("OpenDrawerWithoutSale")
                    .HasColumnType("INTEGER");
                b.Property<string>("ReasonCodeNegAdjustment")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<bool>("RequireVoidReason")
                    .HasColumnType("INTEGER");
                b.Property<string>("SalesPostingMethod")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<string>("SelectedCashPayment")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<bool>("ShowExactMethods")
                    .HasColumnType("INTEGER");
                b.Property<bool>("StockoutWarningAtPos")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // PosAdministration is keyed on a single Code string, and the rest of the row
                // holds flags and codes kept as INTEGER and TEXT.
                b.HasKey("Code");
                b.ToTable("PosAdministrations");
            });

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
                // StoreId is nullable, so a device may be saved without a store. It is the foreign
                // key of an optional relationship declared further down.
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("DeviceId");
                // Created by convention for the StoreId foreign key.
                b.HasIndex("StoreId");
                b.ToTable("PosDevices");
            });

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
                // PosUser rows are keyed by UserName. Both email columns are nullable, so a user
                // row may hold neither.
                b.HasKey("UserName");
                b.ToTable("PosUsers");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.PosUserSetup", b =>
            {
                b.Property<string>("UserId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // A nullable string with no relationship declared for it, so the database does not
                // check it against PosDevices.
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
                // One setup row per UserId.
                b.HasKey("UserId");
                b.ToTable("PosUserSetups");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Price", b =>
            {
                b.Property<string>("PriceListCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");
                // AssetNo and AssetType are required, while SourceNo, CurrencyCode, Status and the
                // two dates may be null.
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
                // EndingDate and StartingDate are nullable, so a price row can have no date bounds
                // at all.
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
                b.Property<string>("UnitOfMeasureCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");
                b.Property<decimal>("UnitPrice")
                    .HasColumnType("decimal(18,5)");
                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // A price row is identified by its price list and LineNo. LineNo has no generation
                // configured, so the writing code must supply a value that is unique within the
                // list.
                b.HasKey("PriceListCode", "LineNo");
                // The key begins with PriceListCode, so lookups by AssetNo alone need this
                // separate index.
                b.HasIndex("AssetNo");
                b.ToTable("Prices");
            });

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
                // One row per (PriceGroup, DiscountName) pair: a price group can list many
                // discounts, but each only once.
                b.HasKey("PriceGroup", "DiscountName");
                b.ToTable("PriceGroupDiscounts");
            });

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
                // One row per (PriceGroup, StoreId) pair. These two key columns are declared with
                // length 100, unlike the 20 of PriceGroup on AllPriceGroup; SQLite enforces
                // neither length.
                b.HasKey("PriceGroup", "StoreId");
                b.ToTable("PriceGroupStores");
            });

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
                b.HasKey("PricingPriorityName");
                // Passing null as the schema keeps the default schema. SQLite has no schemas, so
                // only the table name PricingPriorities takes effect.
                b.ToTable("PricingPriorities", (string)null);
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<bool>("Active")
                    .HasColumnType("INTEGER");
                b.Property<decimal>("Amount")
                    .HasColumnType("decimal(18,5)");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<string>("PaymentMethodCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // SortOrder is an ordinary INTEGER with no uniqueness, so two buttons may share a
                // value.
                b.Property<int>("SortOrder")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // An index on the required foreign key to PaymentMethods, used when quick-cash
                // buttons are loaded by method and when a payment method is deleted under
                // Restrict.
                b.HasIndex("PaymentMethodCode");
                b.ToTable("QuickCashButtons");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Reason", b =>
            {
                // ValueGeneratedOnAdd with HasDefaultValue means that when Store is left at its
                // CLR default of null, EF Core omits the column on insert and the database applies
                // the column default. A Reason saved without a store therefore still gets a key
                // value.
                b.Property<string>("Store")
                    .ValueGeneratedOnAdd()
                    .HasDefaultValue("")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<bool>("Active")
                    .HasColumnType("INTEGER");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // Purpose and Type are plain INTEGER columns, and the database places no limit on
                // their values.
                b.Property<int>("Purpose")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<int>("Type")
                    .HasColumnType("INTEGER");
                // Codes are unique within a store value; the same Code may exist for several
                // stores.
                b.HasKey("Store", "Code");
                b.ToTable("Reasons");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ReconciliationConfig", b =>
            {
                // An int key assigned by SQLite on insert, so the table may hold several
                // configuration rows, each with its own No.
                b.Property<int>("No")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<decimal>("AmountRoundingPrecision")
                    .HasColumnType("TEXT");
                b.Property<bool>("BlockCloseOnDiscrepancy")
                    .HasColumnType("INTEGER");
                b.Property<bool>("DiscrepancyReasonCodeMandatory")
                    .HasColumnType("INTEGER");
                b.Property<bool>("EnableDayEndReconciliation")
                    .HasColumnType("INTEGER");
                // OverShortTolerance and the two rounding precisions are decimals stored as TEXT
                // rather than decimal(18,5).
                b.Property<decimal>("OverShortTolerance")
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<decimal>("UnitAmountRoundingPrecision")
                    .HasColumnType("TEXT");
                b.HasKey("No");
                b.ToTable("ReconciliationConfigs");
            });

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
                // One enrollment row per StoreId, and StoreName is nullable.
                b.HasKey("StoreId");
                b.ToTable("ReconciliationStoreEnrollments");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<decimal>("AmountExclTax")
                    .HasColumnType("decimal(18,5)");
                b.Property<decimal>("AmountInclTax")
                    .HasColumnType("decimal(18,5)");
                // BcPostedStatus is a 0/1 flag and BcSyncedAt is a nullable date. The model does
                // not tie them together, so any combination of values can be stored.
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
                // DocumentType and PosStatus are ints stored as INTEGER, with no constraint on
                // their values.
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
                // PaymentDiscountPct uses decimal(5,2), which SQLite does not enforce, so more
                // than two decimals can be stored if code passes them.
                b.Property<decimal>("PaymentDiscountPct")
                    .HasColumnType("decimal(5,2)");
                b.Property<int>("PosStatus")
                    .HasColumnType("INTEGER");
                // Non-nullable DateTime stored as TEXT by the SQLite provider.
                b.Property<DateTime>("PostingDateTime")
                    .HasColumnType("TEXT");
                b.Property<string>("ReceiptEmailAddress")
                    .HasMaxLength(80)
                    .HasColumnType("TEXT");
                // ReceiptNo is required but has no length or index, so lookups by receipt number
                // scan the table.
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
                // A nullable int: null means no override staff id is recorded. No relationship to
                // Staff is declared for it.
                b.Property<int?>("TransactionDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");
                b.Property<string>("TransactionDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.HasKey("No");
                // An index on a nullable column. Queries that filter or sort by BcSyncedAt,
                // including those selecting rows where it is null, can seek through the index
                // instead of scanning.
                b.HasIndex("BcSyncedAt");
                // A unique index: inserting a second transaction with an IdempotencyKey already
                // present fails with a constraint error instead of creating a second row. The key
                // is required, so every transaction must carry one.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();
                // Supports finding transactions by OriginalReceiptNo. The column is nullable, and
                // every row with null shares the same index entry value.
                b.HasIndex("OriginalReceiptNo");
                b.ToTable("RetailTransactions");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
            {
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
                // OriginalLineNo is nullable, so a line may refer to no original line number.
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
                // Voided is stored as 0/1, with VoidReasonCode and VoidReasonComment nullable
                // beside it.
                b.Property<bool>("Voided")
                    .HasColumnType("INTEGER");
                b.HasKey("Id");
                // Created by convention for the required TransactionNo foreign key to
                // RetailTransactions.
                b.HasIndex("TransactionNo");
                b.ToTable("RetailTransactionLines");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesPerson", b =>
            {
                // Code is the key with no length set. As a key part it is NOT NULL, although
                // IsRequired is not called on it.
                b.Property<string>("Code")
                    .HasColumnType("TEXT");
                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");
                // A decimal stored as TEXT, like ExchangeRate on PaymentLine.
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
                b.ToTable("SalesPersons");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
            {
                b.Property<string>("ProfileId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // Drawer is a required string here, but no relationship ties it to Drawers, so the
                // database does not check the value.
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
                b.Property<string>("Store")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("ProfileId");
                // An index on the required Store foreign key to Stores.
                b.HasIndex("Store");
                b.ToTable("SalesProfiles");
            });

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
                // One rule per SecurityOperation, holding a single required SecurityRole.
                b.HasKey("SecurityOperation");
                b.ToTable("SecurityRules");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.SenderLog", b =>
            {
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
                b.Property<string>("ErrorText")
                    .HasMaxLength(500)
                    .HasColumnType("TEXT");
                // HttpStatus is nullable, so an attempt can be logged with no status code.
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
                // RequestPayload is nullable TEXT with no length limit, so a whole request body
                // can be stored in it.
                b.Property<string>("RequestPayload")
                    .HasColumnType("TEXT");
                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // This index is not unique, so several attempts with the same ClientKey can be
                // logged as separate rows and read back together.
                b.HasIndex("ClientKey");
                b.ToTable("SenderLogs");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                b.Property<string>("ShiftId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<string>("BcShiftCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // ClosingAmount is decimal? and EndDateTime is DateTime?, so both may be null
                // while StartingAmount and StartDateTime must always hold values.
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
                // An index on the StoreId foreign key, which the Restrict relationship to Stores
                // uses.
                b.HasIndex("StoreId");
                // A composite index. By SQLite's leftmost-prefix rule, filters on StaffId alone or
                // on StaffId and Status can use it, but a filter on Status alone cannot.
                b.HasIndex("StaffId", "Status");
                b.ToTable("Shifts");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                // For a Guid key marked ValueGeneratedOnAdd, EF Core creates the value itself when
                // the entity is added, not the database.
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
                // TotalVariance is a decimal stored as TEXT. The model does not link it to the
                // Variance values of the lines, so any sum is up to the writing code.
                b.Property<decimal>("TotalVariance")
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                b.ToTable("ShiftReconciliations");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliationLine", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("TEXT");
                b.Property<string>("Comment")
                    .HasColumnType("TEXT");
                b.Property<decimal>("DeclaredAmount")
                    .HasColumnType("TEXT");
                b.Property<decimal>("ExpectedAmount")
                    .HasColumnType("TEXT");
                b.Property<string>("PaymentMethodCode")
                    .IsRequired()
                    .HasColumnType("TEXT");
                // The foreign key to ShiftReconciliation. It is a non-nullable Guid, so every line
                // belongs to one reconciliation.
                b.Property<Guid>("ShiftReconciliationId")
                    .HasColumnType("TEXT");
                b.Property<decimal>("Variance")
                    .HasColumnType("TEXT");
                b.Property<string>("VarianceReasonCode")
                    .HasColumnType("TEXT");
                b.Property<bool>("WithinTolerance")
                    .HasColumnType("INTEGER");
                b.HasKey("Id");
                // Created by convention for the ShiftReconciliationId foreign key.
                b.HasIndex("ShiftReconciliationId");
                b.ToTable("ShiftReconciliationLines");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ShipToAddress", b =>
            {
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
                // A SQLite-assigned surrogate key. The business identity is enforced by the unique
                // index below.
                b.HasKey("Id");
                b.HasIndex("CustomerNo");
                // A customer cannot have two ship-to addresses with the same Code. For example,
                // (C1, MAIN) and (C2, MAIN) can coexist, but a second (C1, MAIN) fails on insert.
                b.HasIndex("CustomerNo", "Code")
                    .IsUnique();
                b.ToTable("ShipToAddresses");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                // An int key assigned by SQLite. Shifts refer to it through StaffId, and that
                // relationship blocks deleting a staff row while shifts still point at it.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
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
                // Role and Status are INTEGER columns, and the database places no limit on their
                // values.
                b.Property<int>("Role")
                    .HasColumnType("INTEGER");
                b.Property<string>("SalesProfile")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<int>("Status")
                    .HasColumnType("INTEGER");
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
                b.ToTable("Staff");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.StagedOperation", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<decimal>("Amount")
                    .HasColumnType("TEXT");
                // ClientKey is a non-nullable Guid, so every staged operation carries one.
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
                // A unique index: a second StagedOperation with an existing ClientKey fails on
                // insert instead of being staged twice.
                b.HasIndex("ClientKey")
                    .IsUnique();
                b.ToTable("StagedOperations");
            });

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
                // MaxNumberLength and TillSequenceLength are plain INTEGER columns, and nothing in
                // the model checks their ranges.
                b.Property<int>("MaxNumberLength")
                    .HasColumnType("INTEGER");
                // MaxReturnAmount is nullable, so a store may have no value set; the model gives
                // null no further meaning.
                b.Property<decimal?>("MaxReturnAmount")
                    .HasColumnType("decimal(18,5)");
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // OverShortTolerance is a decimal stored as TEXT, like the field of the same name
                // on ReconciliationConfig.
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
                // ReturnPeriodDays is nullable for the same reason: a store may have no value set.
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
                b.Property<bool>("UnitOfMeasure")
                    .HasColumnType("INTEGER");
                b.Property<string>("Zip")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // Store Id is the principal key that Drawer, PosDevice, SalesProfile, Shift, Staff
                // and SuspendedSale refer to in the relationship section below.
                b.HasKey("Id");
                b.ToTable("Stores");
            });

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
                // One row per (StoreId, LocationCode) pair, so a store can list several
                // fulfillment locations, each only once.
                b.HasKey("StoreId", "LocationCode");
                b.ToTable("StoreFulfillmentLocations");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreMultiCurrency", b =>
            {
                b.Property<string>("StoreId")
                    .HasColumnType("TEXT");
                b.Property<string>("ToCurrency")
                    .HasColumnType("TEXT");
                // ExchangeRate is stored as TEXT, while ExchangeRateAmount and ExchangeRateLcy
                // beside it use decimal(18,5).
                b.Property<decimal>("ExchangeRate")
                    .HasColumnType("TEXT");
                b.Property<decimal>("ExchangeRateAmount")
                    .HasColumnType("decimal(18,5)");
                b.Property<decimal>("ExchangeRateLcy")
                    .HasColumnType("decimal(18,5)");
                b.Property<string>("FromCurrency")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // One rate row per store and target currency. FromCurrency is not part of the key,
                // so a store cannot hold two rows for the same ToCurrency with different source
                // currencies.
                b.HasKey("StoreId", "ToCurrency");
                b.ToTable("StoreMultiCurrencies");
            });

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
                // Per-store settings for a payment method: the same code can carry different flags
                // and accounts in each store.
                b.HasKey("StoreId", "PaymentMethodCode");
                // The key begins with StoreId, so this index serves lookups by PaymentMethodCode
                // across all stores.
                b.HasIndex("PaymentMethodCode");
                b.HasIndex("StoreId");
                // A null schema here, as for PricingPriorities, which keeps the default schema.
                b.ToTable("StorePaymentMethods", (string)null);
            });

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
                // HasDefaultValue(false) together with ValueGeneratedOnAdd means EF Core omits the
                // column on insert when the property is false and lets the database default supply
                // it. Because that default is also false, the stored value matches the property
                // either way.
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
                // declared below. It sits apart from OriginalStaffId and RecalledByStaffId, which
                // have no relationship.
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
                // Supports queries that filter or sort suspended sales by ExpiresAt.
                b.HasIndex("ExpiresAt");
                // As on RetailTransaction, a second suspended sale with an existing IdempotencyKey
                // fails on insert.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();
                b.HasIndex("StaffNavigationId");
                // A composite index for filters on StoreId, or on StoreId and Status. It also
                // serves the StoreId foreign key, so no separate StoreId index is declared.
                b.HasIndex("StoreId", "Status");
                b.ToTable("SuspendedSales");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSaleLine", b =>
            {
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
                b.Property<decimal>("QtyPerUom")
                    .HasColumnType("decimal(18,5)");
                b.Property<decimal>("Quantity")
                    .HasColumnType("decimal(18,5)");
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
                // UomPriceBasis is the only nullable decimal on the line; QtyPerUom and
                // UnitPriceExclTax must always hold values.
                b.Property<decimal?>("UomPriceBasis")
                    .HasColumnType("decimal(18,5)");
                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // Created by convention for the required SuspendId foreign key.
                b.HasIndex("SuspendId");
                b.ToTable("SuspendedSaleLines");
            });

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
                b.Property<int>("Status")
                    .HasColumnType("INTEGER");
                // One row per EntityName. This entity has no SystemId or SystemModifiedAt, unlike
                // most of the others.
                b.HasKey("EntityName");
                b.ToTable("SyncStates");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ThresholdTier", b =>
            {
                // Id is part of a composite key with no value generation, so EF Core stores
                // whatever value the code assigns, 0 included.
                b.Property<int>("Id")
                    .HasColumnType("INTEGER");
                b.Property<string>("DiscountName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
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
                // A tier is identified by the (Id, DiscountName) pair, so the same Id can repeat
                // under different discount names.
                b.HasKey("Id", "DiscountName");
                b.ToTable("ThresholdTiers");
            });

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
                // Id is an ordinary INTEGER column here; the key is No, so the database does not
                // require Id to be unique.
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
                // Separate indexes on TransferFromCode and TransferToCode support lookups by
                // either location.
                b.HasIndex("TransferFromCode");
                b.HasIndex("TransferToCode");
                b.ToTable("TransferOrders");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.TransferOrderLine", b =>
            {
                b.Property<string>("DocumentNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                b.Property<int>("Id")
                    .HasColumnType("INTEGER");
                b.Property<string>("ItemNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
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
                b.Property<string>("VariantCode")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");
                // One row per LineNo within a transfer order. No relationship to TransferOrders is
                // declared, so the database does not check DocumentNo against that table.
                b.HasKey("DocumentNo", "LineNo");
                b.HasIndex("DocumentNo");
                b.ToTable("TransferOrderLines");
            });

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
                // One row per (UserId, StaffCode) pair: a user may link to several staff codes,
                // and a staff code to several users, but each pair only once.
                b.HasKey("UserId", "StaffCode");
                b.ToTable("UserStaffLinks");
            });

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
                b.ToTable("ValidationListEntries");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ValidationPeriod", b =>
            {
                b.Property<string>("ValidationPeriodId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                b.Property<DateTime?>("EndDate")
                    .HasColumnType("TEXT");
                // StartTime and EndTime are strings, while StartDate and EndDate are DateTime?.
                // The seven weekday flags are separate 0/1 columns.
                b.Property<string>("EndTime")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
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
                b.ToTable("ValidationPeriods");
            });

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
                // VatPct is decimal(5,2), which SQLite does not enforce either.
                b.Property<decimal>("VatPct")
                    .HasColumnType("decimal(5,2)");
                // One VAT setup per combination of business and product posting group.
                b.HasKey("VatBusPostingGroup", "VatProdPostingGroup");
                b.ToTable("VatSetups");
            });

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
                // An index on ShiftId for finding a shift's voided transactions. No relationship
                // to Shifts is declared.
                b.HasIndex("ShiftId");
                b.ToTable("VoidedTransactions");
            });

        // This second Entity call for Drawer adds its relationship to the entity type already
        // described above.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
            {
                // An optional link from Drawer.Store to Stores. With Restrict, deleting a store
                // that drawers still reference is refused rather than cascading, so those drawers
                // must be moved or removed first.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict);
                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                // A required link from ItemBarcode.ItemNo to Items. With Cascade, deleting an item
                // also deletes its barcode rows, both in EF Core's tracked graph and through the
                // ON DELETE CASCADE constraint.
                b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                    .WithMany()
                    .HasForeignKey("ItemNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("ItemNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                // Each payment line must belong to a RetailTransaction, and the transaction
                // reaches its lines through its Payments collection. Deleting a transaction
                // deletes its payment lines, including their SurchargePct values.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Payments")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("TransactionNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
            {
                // An optional Restrict link, like Drawer's: a PosDevice may have no store, but a
                // store that devices still reference cannot be deleted.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Restrict);
                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
            {
                // Each quick-cash button needs an existing PaymentMethod. Restrict blocks deleting
                // a payment method that still has buttons.
                b.HasOne("BRARATIA.App.Data.Entities.PaymentMethod", "PaymentMethodNavigation")
                    .WithMany()
                    .HasForeignKey("PaymentMethodCode")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();
                b.Navigation("PaymentMethodNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
            {
                // The same cascade as for payments, through the Lines collection: deleting a
                // transaction deletes its lines.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("TransactionNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
            {
                // A required Restrict link: every sales profile needs an existing store, and a
                // store with profiles cannot be deleted.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();
                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                // Every shift must reference an existing staff row, and Restrict keeps that staff
                // row from being deleted while shifts still point at it.
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffId")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();
                // Shifts also block deleting their store. A store is deletable only once no shift,
                // staff row, sales profile, drawer or device references it.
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
                // Reconciliation lines cascade with their reconciliation: deleting a
                // ShiftReconciliation removes all of its lines.
                b.HasOne("BRARATIA.App.Data.Entities.ShiftReconciliation", "ShiftReconciliation")
                    .WithMany("Lines")
                    .HasForeignKey("ShiftReconciliationId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("ShiftReconciliation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                // Every staff row needs an existing store, and that store cannot be deleted while
                // staff rows refer to it.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();
                b.Navigation("StoreNavigation");
            });

        modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                // No delete behavior is named, so EF Core's default for an optional relationship
                // applies. The nullable StaffNavigationId is the foreign key.
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffNavigationId");
                // Unlike the store links above, this one cascades. Deleting a store would remove
                // its suspended sales and, through the next relationship, their lines; but the
                // Restrict links from staff, shifts and the others still block the delete while
                // any of those rows exist.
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
                // Suspended sale lines cascade with their suspended sale through the Lines
                // collection.
                b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("SuspendId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("SuspendedSaleNavigation");
            });

        // Declares the two collection navigations that are the inverse ends of the relationships
        // configured on RetailTransactionLine and PaymentLine above.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Navigation("Lines");
                b.Navigation("Payments");
            });

        // The inverse Lines collection of the ShiftReconciliationLine relationship.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                b.Navigation("Lines");
            });

        // The inverse Lines collection of the SuspendedSaleLine relationship.
        modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                b.Navigation("Lines");
            });
#pragma warning restore 612, 618
    }
}
