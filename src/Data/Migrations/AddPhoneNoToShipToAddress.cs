/*
 * Adds a nullable PhoneNo text column to the ShipToAddresses table on the way up and drops it on
 * the way down. It also records the entity model the database matches once that column exists. EF
 * Core runs Up when it applies the migration named in the Migration attribute and Down when it
 * rolls back past it, and the DbContext attribute binds the migration to BraratiaDbContext.
 * BuildTargetModel runs no SQL. It replays every entity, key, index and relationship by string
 * name so EF knows the model at this point in the history. Entity blocks come first; later blocks
 * reopen the same entity names to attach foreign keys and navigations.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using BRARATIA.App.Data;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260916051026_AddPhoneNoToShipToAddress")]
    public class AddPhoneNoToShipToAddress : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so SQLite can add it to a table that already holds rows:
            // each existing address simply reads NULL for PhoneNo, and no default value is needed.
            // With nullable set to false the existing rows would need a default to fill the new
            // column. The name, table and TEXT type here must stay in step with the PhoneNo entry
            // in the ShipToAddress block of BuildTargetModel, or the recorded model and the real
            // schema drift apart.
            migrationBuilder.AddColumn<string>(
                name: "PhoneNo",
                table: "ShipToAddresses",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up by removing the column. Any phone numbers written into ShipToAddresses
            // since Up ran are lost with it. Running Up again brings the column back empty, with
            // NULL in every row. Down names only the column and the table because the drop needs
            // nothing else. The type and nullability that Up used are not repeated here.
            migrationBuilder.DropColumn(
                name: "PhoneNo",
                table: "ShipToAddresses");
        }

        /// <summary>
        /// Describes the full model as it stands after Up, entity by entity, as metadata for EF.
        /// Nothing in this method touches the database, so editing a length, type or index here
        /// alone changes no table. Schema changes happen only through operations in Up and Down.
        /// Entities are named by string rather than by CLR type, so each string must equal the
        /// entity class's full name for EF to line the blocks up.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core product version string used to build this model as a model
            // annotation. It is metadata only. No table or column depends on it.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.13");

            // Each entity block follows one pattern: property definitions, then the key, then any
            // indexes, then the table name. Relationships are declared in later blocks that reopen
            // the entity. AllPriceGroup has a single-column key and no relationships.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.AllPriceGroup", b =>
            {
                // PriceGroup is the key, so EF treats it as non-nullable even though IsRequired is
                // not called. Key properties can never hold null. The 20-character limit is
                // recorded as model metadata.
                b.Property<string>("PriceGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                b.Property<int>("PricingPriority")
                    .HasColumnType("INTEGER");
                // Most entities carry this same pair: a nullable Guid SystemId stored as TEXT and
                // a non-nullable SystemModifiedAt stored as TEXT. Because SystemId is Guid?, a row
                // may exist without one. A few entities further down declare it as a plain Guid
                // instead, and those rows must always store a value.
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                // DateTime has no native column type in this store, so it is kept as TEXT.
                // SystemModifiedAt is non-nullable, so every AllPriceGroup row stores a timestamp.
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("PriceGroup");
                // Maps the entity to the plural table name. Changing this string here would not
                // rename the table in the database; only a migration operation does that.
                b.ToTable("AllPriceGroups");
            });

            // CardType rows are identified by three columns together, so the same Code can repeat
            // across stores and payment methods.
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
                b.Property<bool>("IsActive")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // Key order is StoreId, PaymentMethodCode, Code. For example, rows (S1, M1, C1)
                // and (S1, M2, C1) can both exist, but a second (S1, M1, C1) violates the primary
                // key. Because the key's index leads with StoreId, lookups that filter by StoreId,
                // or by StoreId and PaymentMethodCode, can use it.
                b.HasKey("StoreId", "PaymentMethodCode", "Code");
                b.ToTable("CardTypes");
            });

            // CashDiscrepancyReason carries a required StoreId, but its key is Code alone. A given
            // Code can therefore exist only once across all stores, not once per store.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CashDiscrepancyReason", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // AppliesTo and Description are required but have no maximum length, so EF records
                // no size limit for them.
                b.Property<string>("AppliesTo")
                    .IsRequired()
                    .HasColumnType("TEXT");
                // Bools map to INTEGER columns holding 0 or 1.
                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // The key is Code alone, so inserting the same Code with a different StoreId fails
                // on the primary key.
                b.HasKey("Code");
                b.ToTable("CashDiscrepancyReasons");
            });

            // CompanyLogo keeps image data as Base64 text keyed by a string Id of up to 50
            // characters.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CompanyLogo", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // LogoBase64 has no length limit. Base64 turns every 3 bytes into 4 characters, so
                // a 30,000-byte image becomes a 40,000-character value.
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

            // CountryRegion is a simple code-to-name lookup. The 10-character Code matches the
            // length declared for Customer.CountryRegion below.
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

            // Customer is keyed by No. Among its string properties only Name is required, so most
            // address and contact fields may be null.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Customer", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Address")
                    .HasColumnType("TEXT");
                // decimal(18,2) allows 18 digits in total, two of them after the point. The
                // largest value is 9,999,999,999,999,999.99, and a balance of 1234.5 is kept as
                // 1234.50 at this scale.
                b.Property<decimal>("BalanceLcy")
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("City")
                    .HasColumnType("TEXT");
                // No relationship block links Customer.CountryRegion to CountryRegion.Code, so the
                // database does not check that the code exists. Only matching lengths tie the two
                // together.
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
                // IdempotencyKey is nullable and has no index on Customer. Unlike
                // RetailTransaction and SuspendedSale, no unique constraint here rejects a second
                // row with the same key.
                b.Property<string>("IdempotencyKey")
                    .HasColumnType("TEXT");
                b.Property<string>("LocationCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // PendingOperation is free text with no length limit and may be null.
                b.Property<string>("PendingOperation")
                    .HasColumnType("TEXT");
                // Customer's PhoneNo has the same shape as the column Up adds to ShipToAddresses:
                // nullable TEXT with no maximum length.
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
                // The key is the customer number alone, so each No maps to exactly one row.
                b.HasKey("No");
                b.ToTable("Customers");
            });

            // CustomerTemplate is keyed by Code and holds a description and a single flag.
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
                // Stored as INTEGER, 1 for true and 0 for false.
                b.Property<bool>("TaxRegistrationIdMandatory")
                    .HasColumnType("INTEGER");
                b.HasKey("Code");
                b.ToTable("CustomerTemplates");
            });

            // Denomination's key ends in a decimal, so rows for the same store and payment method
            // differ only by PayValue.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Denomination", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");
                b.Property<string>("PaymentMethodCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");
                // PayValue is part of the key. For store S1 and method M1, the values 10.00 and
                // 20.00 give two separate rows, while a second 10.00 collides with the first.
                b.Property<decimal>("PayValue")
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // PayType is a plain int with no range check in the model.
                b.Property<int>("PayType")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // The three-part key makes (StoreId, PaymentMethodCode, PayValue) unique. A lookup
                // by StoreId alone can use the leading column of the key's index.
                b.HasKey("StoreId", "PaymentMethodCode", "PayValue");
                b.ToTable("Denominations");
            });

            // Discount rows are keyed by Discount2Type and Name together.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Discount", b =>
            {
                b.Property<string>("Discount2Type")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // Name has no IsRequired call, but as part of the key it can never be null.
                b.Property<string>("Name")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                b.Property<decimal>("Amounts")
                    .HasColumnType("decimal(18,2)");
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
                // DiscountValue is an int, so it holds whole numbers only. The percentage
                // properties below are decimals with five places.
                b.Property<int>("DiscountValue")
                    .HasColumnType("INTEGER");
                // The date properties on Discount are all nullable, so a discount row may lack any
                // of them.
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
                // decimal(18,5) keeps five places after the point, so 12.34567 is stored in full
                // while 12.345678 needs rounding to fit the declared scale.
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
                // The composite key allows the same Name under different Discount2Type values. For
                // example, (T1, Summer) and (T2, Summer) are distinct rows.
                b.HasKey("Discount2Type", "Name");
                b.ToTable("Discounts");
            });

            // DiscountLinespart has a four-column key. Its first two columns match Discount's key
            // columns by name, but no relationship block connects the two entities.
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
                // Code is the fourth key column. It is limited to 10 characters while Itemno, also
                // in the key, allows 20.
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
                // Key order is Discount2Type, DiscountName, Itemno, Code. Each combination may
                // appear once.
                b.HasKey("Discount2Type", "DiscountName", "Itemno", "Code");
                // Itemno is the third key column, so the primary key's index cannot serve lookups
                // by Itemno alone. This separate index covers queries that filter only on the item
                // number.
                b.HasIndex("Itemno");
                b.ToTable("DiscountLinesparts");
            });

            // Drawer is keyed by Id. Its optional Store column is a foreign key to Store, set up
            // in the relationship block further down.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<decimal>("Amount")
                    .HasColumnType("decimal(18,2)");
                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // Store is nullable here, so a drawer may exist without a store. When set, it must
                // match an existing Store.Id because of the foreign key.
                b.Property<string>("Store")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // The index on Store supports the foreign key: finding the drawers of a store, and
                // the check made when a store is deleted, can use it instead of scanning the
                // table.
                b.HasIndex("Store");
                b.ToTable("Drawers");
            });

            // IncomeExpenseAccount keys on StoreId and ReasonCode, neither of which has a declared
            // maximum length.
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
                // Type is a plain int column.
                b.Property<int>("Type")
                    .HasColumnType("INTEGER");
                // One row per store and reason code. The same ReasonCode can repeat across stores.
                b.HasKey("StoreId", "ReasonCode");
                b.ToTable("IncomeExpenseAccounts");
            });

            // Item is keyed by No. ItemBarcode refers to this key through its ItemNo foreign key.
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
                // ZaldarexQtyByLocation is a decimal mapped to a TEXT column, while Inventory uses
                // decimal(18,2).
                b.Property<decimal>("ZaldarexQtyByLocation")
                    .HasColumnType("TEXT");
                b.Property<decimal>("Inventory")
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("ItemCategoryCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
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
                // decimal(5,2) allows at most 999.99. A rate such as 16 is stored as 16.00, and
                // 1000 does not fit the declared precision.
                b.Property<decimal>("TaxRate")
                    .HasColumnType("decimal(5,2)");
                b.Property<decimal>("UnitPriceExclTax")
                    .HasColumnType("decimal(18,2)");
                b.HasKey("No");
                // The non-unique index on Description serves searches and sorts by item
                // description. Many items may share a description.
                b.HasIndex("Description");
                b.ToTable("Items");
            });

            // ItemBarcode uses an integer surrogate key. ValueGeneratedOnAdd lets the database
            // assign Id on insert, so new rows leave it unset.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                // Barcode is required and up to 50 characters. It is not the key, so uniqueness
                // depends only on the indexes below.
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
                // VariantCode is nullable, so a barcode may point at an item without a variant.
                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // This Barcode index is not unique. Two rows may carry the same barcode, and a
                // lookup by barcode can return more than one row.
                b.HasIndex("Barcode");
                // ItemNo is the foreign key to Item, and this index supports both the lookup and
                // the cascade delete defined later.
                b.HasIndex("ItemNo");
                b.ToTable("ItemBarcodes");
            });

            // ItemUnitOfMeasure has one row per item and unit code.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemUnitOfMeasure", b =>
            {
                b.Property<string>("ItemNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Code")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");
                // Five decimal places allow fractional conversion factors, such as 0.08333 for one
                // twelfth of a base unit.
                b.Property<decimal>("QtyPerUnitOfMeasure")
                    .HasColumnType("decimal(18,5)");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // Composite key (ItemNo, Code). An item can have several units, but each unit code
                // appears once for that item.
                b.HasKey("ItemNo", "Code");
                b.ToTable("ItemUnitsOfMeasure");
            });

            // ItemVariant is keyed like ItemUnitOfMeasure, by (ItemNo, Code), so variant codes are
            // unique within an item.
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
                // QtyByLocation here is a decimal(18,2) column.
                b.Property<decimal>("QtyByLocation")
                    .HasColumnType("decimal(18,2)");
                b.Property<bool>("SalesBlocked")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("ItemNo", "Code");
                b.ToTable("ItemVariants");
            });

            // LocalDrawerEntry records drawer movements. Its integer Id is assigned by the
            // database on insert.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalDrawerEntry", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<decimal>("Amount")
                    .HasColumnType("decimal(18,2)");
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
                // IdempotencyKey is required but has no unique index. The database does not stop
                // two entries with the same key.
                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<string>("PaymentMethod")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // PostingDate and PostingTime are strings of up to 20 characters rather than
                // DateTime values, so their format is whatever the writer supplies. CreatedAt is
                // the only DateTime on this entity.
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
                // StaffId is a plain int with no relationship to Staff, so its value is not
                // checked against Staff.Id.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");
                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // SyncedToBC is an INTEGER flag, 0 or 1, on each entry.
                b.Property<bool>("SyncedToBC")
                    .HasColumnType("INTEGER");
                b.HasKey("Id");
                b.ToTable("LocalDrawerEntries");
            });

            // LocalSetting is a key-value store keyed by a string of up to 100 characters.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalSetting", b =>
            {
                b.Property<string>("Key")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // SystemId here is a non-nullable Guid, unlike the Guid? on most entities, so
                // every setting row stores one.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("UpdatedAt")
                    .HasColumnType("TEXT");
                // Value is required and limited to 1000 characters in the model.
                b.Property<string>("Value")
                    .IsRequired()
                    .HasMaxLength(1000)
                    .HasColumnType("TEXT");
                b.HasKey("Key");
                b.ToTable("LocalSettings");
            });

            // NumberCounter has one row per device and counter type and carries no SystemId or
            // SystemModifiedAt.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.NumberCounter", b =>
            {
                b.Property<string>("DeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // CounterType is an int and the second key column. For example, device D1 can hold
                // rows for types 0 and 1 side by side.
                b.Property<int>("CounterType")
                    .HasColumnType("INTEGER");
                // BlockCeiling and LastValue are long values stored as 64-bit INTEGER, so they can
                // exceed the int range of 2,147,483,647.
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
                // The composite key allows one counter per (DeviceId, CounterType) pair. Inserting
                // a second row for the same pair fails on the key.
                b.HasKey("DeviceId", "CounterType");
                b.ToTable("NumberCounters");
            });

            // PaymentLine belongs to a RetailTransaction through TransactionNo. Its own key is a
            // database-assigned integer.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                // Amount columns use decimal(18,2), two places after the point.
                b.Property<decimal>("AmountApplied")
                    .HasColumnType("decimal(18,2)");
                b.Property<decimal>("AmountTendered")
                    .HasColumnType("decimal(18,2)");
                b.Property<decimal>("ChangeGiven")
                    .HasColumnType("decimal(18,2)");
                // ExchangeRate is a decimal mapped to TEXT, while the amount columns beside it use
                // decimal(18,2).
                b.Property<decimal>("ExchangeRate")
                    .HasColumnType("TEXT");
                // LineNo is not part of the key. Nothing at the database level keeps line numbers
                // unique within a transaction.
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
                    .HasColumnType("decimal(18,2)");
                // SystemId is a non-nullable Guid here, so every payment line stores one.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<decimal>("TenderDiscount")
                    .HasColumnType("decimal(18,2)");
                // TransactionNo is required and up to 50 characters, the same length as
                // RetailTransaction.No, which it references.
                b.Property<string>("TransactionNo")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // The index on TransactionNo backs the foreign key, so loading a transaction's
                // payments and cascading its deletion avoid a full scan.
                b.HasIndex("TransactionNo");
                b.ToTable("PaymentLines");
            });

            // PaymentMethod is keyed by Code. QuickCash references it through PaymentMethodCode.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentMethod", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // These Allow flags, like the other bools on this entity, are stored as INTEGER 0
                // or 1.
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
                // MaximumOvertender is decimal(18,2) and non-nullable, so every payment method
                // stores a value.
                b.Property<decimal>("MaximumOvertender")
                    .HasColumnType("decimal(18,2)");
                b.Property<bool>("OpenCashDrawer")
                    .HasColumnType("INTEGER");
                // Overtender is an int, kept separate from the MaximumOvertender amount above.
                b.Property<int>("Overtender")
                    .HasColumnType("INTEGER");
                b.Property<bool>("RequireComment")
                    .HasColumnType("INTEGER");
                b.Property<bool>("StoreCredit")
                    .HasColumnType("INTEGER");
                // SurchargePct is decimal(18,2), so a percentage like 2.5 is stored as 2.50.
                b.Property<decimal>("SurchargePct")
                    .HasColumnType("decimal(18,2)");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // Code is the only key column. QuickCash rows must point at one of these codes.
                b.HasKey("Code");
                b.ToTable("PaymentMethods");
            });

            // PosAdministration is keyed by a Code of up to 50 characters and holds mostly boolean
            // settings.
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
                // The required string settings must be non-null in every row. Empty strings are
                // still allowed by the model.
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
                b.HasKey("Code");
                b.ToTable("PosAdministrations");
            });

            // PosDevice is keyed by DeviceId. Its optional StoreId is a foreign key to Store.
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
                // StoreId is nullable, so a device may exist unassigned. The relationship block
                // restricts store deletion while any device points at that store.
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("DeviceId");
                // The index on StoreId serves the foreign key and lists a store's devices.
                b.HasIndex("StoreId");
                b.ToTable("PosDevices");
            });

            // PosUser is keyed by UserName, and both email columns are nullable with a
            // 250-character limit.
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
                b.ToTable("PosUsers");
            });

            // PosUserSetup has one row per UserId, with two optional codes.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosUserSetup", b =>
            {
                b.Property<string>("UserId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // ZaldarexPosDeviceId is nullable and has the same 20-character length as
                // PosDevice.DeviceId, but no relationship links them.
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
                b.ToTable("PosUserSetups");
            });

            // Price rows are identified by price list and line number.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Price", b =>
            {
                b.Property<string>("PriceListCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");
                // AssetNo is required and indexed below. AssetType, PriceType and SourceType are
                // required strings with no length limit.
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
                // StartingDate and EndingDate are nullable, so a price row may have no date
                // bounds.
                b.Property<DateTime?>("EndingDate")
                    .HasColumnType("TEXT");
                // MinimumQuantity is decimal(18,2), allowing fractional quantities such as 0.50.
                b.Property<decimal>("MinimumQuantity")
                    .HasColumnType("decimal(18,2)");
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
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.HasKey("PriceListCode", "LineNo");
                // AssetNo is not part of the key, so this index is what serves lookups of prices
                // by AssetNo.
                b.HasIndex("AssetNo");
                b.ToTable("Prices");
            });

            // PriceGroupDiscount pairs a price group with a discount name, one row per pair.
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
                // The same DiscountName can appear under several price groups, and a group can
                // hold several discounts.
                b.HasKey("PriceGroup", "DiscountName");
                b.ToTable("PriceGroupDiscounts");
            });

            // PriceGroupStore pairs price groups with stores. Both key columns allow up to 100
            // characters here.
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
                b.HasKey("PriceGroup", "StoreId");
                b.ToTable("PriceGroupStores");
            });

            // PricingPriorityRow is keyed by a name of up to 20 characters and maps to the
            // PricingPriorities table.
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
                // The second argument is the schema. Passing null maps the table to the default
                // schema, and the cast picks the overload that takes a schema name.
                b.ToTable("PricingPriorities", (string)null);
            });

            // QuickCash maps to the QuickCashButtons table, whose name differs from the entity
            // name.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<bool>("Active")
                    .HasColumnType("INTEGER");
                b.Property<decimal>("Amount")
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<string>("PaymentMethodCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // SortOrder is a plain int with no uniqueness rule, so two rows can share a
                // position.
                b.Property<int>("SortOrder")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // PaymentMethodCode is the foreign key to PaymentMethod, and this index supports
                // that lookup and the delete check.
                b.HasIndex("PaymentMethodCode");
                b.ToTable("QuickCashButtons");
            });

            // Reason is keyed by Code alone. Its Store column is optional and not part of the key.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Reason", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<bool>("Active")
                    .HasColumnType("INTEGER");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // Purpose and Type are ints.
                b.Property<int>("Purpose")
                    .HasColumnType("INTEGER");
                // Store is nullable with no relationship declared, so the database does not check
                // it against Store.Id.
                b.Property<string>("Store")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<int>("Type")
                    .HasColumnType("INTEGER");
                b.HasKey("Code");
                b.ToTable("Reasons");
            });

            // ReconciliationConfig uses an integer No assigned by the database.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ReconciliationConfig", b =>
            {
                b.Property<int>("No")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<bool>("BlockCloseOnDiscrepancy")
                    .HasColumnType("INTEGER");
                b.Property<bool>("DiscrepancyReasonCodeMandatory")
                    .HasColumnType("INTEGER");
                b.Property<bool>("EnableDayEndReconciliation")
                    .HasColumnType("INTEGER");
                // OverShortTolerance is a decimal mapped to TEXT. The Store entity carries a
                // property of the same name and type.
                b.Property<decimal>("OverShortTolerance")
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("No");
                b.ToTable("ReconciliationConfigs");
            });

            // ReconciliationStoreEnrollment has one row per StoreId. StoreName is optional.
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
                b.HasKey("StoreId");
                b.ToTable("ReconciliationStoreEnrollments");
            });

            // RetailTransaction is keyed by a transaction No of up to 50 characters. PaymentLine
            // and RetailTransactionLine reference this key.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // Transaction amounts use decimal(18,2). The percentage on the transaction uses
                // decimal(5,2).
                b.Property<decimal>("AmountExclTax")
                    .HasColumnType("decimal(18,2)");
                b.Property<decimal>("AmountInclTax")
                    .HasColumnType("decimal(18,2)");
                // BcPostedStatus is stored as INTEGER 0 or 1.
                b.Property<bool>("BcPostedStatus")
                    .HasColumnType("INTEGER");
                b.Property<string>("BcReceiptNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // BcSyncedAt is nullable, so a row may have no sync time. The index further down
                // covers queries on this column.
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
                // DocumentType and PosStatus are ints.
                b.Property<int>("DocumentType")
                    .HasColumnType("INTEGER");
                b.Property<string>("Drawer")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // IdempotencyKey is required, up to 50 characters, and unique by the index below.
                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<decimal>("LineDiscountTotal")
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("OriginalReceiptNo")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // decimal(5,2) caps this percentage at 999.99. A 12.5 percent discount is stored
                // as 12.50.
                b.Property<decimal>("PaymentDiscountPct")
                    .HasColumnType("decimal(5,2)");
                b.Property<int>("PosStatus")
                    .HasColumnType("INTEGER");
                // PostingDateTime is non-nullable, so every transaction stores one.
                b.Property<DateTime>("PostingDateTime")
                    .HasColumnType("TEXT");
                b.Property<string>("ReceiptEmailAddress")
                    .HasMaxLength(80)
                    .HasColumnType("TEXT");
                // ReceiptNo is required but has no maximum length, unlike OriginalReceiptNo and
                // RemintedFromReceiptNo, which allow 50.
                b.Property<string>("ReceiptNo")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<string>("RemintedFromReceiptNo")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<decimal>("RoundedOff")
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("SalesPersonCode")
                    .HasColumnType("TEXT");
                b.Property<string>("ShiftId")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // StaffId is a plain int with no relationship, so it is not checked against Staff.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");
                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // SystemId is a non-nullable Guid on transactions, so every row stores a value.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<decimal>("TaxAmount")
                    .HasColumnType("decimal(18,2)");
                b.Property<decimal>("TenderDiscountAmount")
                    .HasColumnType("decimal(18,2)");
                b.Property<decimal>("TransactionDiscountAmount")
                    .HasColumnType("decimal(18,2)");
                // The override staff id is nullable, so a transaction discount may carry no
                // approver.
                b.Property<int?>("TransactionDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");
                b.Property<string>("TransactionDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // The key is No alone. Lines and payments hang off it through their TransactionNo
                // columns.
                b.HasKey("No");
                // This index serves filtering or sorting by BcSyncedAt, including searches for
                // rows where it is still null.
                b.HasIndex("BcSyncedAt");
                // The unique index makes IdempotencyKey one per transaction. Saving a second
                // transaction with the same key fails with a constraint error instead of creating
                // a duplicate row.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();
                // This index supports finding transactions that name a given OriginalReceiptNo.
                b.HasIndex("OriginalReceiptNo");
                b.ToTable("RetailTransactions");
            });

            // RetailTransactionLine is one line of a transaction. Its integer Id is assigned on
            // insert.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // ItemNo is required but has no relationship to Item, so the database does not
                // check it.
                b.Property<string>("ItemNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<decimal>("LineAmountExclTax")
                    .HasColumnType("decimal(18,2)");
                b.Property<decimal>("LineAmountInclTax")
                    .HasColumnType("decimal(18,2)");
                b.Property<decimal>("LineDiscountAmount")
                    .HasColumnType("decimal(18,2)");
                b.Property<int?>("LineDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");
                // The line discount percentage is decimal(5,2), at most 999.99.
                b.Property<decimal>("LineDiscountPct")
                    .HasColumnType("decimal(5,2)");
                b.Property<string>("LineDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // LineNo is not part of the key, so two lines of one transaction could share a
                // number as far as the database is concerned.
                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");
                b.Property<int>("LineStatus")
                    .HasColumnType("INTEGER");
                // OriginalLineNo is nullable and stays null when the line has no source line.
                b.Property<int?>("OriginalLineNo")
                    .HasColumnType("INTEGER");
                b.Property<int>("PosStatus")
                    .HasColumnType("INTEGER");
                b.Property<decimal>("Quantity")
                    .HasColumnType("decimal(18,2)");
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<decimal>("TaxAmount")
                    .HasColumnType("decimal(18,2)");
                // TaxRate uses decimal(5,2), as Item.TaxRate does.
                b.Property<decimal>("TaxRate")
                    .HasColumnType("decimal(5,2)");
                // TransactionNo is the required foreign key to RetailTransaction.No, and the
                // lengths match at 50.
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
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("VoidReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("VoidReasonComment")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // Voided is stored as INTEGER 0 or 1. The VoidReason columns are optional strings.
                b.Property<bool>("Voided")
                    .HasColumnType("INTEGER");
                b.HasKey("Id");
                // The index on TransactionNo lets a transaction's lines be loaded, and
                // cascade-deleted, without a table scan.
                b.HasIndex("TransactionNo");
                b.ToTable("RetailTransactionLines");
            });

            // SalesPerson is keyed by a Code with no declared maximum length.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesPerson", b =>
            {
                b.Property<string>("Code")
                    .HasColumnType("TEXT");
                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");
                // CommissionPct is a decimal mapped to TEXT.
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

            // SalesProfile is keyed by ProfileId. Its Store column is a required foreign key to
            // Store.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
            {
                b.Property<string>("ProfileId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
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
                // Store is required here, so every profile belongs to a store. The relationship
                // block restricts deleting that store while the profile exists.
                b.Property<string>("Store")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("ProfileId");
                // The index on Store serves the foreign key and lookups of a store's profiles.
                b.HasIndex("Store");
                b.ToTable("SalesProfiles");
            });

            // SecurityRule is keyed by SecurityOperation alone, so each operation has exactly one
            // row and one SecurityRole.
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
                b.ToTable("SecurityRules");
            });

            // SenderLog has one row per logged attempt, with an integer Id assigned on insert.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SenderLog", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<string>("AssignedReceiptNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // AttemptUtc is non-nullable, so every attempt row carries a time.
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
                // ErrorText is optional and capped at 500 characters in the model.
                b.Property<string>("ErrorText")
                    .HasMaxLength(500)
                    .HasColumnType("TEXT");
                // HttpStatus is nullable, so a row can be written without any status code.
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
                // RequestPayload is nullable text with no length limit.
                b.Property<string>("RequestPayload")
                    .HasColumnType("TEXT");
                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // The ClientKey index is not unique. Several attempt rows may share one ClientKey,
                // and the index lets them be found together.
                b.HasIndex("ClientKey");
                b.ToTable("SenderLogs");
            });

            // Shift is keyed by ShiftId. It links to Staff through StaffId and to Store through
            // StoreId.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                b.Property<string>("ShiftId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<string>("BcShiftCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // ClosingAmount is nullable, unlike StartingAmount, so a shift can exist without a
                // closing figure.
                b.Property<decimal?>("ClosingAmount")
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("DeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("DiscrepancyReasonCode")
                    .HasColumnType("TEXT");
                // EndDateTime is nullable, while StartDateTime is required.
                b.Property<DateTime?>("EndDateTime")
                    .HasColumnType("TEXT");
                // IdempotencyKey is required here, but no unique index is declared on Shift.
                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<string>("OwnerUserName")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // StaffId is a required int foreign key to Staff.Id.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");
                b.Property<DateTime>("StartDateTime")
                    .HasColumnType("TEXT");
                b.Property<decimal>("StartingAmount")
                    .HasColumnType("decimal(18,2)");
                // Status is an int and is part of the composite index below.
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
                // The index on StoreId supports the Store foreign key.
                b.HasIndex("StoreId");
                // The composite index leads with StaffId. It serves queries by StaffId alone or by
                // StaffId and Status, such as a staff member's shifts in one status. It does not
                // serve queries by Status alone. Its first column also covers the Staff foreign
                // key.
                b.HasIndex("StaffId", "Status");
                b.ToTable("Shifts");
            });

            // ShiftReconciliation uses a Guid key marked ValueGeneratedOnAdd. EF generates the
            // Guid on the client when a new row leaves Id unset, not the database.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("TEXT");
                // BusinessDate and ClosedDateTime are both non-nullable.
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
                // ShiftId is required but has no relationship to Shift, so the database does not
                // check it.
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
                // TotalVariance is a decimal mapped to TEXT.
                b.Property<decimal>("TotalVariance")
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                b.ToTable("ShiftReconciliations");
            });

            // ShiftReconciliationLine holds per-payment-method figures for one reconciliation and
            // uses a client-generated Guid key.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliationLine", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("TEXT");
                b.Property<string>("Comment")
                    .HasColumnType("TEXT");
                // DeclaredAmount, ExpectedAmount and Variance are decimals mapped to TEXT.
                b.Property<decimal>("DeclaredAmount")
                    .HasColumnType("TEXT");
                b.Property<decimal>("ExpectedAmount")
                    .HasColumnType("TEXT");
                b.Property<string>("PaymentMethodCode")
                    .IsRequired()
                    .HasColumnType("TEXT");
                // ShiftReconciliationId is the required foreign key to the parent reconciliation's
                // Guid Id.
                b.Property<Guid>("ShiftReconciliationId")
                    .HasColumnType("TEXT");
                b.Property<decimal>("Variance")
                    .HasColumnType("TEXT");
                b.Property<string>("VarianceReasonCode")
                    .HasColumnType("TEXT");
                // WithinTolerance is stored as INTEGER 0 or 1.
                b.Property<bool>("WithinTolerance")
                    .HasColumnType("INTEGER");
                b.HasKey("Id");
                // The index on the foreign key lets a reconciliation's lines be loaded and
                // cascade-deleted without a scan.
                b.HasIndex("ShiftReconciliationId");
                b.ToTable("ShiftReconciliationLines");
            });

            // ShipToAddress is the entity this migration changes. After Up it includes the
            // nullable PhoneNo column.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShipToAddress", b =>
            {
                // Id is an integer assigned on insert. CustomerNo plus Code form the unique pair
                // below.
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
                // CustomerNo is required and matches Customer.No in length, but no relationship
                // links the two.
                b.Property<string>("CustomerNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // IdempotencyKey and PendingOperation are nullable text, as they are on Customer.
                b.Property<string>("IdempotencyKey")
                    .HasColumnType("TEXT");
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                b.Property<string>("PendingOperation")
                    .HasColumnType("TEXT");
                // This entry is the model side of the column that Up adds: a nullable string with
                // no maximum length, stored as TEXT. If its type or nullability changes here, Up
                // and Down must change to match.
                b.Property<string>("PhoneNo")
                    .HasColumnType("TEXT");
                b.Property<string>("PostCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // ShipToAddress has SystemId but no SystemModifiedAt.
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // A non-unique index on CustomerNo.
                b.HasIndex("CustomerNo");
                // The unique index lets each customer use a Code only once. For example, customer
                // C1 may have codes A and B, a second C1/A row fails, and customer C2 may still
                // use A.
                b.HasIndex("CustomerNo", "Code")
                    .IsUnique();
                b.ToTable("ShipToAddresses");
            });

            // Staff uses an integer Id assigned on insert. Shift and SuspendedSale refer to it.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                // The CanApprove flags are each stored as INTEGER 0 or 1.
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
                // Role and Status are plain ints.
                b.Property<int>("Role")
                    .HasColumnType("INTEGER");
                b.Property<string>("SalesProfile")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<int>("Status")
                    .HasColumnType("INTEGER");
                // Store is required. The relationship block makes it a foreign key to Store with
                // restricted delete.
                b.Property<string>("Store")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // The index on Store serves the foreign key and lists a store's staff.
                b.HasIndex("Store");
                b.ToTable("Staff");
            });

            // Store is keyed by an Id of up to 20 characters. Drawer, PosDevice, SalesProfile,
            // Shift, Staff and SuspendedSale reference it.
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
                // MaxReturnAmount is nullable, so a store may have no amount set.
                b.Property<decimal?>("MaxReturnAmount")
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // OverShortTolerance is a decimal mapped to TEXT.
                b.Property<decimal>("OverShortTolerance")
                    .HasColumnType("TEXT");
                b.Property<string>("PosCashAccount")
                    .HasColumnType("TEXT");
                b.Property<string>("PosCustomerProfile")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("ReceiptNos")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // ReturnPeriodDays is nullable, so a store may have no period set.
                b.Property<int?>("ReturnPeriodDays")
                    .HasColumnType("INTEGER");
                // The LastValue columns are long values stored as 64-bit INTEGER. Each sits next
                // to an int sequence-length column and a string series column.
                b.Property<long>("ReturnReceiptLastValue")
                    .HasColumnType("INTEGER");
                b.Property<int>("ReturnReceiptNoSequenceLength")
                    .HasColumnType("INTEGER");
                b.Property<string>("ReturnReceiptNos")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<long>("SalesReceiptLastValue")
                    .HasColumnType("INTEGER");
                b.Property<int>("SalesReceiptNoSequenceLength")
                    .HasColumnType("INTEGER");
                // StaffId is a plain int with no relationship declared.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");
                b.Property<string>("State")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<bool>("SuspendedSalesInvoice")
                    .HasColumnType("INTEGER");
                b.Property<long>("SuspendedSalesLastValue")
                    .HasColumnType("INTEGER");
                b.Property<int>("SuspendedSalesNoSequenceLength")
                    .HasColumnType("INTEGER");
                b.Property<string>("SuspendedSalesNos")
                    .IsRequired()
                    .HasColumnType("TEXT");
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
                // TillReturnReceiptNoFormat and TillSuspendNoFormat are required but have no
                // length limit, while the other Till format strings are capped at 50.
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
                // The key is Id alone.
                b.HasKey("Id");
                b.ToTable("Stores");
            });

            // StoreFulfillmentLocation has one row per store and location code.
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
                // Key (StoreId, LocationCode). A store may list several locations, each once.
                b.HasKey("StoreId", "LocationCode");
                b.ToTable("StoreFulfillmentLocations");
            });

            // StoreMultiCurrency holds one rate row per store and target currency. Neither key
            // column declares a length.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreMultiCurrency", b =>
            {
                b.Property<string>("StoreId")
                    .HasColumnType("TEXT");
                b.Property<string>("ToCurrency")
                    .HasColumnType("TEXT");
                // ExchangeRate is mapped to TEXT, while ExchangeRateAmount and ExchangeRateLcy use
                // decimal(18,5).
                b.Property<decimal>("ExchangeRate")
                    .HasColumnType("TEXT");
                b.Property<decimal>("ExchangeRateAmount")
                    .HasColumnType("decimal(18,5)");
                b.Property<decimal>("ExchangeRateLcy")
                    .HasColumnType("decimal(18,5)");
                // FromCurrency is required but not part of the key, so a store cannot keep two
                // rows for the same ToCurrency with different FromCurrency values.
                b.Property<string>("FromCurrency")
                    .IsRequired()
                    .HasColumnType("TEXT");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // For example, (S1, C1) and (S1, C2) can coexist, but a second (S1, C1) fails on
                // the key.
                b.HasKey("StoreId", "ToCurrency");
                b.ToTable("StoreMultiCurrencies");
            });

            // StorePaymentMethod holds per-store payment method settings, one row per store and
            // method code.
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
                // Currency is nullable and capped at 10 characters here.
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
                    .HasColumnType("decimal(18,2)");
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
                    .HasColumnType("decimal(18,2)");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                // Key (StoreId, PaymentMethodCode). A method code can repeat across stores but
                // appears once per store.
                b.HasKey("StoreId", "PaymentMethodCode");
                // PaymentMethodCode is the second key column, so the key's index does not serve
                // lookups by method code alone. This index does.
                b.HasIndex("PaymentMethodCode");
                b.HasIndex("StoreId");
                // As with PricingPriorities, the null schema argument maps the table to the
                // default schema.
                b.ToTable("StorePaymentMethods", (string)null);
            });

            // SuspendedSale is keyed by SuspendId. Its lines cascade from it, and it links to
            // Store and, optionally, to Staff.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                b.Property<string>("SuspendId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                b.Property<decimal>("AmountInclTax")
                    .HasColumnType("decimal(18,2)");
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
                // ExpiresAt is non-nullable and indexed, so every suspended sale has an expiry
                // that can be range-scanned.
                b.Property<DateTime>("ExpiresAt")
                    .HasColumnType("TEXT");
                // IdempotencyKey is required and unique by the index below.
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
                // RecalledAt and RecalledByStaffId are nullable. A sale that has not been recalled
                // leaves both null.
                b.Property<DateTime?>("RecalledAt")
                    .HasColumnType("TEXT");
                b.Property<int?>("RecalledByStaffId")
                    .HasColumnType("INTEGER");
                // StaffNavigationId is the nullable foreign key column of the optional Staff
                // relationship. It is separate from OriginalStaffId, which has no relationship.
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
                // SystemId is a non-nullable Guid on suspended sales.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.Property<decimal>("TransactionDiscountAmount")
                    .HasColumnType("decimal(18,2)");
                b.Property<int?>("TransactionDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");
                // TransactionDiscountPct is decimal(5,2), at most 999.99.
                b.Property<decimal>("TransactionDiscountPct")
                    .HasColumnType("decimal(5,2)");
                b.Property<string>("TransactionDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.HasKey("SuspendId");
                b.HasIndex("ExpiresAt");
                // The unique index lets a given IdempotencyKey exist on one suspended sale only. A
                // repeated insert with the same key fails instead of duplicating the sale.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();
                // This index backs the optional Staff foreign key.
                b.HasIndex("StaffNavigationId");
                // The composite index leads with StoreId. It serves queries by store alone, which
                // also covers the Store foreign key, and by store and Status together.
                b.HasIndex("StoreId", "Status");
                b.ToTable("SuspendedSales");
            });

            // SuspendedSaleLine is one line of a suspended sale, with an integer Id assigned on
            // insert.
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
                    .HasColumnType("decimal(18,2)");
                b.Property<int?>("LineDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");
                b.Property<decimal>("LineDiscountPct")
                    .HasColumnType("decimal(5,2)");
                b.Property<string>("LineDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");
                // QtyPerUom is decimal(18,5), matching the precision of
                // ItemUnitOfMeasure.QtyPerUnitOfMeasure.
                b.Property<decimal>("QtyPerUom")
                    .HasColumnType("decimal(18,5)");
                b.Property<decimal>("Quantity")
                    .HasColumnType("decimal(18,2)");
                // SuspendId is the required foreign key to SuspendedSale.SuspendId, and the
                // lengths match at 50.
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
                    .HasColumnType("decimal(18,2)");
                // UomPriceBasis is nullable, so a line may carry no value here.
                b.Property<decimal?>("UomPriceBasis")
                    .HasColumnType("decimal(18,2)");
                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.HasKey("Id");
                // The index on SuspendId supports loading a sale's lines and the cascade delete
                // from SuspendedSale.
                b.HasIndex("SuspendId");
                b.ToTable("SuspendedSaleLines");
            });

            // SyncState has one row per EntityName and no SystemId or SystemModifiedAt.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SyncState", b =>
            {
                b.Property<string>("EntityName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // LastCursor is optional and capped at 100 characters.
                b.Property<string>("LastCursor")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // LastError is optional, with the largest declared limit in the model at 2000
                // characters.
                b.Property<string>("LastError")
                    .HasMaxLength(2000)
                    .HasColumnType("TEXT");
                // Both run times are nullable, so a row can exist before any run or success is
                // recorded.
                b.Property<DateTime?>("LastRunUtc")
                    .HasColumnType("TEXT");
                b.Property<DateTime?>("LastSuccessUtc")
                    .HasColumnType("TEXT");
                b.Property<int>("Status")
                    .HasColumnType("INTEGER");
                b.HasKey("EntityName");
                b.ToTable("SyncStates");
            });

            // ThresholdTier has a composite key of (Id, DiscountName). Id is not marked
            // ValueGeneratedOnAdd, so the caller must set it.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ThresholdTier", b =>
            {
                b.Property<int>("Id")
                    .HasColumnType("INTEGER");
                b.Property<string>("DiscountName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");
                // Amount is an int here, while DiscountValue is decimal(18,5).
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
                // Composite key: Id values can repeat across discount names. For example, (1, D1)
                // and (1, D2) are separate tiers.
                b.HasKey("Id", "DiscountName");
                b.ToTable("ThresholdTiers");
            });

            // TransferOrder is keyed by No. Its int Id is an ordinary column, not generated and
            // not unique.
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
                // ExternalDocumentNo is required and capped at 35 characters.
                b.Property<string>("ExternalDocumentNo")
                    .IsRequired()
                    .HasMaxLength(35)
                    .HasColumnType("TEXT");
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
                // PostingDate, ReceiptDate and ShipmentDate are nullable.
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
                // The indexes on TransferFromCode and TransferToCode serve lookups by either end
                // of the transfer. No relationship is declared for these codes.
                b.HasIndex("TransferFromCode");
                b.HasIndex("TransferToCode");
                b.ToTable("TransferOrders");
            });

            // TransferOrderLine is keyed by document and line number. Its int Id is an ordinary,
            // non-generated column.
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
                // Quantity columns use decimal(18,5), so fractional quantities keep five places.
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
                // Key (DocumentNo, LineNo). Each order's line numbers are unique within that order
                // only.
                b.HasKey("DocumentNo", "LineNo");
                b.HasIndex("DocumentNo");
                b.ToTable("TransferOrderLines");
            });

            // UserStaffLink pairs user ids with staff codes. The composite key lets a user link to
            // several staff codes and a staff code link to several users, with each pair stored
            // once.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.UserStaffLink", b =>
            {
                b.Property<string>("UserId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");
                // StaffCode is an int, but no relationship ties it to Staff.Id.
                b.Property<int>("StaffCode")
                    .HasColumnType("INTEGER");
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");
                b.HasKey("UserId", "StaffCode");
                b.ToTable("UserStaffLinks");
            });

            // ValidationListEntry is keyed by ValidationPeriodId with a required description.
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

            // ValidationPeriod shares its key name with ValidationListEntry, but no relationship
            // is declared between them.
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
                // StartTime and EndTime are required strings capped at 20 characters rather than
                // time values, so their format depends on the writer.
                b.Property<string>("EndTime")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                // Each weekday flag is a separate INTEGER 0 or 1 column.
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

            // VatSetup has one row per business and product posting group pair.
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
                // VatPct is decimal(5,2), at most 999.99.
                b.Property<decimal>("VatPct")
                    .HasColumnType("decimal(5,2)");
                // Key (VatBusPostingGroup, VatProdPostingGroup). The same product group may appear
                // once under each business group.
                b.HasKey("VatBusPostingGroup", "VatProdPostingGroup");
                b.ToTable("VatSetups");
            });

            // VoidedTransaction uses an integer Id assigned on insert and records one voided sale
            // per row.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.VoidedTransaction", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");
                b.Property<decimal>("AmountInclTax")
                    .HasColumnType("decimal(18,2)");
                b.Property<int>("ItemCount")
                    .HasColumnType("INTEGER");
                b.Property<string>("ReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");
                b.Property<string>("ReasonComment")
                    .HasMaxLength(250)
                    .HasColumnType("TEXT");
                // ShiftId is required and indexed below, but no relationship links it to Shift.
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
                // The ShiftId index lets voided rows be listed for one shift.
                b.HasIndex("ShiftId");
                b.ToTable("VoidedTransactions");
            });

            // From here each block reopens an entity to declare its relationships. The foreign key
            // columns were already defined in the property blocks above.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
            {
                // Drawer-to-Store is optional because IsRequired is not called and the Store
                // column is nullable. Restrict means a Store cannot be deleted while any drawer
                // still names it; the delete fails instead of touching drawers. WithMany has no
                // argument, so Store has no collection of drawers.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict);
                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                // ItemBarcode-to-Item is required and cascades. Deleting an item deletes all
                // barcode rows whose ItemNo matches it, and a barcode cannot be saved for an item
                // number that does not exist.
                b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                    .WithMany()
                    .HasForeignKey("ItemNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("ItemNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                // Required and cascading. Deleting a RetailTransaction removes its payment lines.
                // WithMany names the Payments collection on RetailTransaction, which the block
                // near the end registers as a navigation.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Payments")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("TransactionNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
            {
                // PosDevice-to-Store is optional with Restrict. A device may have no store, but a
                // store that devices reference cannot be deleted.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Restrict);
                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
            {
                // QuickCash-to-PaymentMethod is required with Restrict. A payment method that
                // quick cash buttons use cannot be deleted until those buttons are removed or
                // repointed.
                b.HasOne("BRARATIA.App.Data.Entities.PaymentMethod", "PaymentMethodNavigation")
                    .WithMany()
                    .HasForeignKey("PaymentMethodCode")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();
                b.Navigation("PaymentMethodNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
            {
                // Required and cascading. Deleting a RetailTransaction also removes its lines, and
                // WithMany names the Lines collection on RetailTransaction.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("TransactionNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
            {
                // SalesProfile-to-Store is required with Restrict. Every profile needs an existing
                // store, and that store cannot be deleted while the profile exists.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();
                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                // Shift has two required, restricted relationships. Neither the Staff member nor
                // the Store a shift references can be deleted while the shift row exists.
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffId")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();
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
                // Required and cascading. Deleting a ShiftReconciliation removes its lines through
                // the Lines collection named here.
                b.HasOne("BRARATIA.App.Data.Entities.ShiftReconciliation", "ShiftReconciliation")
                    .WithMany("Lines")
                    .HasForeignKey("ShiftReconciliationId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("ShiftReconciliation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                // Staff-to-Store is required with Restrict. A store with staff cannot be deleted,
                // and the same holds for drawers, devices, profiles and shifts that point at it.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();
                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                // An optional link through the nullable StaffNavigationId. No OnDelete is given,
                // so EF's default for optional relationships applies: deleting a tracked Staff
                // nulls this key on tracked suspended sales rather than deleting them.
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffNavigationId");
                // SuspendedSale-to-Store cascades. If a store has no restricted dependents left,
                // deleting it removes its suspended sales, and the next cascade removes their
                // lines. If any staff, drawer, device, profile or shift still references the
                // store, Restrict stops the delete first.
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
                // Required and cascading. Each line needs an existing SuspendId, and deleting a
                // suspended sale deletes its lines.
                b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("SuspendId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
                b.Navigation("SuspendedSaleNavigation");
            });

            // Registers the Lines and Payments collections on RetailTransaction. These names must
            // match the WithMany arguments used in the PaymentLine and RetailTransactionLine
            // blocks above.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Navigation("Lines");
                b.Navigation("Payments");
            });

            // Registers the Lines collection that the ShiftReconciliationLine relationship names.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                b.Navigation("Lines");
            });

            // Registers the Lines collection that the SuspendedSaleLine relationship names. This
            // completes the model that Up leaves the database matching.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                b.Navigation("Lines");
            });
        }
    }
}
