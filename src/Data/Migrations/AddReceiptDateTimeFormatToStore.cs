#pragma warning disable CA1861
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using BRARATIA.App.Data;
using System;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// These attributes tie the migration to BraratiaDbContext and give its id. EF Core orders
    /// migrations by that id, so renaming it changes where the migration runs in the sequence.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260916085100_AddReceiptDateTimeFormatToStore")]
    public class AddReceiptDateTimeFormatToStore : Migration
    {
        /// <summary>
        /// Runs when the migration is applied. The two AddColumn calls do not depend on each other,
        /// so their order does not change the resulting table. Each call names the Stores table and
        /// the TEXT column type directly, so this step does not depend on the entity classes as
        /// they are at the time it runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows already in Stores need a value as soon as the
            // column appears. defaultValue supplies that value to existing rows; without it, the
            // add would break the not-null rule on a table that already holds data. The Store
            // entity described below marks ReceiptDateFormat as IsRequired, which matches
            // nullable: false here.
            migrationBuilder.AddColumn<string>(
                name: "ReceiptDateFormat",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Same shape as the date format column: TEXT, not null, and filled for existing rows
            // from defaultValue. No maximum length is given here. That matches the
            // ReceiptTimeFormat property in the Store model below, which calls IsRequired but not
            // HasMaxLength.
            migrationBuilder.AddColumn<string>(
                name: "ReceiptTimeFormat",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }

        /// <summary>
        /// Runs when the database is taken back to the migration before this one. It removes
        /// exactly the two columns that Up added and touches nothing else in Stores. Any values
        /// stored in them are discarded. Applying Up again recreates the columns, and existing rows
        /// get only the default value.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The table and column names must match those used in Up exactly. If they differ, the
            // revert either fails on a missing column or removes a different column from Stores.
            migrationBuilder.DropColumn(
                name: "ReceiptDateFormat",
                table: "Stores");

            // Dropped after ReceiptDateFormat. Neither drop reads the other column, so the two
            // calls could be swapped without changing the end state.
            migrationBuilder.DropColumn(
                name: "ReceiptTimeFormat",
                table: "Stores");
        }

        /// <summary>
        /// Describes the whole model as it stands after Up, as this migration's target model for EF
        /// Core. Entity types are named by full type-name strings and properties by string names,
        /// so this description needs none of the entity classes to compile against and stays fixed
        /// when they change. Editing this method changes no database schema on its own. Up and Down
        /// are what alter tables.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core product version this model description corresponds to, as an
            // annotation on the model. It is metadata for the tooling and creates nothing in the
            // database.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.13");

            // Price groups, keyed by their own PriceGroup code. The same pattern repeats for each
            // entity that follows. Property declares the CLR type, the column type and constraints
            // such as length and required. HasKey names the primary key, and ToTable names the
            // table.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.AllPriceGroup", b =>
            {
                // A string primary key with no ValueGeneratedOnAdd, so the caller must set
                // PriceGroup before the row is inserted. Its length is declared as at most 20
                // characters.
                b.Property<string>("PriceGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // A non-nullable int, so every row read back carries a number. A value never
                // assigned in code is written as 0.
                b.Property<int>("PricingPriority")
                    .HasColumnType("INTEGER");

                // SystemId is a nullable Guid and SystemModifiedAt is a non-nullable DateTime,
                // both held in TEXT columns. This pair recurs across most entities below. A few of
                // them declare SystemId as a non-nullable Guid instead, and some carry neither
                // column.
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // A single-column key, so two rows with the same PriceGroup cannot both exist. An
                // insert that repeats a stored code fails at SaveChanges.
                b.HasKey("PriceGroup");

                // The table is named AllPriceGroups, not after the entity, so raw SQL must use
                // this table name.
                b.ToTable("AllPriceGroups");
            });

            // Card types grouped under a store and a payment method. No relationship later in this
            // method ties StoreId or PaymentMethodCode to the Stores or PaymentMethods tables, so
            // they are plain columns here.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CardType", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // Declared with a maximum of 10 characters in this entity. PaymentMethod declares
                // its own Code key with 20.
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

                // Held as an integer, as every bool property in this model is mapped to an INTEGER
                // column.
                b.Property<bool>("IsActive")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // Composite key in the order StoreId, PaymentMethodCode, Code. Uniqueness applies
                // to the whole triple. Code C1 can appear under store S1 with method M1 and again
                // under store S2 with method M1, but not twice under S1 and M1. Key columns are
                // non-nullable even though none of them calls IsRequired.
                b.HasKey("StoreId", "PaymentMethodCode", "Code");

                b.ToTable("CardTypes");
            });

            // Cash discrepancy reasons, with a required StoreId that is not part of the key.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CashDiscrepancyReason", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // AppliesTo and Description are required, but no maximum length is declared for
                // them, unlike most required strings in this model.
                b.Property<string>("AppliesTo")
                    .IsRequired()
                    .HasColumnType("TEXT");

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

                // Only Code forms the key, even though StoreId is required. A reason code is
                // therefore unique across all stores: reason R1 cannot be defined once for store
                // S1 and again for store S2.
                b.HasKey("Code");

                b.ToTable("CashDiscrepancyReasons");
            });

            // Single-table logo storage, keyed by a string Id of up to 50 characters.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CompanyLogo", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // Required and declared with no maximum length, so the whole encoded value sits in
                // one TEXT column of the row.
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

            // Country and region codes. Customer.CountryRegion and ShipToAddress.CountryRegion are
            // also declared with a maximum of 10 characters, but no relationship in this model
            // joins them to this table.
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

            // Customers keyed by No. Apart from No and Name, the string columns here have no
            // IsRequired, so each of them may be null in a stored row.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Customer", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Address")
                    .HasColumnType("TEXT");

                // decimal(18,2) declares precision 18 and scale 2. That allows up to 16 digits
                // before the decimal point and 2 after, for example 1234567.89. The same column
                // type is used for many amounts in this model.
                b.Property<decimal>("BalanceLcy")
                    .HasColumnType("decimal(18,2)");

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

                // CustomerTemplateCode has no declared length and no relationship to the
                // CustomerTemplates table in this model.
                b.Property<string>("CustomerTemplateCode")
                    .HasColumnType("TEXT");

                b.Property<string>("Email")
                    .HasColumnType("TEXT");

                b.Property<string>("GenBusPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // IdempotencyKey and PendingOperation are nullable here and have no length limit.
                // RetailTransaction, Shift and SuspendedSale declare a same-named IdempotencyKey
                // that is required and capped at 50 characters. RetailTransaction and
                // SuspendedSale also put a unique index on it.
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

                // Customer.PostCode and ShipToAddress.PostCode both carry a 20-character cap.
                // Address, City, PhoneNo and Email have none.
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

                // The key is the customer number alone. ShipToAddress refers to it through
                // CustomerNo, but no relationship between the two is declared in this model.
                b.HasKey("No");

                b.ToTable("Customers");
            });

            // Customer templates keyed by Code, with one flag column.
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

                // A plain bool column, stored as an integer, with no other column depending on it
                // in this model.
                b.Property<bool>("TaxRegistrationIdMandatory")
                    .HasColumnType("INTEGER");

                b.HasKey("Code");

                b.ToTable("CustomerTemplates");
            });

            // Denominations per store and payment method. Here StoreId is declared with a maximum
            // of 10 characters, unlike the 20 used for StoreId in most other entities.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Denomination", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethodCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                // PayValue is a decimal(18,2) that is also part of the primary key. Each value can
                // therefore be listed once per store and method. For store S1 and method M1, rows
                // for 5.00 and 10.00 can coexist, but a second 5.00 row is refused.
                b.Property<decimal>("PayValue")
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // PayType is stored as an int. This model does not restrict which integers it may
                // hold.
                b.Property<int>("PayType")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // Three-part key. The decimal part is compared as a stored value, so 5.00 and 5
                // entered through the same decimal property count as the same key.
                b.HasKey("StoreId", "PaymentMethodCode", "PayValue");

                b.ToTable("Denominations");
            });

            // Discount headers, keyed by the pair Discount2Type and Name.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Discount", b =>
            {
                // Name is part of the key but has no IsRequired call. EF Core treats key
                // properties as required anyway, so it still cannot be null.
                b.Property<string>("Discount2Type")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Amounts is decimal(18,2), while DiscountValue below is a plain int.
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

                // An int column here. ThresholdTier declares its own DiscountValue as
                // decimal(18,5), so the two same-named fields keep different types.
                b.Property<int>("DiscountValue")
                    .HasColumnType("INTEGER");

                // Enddate, ExpirationDate, Startdate and StartingDate are all nullable DateTime
                // values held in TEXT columns. A discount row may carry any or none of them.
                b.Property<DateTime?>("Enddate")
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("ExpirationDate")
                    .HasColumnType("TEXT");

                // ItemName is required with up to 200 characters here, while
                // DiscountLinespart.ItemName below allows 100.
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

                // decimal(18,5) keeps five places after the point. A value such as 12.34567 fits
                // at the declared scale, whereas decimal(18,2) would allow only two places.
                b.Property<decimal>("PercentageOff")
                    .HasColumnType("decimal(18,5)");

                // Mapped as its own column, independent of PercentageOff, with the same
                // decimal(18,5) type.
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

                // Required and capped at 20 characters, the same cap as
                // ValidationPeriod.ValidationPeriodId. No relationship links the two columns in
                // this model.
                b.Property<string>("ValidationPeriodCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // Rows are unique on the pair of type and name. The same Name may appear under two
                // different Discount2Type values.
                b.HasKey("Discount2Type", "Name");

                b.ToTable("Discounts");
            });

            // Lines belonging to a discount, identified by the discount's type and name plus an
            // item and a code.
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

                // Four-column key: a line is the combination of discount type, discount name, item
                // and code. Any of these four values can repeat as long as the full combination
                // differs.
                b.HasKey("Discount2Type", "DiscountName", "Itemno", "Code");

                // The key begins with Discount2Type, so a search on Itemno alone cannot use the
                // key's ordering. This separate non-unique index covers lookups by item.
                b.HasIndex("Itemno");

                b.ToTable("DiscountLinesparts");
            });

            // Cash drawers keyed by Id. The nullable Store column is the foreign key of the
            // optional relationship declared further down.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // Amount is decimal(18,2) and non-nullable, so a drawer read back always has an
                // amount, zero when unset.
                b.Property<decimal>("Amount")
                    .HasColumnType("decimal(18,2)");

                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Nullable and capped at 20 characters, the same cap as Store.Id. A drawer can
                // therefore exist without any store.
                b.Property<string>("Store")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // A non-unique index on the foreign-key column. It lets the drawers of one store
                // be found without a full scan, including when a store delete has to check for
                // dependent drawers.
                b.HasIndex("Store");

                b.ToTable("Drawers");
            });

            // Income and expense accounts per store and reason code.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.IncomeExpenseAccount", b =>
            {
                // StoreId and ReasonCode have no declared length. Being key columns, they are
                // still non-nullable.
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

                // Type is an int whose allowed values this model does not list.
                b.Property<int>("Type")
                    .HasColumnType("INTEGER");

                // The key is the store and reason pair. The same reason code can be configured
                // separately for each store.
                b.HasKey("StoreId", "ReasonCode");

                b.ToTable("IncomeExpenseAccounts");
            });

            // Items keyed by No, with a non-unique index on Description further down.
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

                // Declared as a decimal property but mapped to a TEXT column, unlike Inventory
                // just below, which uses decimal(18,2).
                b.Property<decimal>("ZaldarexQtyByLocation")
                    .HasColumnType("TEXT");

                b.Property<decimal>("Inventory")
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("ItemCategoryCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // Blocked and SalesBlocked are two separate bool columns, each stored as an
                // integer.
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

                // decimal(5,2) allows three digits before the point and two after, so the largest
                // value the declared type holds is 999.99. A rate such as 17.50 fits.
                b.Property<decimal>("TaxRate")
                    .HasColumnType("decimal(5,2)");

                b.Property<decimal>("UnitPriceExclTax")
                    .HasColumnType("decimal(18,2)");

                b.HasKey("No");

                // A non-unique index on Description, so searches or ordering by description can
                // use it. Two items may still share a description.
                b.HasIndex("Description");

                b.ToTable("Items");
            });

            // Barcodes for items, keyed by a generated integer rather than by the barcode text.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                // ValueGeneratedOnAdd on an int key: the database assigns Id on insert, so a new
                // row's Id is known only after SaveChanges.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("Barcode")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // Required foreign key to Item. The cascade relationship is declared further down.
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

                // VariantCode is optional here, so a barcode may point to an item without naming a
                // variant.
                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // Indexed but not unique. The schema itself lets one barcode string appear on
                // several rows, for example with different ItemNo or UnitOfMeasure values.
                b.HasIndex("Barcode");

                // Index on the foreign-key column. It serves both lookups by item and the cascade
                // delete from Item.
                b.HasIndex("ItemNo");

                b.ToTable("ItemBarcodes");
            });

            // Units of measure per item, with one row for each item and unit code.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemUnitOfMeasure", b =>
            {
                b.Property<string>("ItemNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Code")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                // Keeps five decimal places, so a conversion factor such as 0.08333 is stored at
                // full declared scale.
                b.Property<decimal>("QtyPerUnitOfMeasure")
                    .HasColumnType("decimal(18,5)");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // Code is unique only within an item, so units PCS and BOX can exist for item I1
                // and again for item I2.
                b.HasKey("ItemNo", "Code");

                b.ToTable("ItemUnitsOfMeasure");
            });

            // Item variants, keyed by item number and variant code in the same shape as
            // ItemUnitOfMeasure.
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

                // Two decimal places here, while Item keeps its location quantity in a TEXT
                // column.
                b.Property<decimal>("QtyByLocation")
                    .HasColumnType("decimal(18,2)");

                b.Property<bool>("SalesBlocked")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // A variant code is unique within one item and may repeat across items.
                b.HasKey("ItemNo", "Code");

                b.ToTable("ItemVariants");
            });

            // Drawer entries recorded locally, keyed by a generated integer Id. This entity has no
            // SystemId or SystemModifiedAt.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalDrawerEntry", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // decimal(18,2), non-nullable, so an entry always carries an amount.
                b.Property<decimal>("Amount")
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("Comment")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // CreatedAt is a non-nullable DateTime held as TEXT.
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

                // Required but not indexed in this entity and without a length limit, unlike the
                // capped IdempotencyKey on RetailTransaction.
                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethod")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // PostingDate and PostingTime are strings capped at 20 characters, not DateTime
                // values. Their format is whatever the writing code supplies, and the column does
                // not parse them.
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

                // StaffId is a plain int here. No relationship ties it to Staff in this model.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // SyncedToBC is a bool stored as an integer, and it has no index in this model.
                b.Property<bool>("SyncedToBC")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.ToTable("LocalDrawerEntries");
            });

            // Local key/value settings, one row per key.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalSetting", b =>
            {
                // A string key of up to 100 characters. Each setting name holds one row, so
                // writing the same key a second time has to update the row rather than insert
                // another.
                b.Property<string>("Key")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // SystemId is a non-nullable Guid here, unlike the Guid? used by most entities.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("UpdatedAt")
                    .HasColumnType("TEXT");

                // Required and capped at 1000 characters.
                b.Property<string>("Value")
                    .IsRequired()
                    .HasMaxLength(1000)
                    .HasColumnType("TEXT");

                b.HasKey("Key");

                b.ToTable("LocalSettings");
            });

            // Number counters kept per device and counter type. The entity has no SystemId column.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.NumberCounter", b =>
            {
                b.Property<string>("DeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // CounterType is an int that, together with DeviceId, forms the key. Each device
                // holds at most one row per counter type.
                b.Property<int>("CounterType")
                    .HasColumnType("INTEGER");

                // BlockCeiling and LastValue are long (64-bit) values in INTEGER columns, so
                // values above int.MaxValue, 2147483647, still fit.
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

                // Order of the key is DeviceId then CounterType, so all counters of one device sit
                // together in key order.
                b.HasKey("DeviceId", "CounterType");

                b.ToTable("NumberCounters");
            });

            // Payment lines of a retail transaction, keyed by a generated integer Id.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<decimal>("AmountApplied")
                    .HasColumnType("decimal(18,2)");

                b.Property<decimal>("AmountTendered")
                    .HasColumnType("decimal(18,2)");

                b.Property<decimal>("ChangeGiven")
                    .HasColumnType("decimal(18,2)");

                // ExchangeRate is a decimal property mapped to a TEXT column, while the amount
                // columns around it use decimal(18,2).
                b.Property<decimal>("ExchangeRate")
                    .HasColumnType("TEXT");

                // LineNo is a plain int and not part of the key. Uniqueness comes only from Id, so
                // the schema alone does not stop two lines with the same TransactionNo and LineNo.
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

                // A non-nullable Guid, as on RetailTransaction and RetailTransactionLine.
                b.Property<Guid>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<decimal>("TenderDiscount")
                    .HasColumnType("decimal(18,2)");

                // Required and capped at 50 characters, the same cap as RetailTransaction.No. It
                // is the foreign key of the cascade relationship declared further down.
                b.Property<string>("TransactionNo")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // Index on the foreign-key column. It serves loading a transaction's payments and
                // the cascade delete from RetailTransaction.
                b.HasIndex("TransactionNo");

                b.ToTable("PaymentLines");
            });

            // Payment methods keyed by Code, up to 20 characters. QuickCash refers to this key
            // through a Restrict relationship.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentMethod", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // The AllowFor flags are separate bool columns. StorePaymentMethod below carries
                // the same set of flags plus AllowForTenderDiscount.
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

                // Currency is required but has no declared length here, while
                // StorePaymentMethod.Currency is optional and capped at 10.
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

                // MaximumOvertender is decimal(18,2), while Overtender just below is an int
                // column.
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

                // decimal(18,2), so a percentage such as 2.50 is held to two places.
                b.Property<decimal>("SurchargePct")
                    .HasColumnType("decimal(18,2)");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Code");

                b.ToTable("PaymentMethods");
            });

            // POS administration settings keyed by Code, which can be up to 50 characters.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosAdministration", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // CardPayment, CashPayment and SelectedCashPayment are required strings of up to
                // 20 characters. This model declares no relationship from them to PaymentMethod.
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

                // Required and capped at 20 characters, the same cap as Reason.Code, with no
                // relationship declared between them.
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

            // POS devices keyed by DeviceId, with an optional StoreId foreign key.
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

                // Nullable, so a device may be saved with no store. When set, it must match an
                // existing Store.Id because of the relationship declared further down.
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("DeviceId");

                // Index on the foreign-key column, used to find a store's devices and to check the
                // Restrict rule when a store is deleted.
                b.HasIndex("StoreId");

                b.ToTable("PosDevices");
            });

            // POS users keyed by UserName, up to 50 characters.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosUser", b =>
            {
                b.Property<string>("UserName")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // Both email columns are optional and capped at 250 characters.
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

            // Per-user POS setup, one row per UserId.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosUserSetup", b =>
            {
                b.Property<string>("UserId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // Optional and capped at 20 characters, the same cap as PosDevice.DeviceId. No
                // relationship links them in this model.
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

            // Price list lines, keyed by list code and line number.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Price", b =>
            {
                b.Property<string>("PriceListCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // LineNo is part of the key here, unlike in PaymentLine and RetailTransactionLine.
                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");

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

                // EndingDate and StartingDate are nullable, so a price line may leave either bound
                // open.
                b.Property<DateTime?>("EndingDate")
                    .HasColumnType("TEXT");

                // MinimumQuantity is decimal(18,2), so fractional quantities such as 0.50 fit.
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

                // A non-unique index on AssetNo serves lookups by asset across all price lists.
                b.HasIndex("AssetNo");

                b.ToTable("Prices");
            });

            // Discounts attached to price groups, keyed by group and discount name.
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

                // A discount name can appear once per price group. The same name under another
                // group is a separate row.
                b.HasKey("PriceGroup", "DiscountName");

                b.ToTable("PriceGroupDiscounts");
            });

            // Price groups assigned to stores.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PriceGroupStore", b =>
            {
                // Both key columns are declared with up to 100 characters here.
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

                // One row per price group and store pair.
                b.HasKey("PriceGroup", "StoreId");

                b.ToTable("PriceGroupStores");
            });

            // Named pricing priorities, one row per name.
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

                // ToTable with an explicit null schema maps to PricingPriorities in the default
                // schema. The table name does not follow the entity name.
                b.ToTable("PricingPriorities", (string)null);
            });

            // Quick cash buttons, keyed by a generated integer Id.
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

                // SortOrder is a plain int. This model does not make it unique.
                b.Property<int>("SortOrder")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // Index on the foreign-key column of the Restrict relationship to PaymentMethod
                // declared further down.
                b.HasIndex("PaymentMethodCode");

                // The table is QuickCashButtons, not named after the entity.
                b.ToTable("QuickCashButtons");
            });

            // Reason codes keyed by Code. The nullable Store column here has no relationship,
            // unlike Drawer.Store.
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

                // Purpose and Type are both int columns whose values this model does not restrict.
                b.Property<int>("Purpose")
                    .HasColumnType("INTEGER");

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

            // Reconciliation settings keyed by a generated integer named No.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ReconciliationConfig", b =>
            {
                // ValueGeneratedOnAdd: a new row receives its No from the database on insert.
                b.Property<int>("No")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<bool>("BlockCloseOnDiscrepancy")
                    .HasColumnType("INTEGER");

                b.Property<bool>("DiscrepancyReasonCodeMandatory")
                    .HasColumnType("INTEGER");

                b.Property<bool>("EnableDayEndReconciliation")
                    .HasColumnType("INTEGER");

                // OverShortTolerance is a decimal property stored as TEXT. Store declares a
                // same-named column with the same mapping.
                b.Property<decimal>("OverShortTolerance")
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("No");

                b.ToTable("ReconciliationConfigs");
            });

            // Stores enrolled for reconciliation, one row per StoreId.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ReconciliationStoreEnrollment", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // StoreName is optional and has no declared length.
                b.Property<string>("StoreName")
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("StoreId");

                b.ToTable("ReconciliationStoreEnrollments");
            });

            // Retail transaction headers, keyed by No. Lines and payments hang off this entity
            // through cascade relationships.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                // String key of up to 50 characters. RetailTransactionLine.TransactionNo and
                // PaymentLine.TransactionNo use the same cap.
                b.Property<string>("No")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<decimal>("AmountExclTax")
                    .HasColumnType("decimal(18,2)");

                b.Property<decimal>("AmountInclTax")
                    .HasColumnType("decimal(18,2)");

                b.Property<bool>("BcPostedStatus")
                    .HasColumnType("INTEGER");

                b.Property<string>("BcReceiptNo")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // Nullable, so a transaction that has no sync time recorded holds null. The index
                // on it is declared further down.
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

                // DocumentType is an int column.
                b.Property<int>("DocumentType")
                    .HasColumnType("INTEGER");

                b.Property<string>("Drawer")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // Required and capped at 50 characters. The unique index below applies to it.
                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<decimal>("LineDiscountTotal")
                    .HasColumnType("decimal(18,2)");

                // Optional, with an index declared below, so transactions that refer to a given
                // earlier receipt can be found without a scan.
                b.Property<string>("OriginalReceiptNo")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // decimal(5,2), so the largest value the declared type holds is 999.99.
                b.Property<decimal>("PaymentDiscountPct")
                    .HasColumnType("decimal(5,2)");

                b.Property<int>("PosStatus")
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("PostingDateTime")
                    .HasColumnType("TEXT");

                b.Property<string>("ReceiptEmailAddress")
                    .HasMaxLength(80)
                    .HasColumnType("TEXT");

                // ReceiptNo is required, but no length and no index are declared for it.
                b.Property<string>("ReceiptNo")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // Optional and capped at 50 characters, like OriginalReceiptNo, but it has no
                // index.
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
                    .HasColumnType("decimal(18,2)");

                b.Property<decimal>("TenderDiscountAmount")
                    .HasColumnType("decimal(18,2)");

                b.Property<decimal>("TransactionDiscountAmount")
                    .HasColumnType("decimal(18,2)");

                // Nullable int. Rows with no value recorded hold null.
                b.Property<int?>("TransactionDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("TransactionDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("No");

                // A non-unique index on BcSyncedAt. Queries that filter or order by it, including
                // on null, can avoid a full scan.
                b.HasIndex("BcSyncedAt");

                // Unique: a second transaction whose IdempotencyKey is already stored is rejected
                // by the database. SaveChanges then raises an exception instead of writing a
                // duplicate.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();

                b.HasIndex("OriginalReceiptNo");

                b.ToTable("RetailTransactions");
            });

            // Lines of a retail transaction, keyed by a generated integer Id.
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
                    .HasColumnType("decimal(18,2)");

                b.Property<decimal>("LineAmountInclTax")
                    .HasColumnType("decimal(18,2)");

                b.Property<decimal>("LineDiscountAmount")
                    .HasColumnType("decimal(18,2)");

                // Nullable int, so a line without an override records null.
                b.Property<int?>("LineDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");

                // decimal(5,2), as with the other percentage columns in this model.
                b.Property<decimal>("LineDiscountPct")
                    .HasColumnType("decimal(5,2)");

                b.Property<string>("LineDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // LineNo is not part of the key. Lines are unique only by Id.
                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");

                b.Property<int>("LineStatus")
                    .HasColumnType("INTEGER");

                // OriginalLineNo is a nullable int, so a line may have no original line recorded.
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
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // VoidReasonCode and VoidReasonComment are optional strings, and Voided is a
                // separate bool column. The schema does not tie them together.
                b.Property<string>("VoidReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("VoidReasonComment")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<bool>("Voided")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // Index on the foreign-key column used by the Lines collection and the cascade
                // delete from RetailTransaction.
                b.HasIndex("TransactionNo");

                b.ToTable("RetailTransactionLines");
            });

            // Salespeople keyed by Code. None of the string columns here declare a maximum length.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesPerson", b =>
            {
                b.Property<string>("Code")
                    .HasColumnType("TEXT");

                b.Property<bool>("Blocked")
                    .HasColumnType("INTEGER");

                // CommissionPct is a decimal property stored as TEXT.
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

            // Sales profiles keyed by ProfileId, with a required store reference.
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

                // Required, so a profile cannot be saved without a matching Store.Id. That rule
                // comes from the relationship declared further down.
                b.Property<string>("Store")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("ProfileId");

                // Index on the foreign-key column of the SalesProfile to Store relationship.
                b.HasIndex("Store");

                b.ToTable("SalesProfiles");
            });

            // Security rules keyed by operation name.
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

                // The key is SecurityOperation alone, so each operation maps to exactly one
                // SecurityRole value.
                b.HasKey("SecurityOperation");

                b.ToTable("SecurityRules");
            });

            // A log of send attempts, keyed by a generated integer Id. It has no SystemId column.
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

                // ErrorText is capped at 500 characters and may be null.
                b.Property<string>("ErrorText")
                    .HasMaxLength(500)
                    .HasColumnType("TEXT");

                // HttpStatus is a nullable int, so an attempt with no status recorded holds null.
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

                // RequestPayload has no declared length and may be null.
                b.Property<string>("RequestPayload")
                    .HasColumnType("TEXT");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // ClientKey is indexed but not unique, so several attempts with the same key can
                // be logged and found together.
                b.HasIndex("ClientKey");

                b.ToTable("SenderLogs");
            });

            // Shifts keyed by ShiftId, with required links to Staff and Store declared further
            // down.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                b.Property<string>("ShiftId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("BcShiftCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // Nullable decimal(18,2), so a shift can have no closing amount recorded, while
                // StartingAmount is always present.
                b.Property<decimal?>("ClosingAmount")
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("DeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("DiscrepancyReasonCode")
                    .HasColumnType("TEXT");

                // EndDateTime is nullable and StartDateTime is not.
                b.Property<DateTime?>("EndDateTime")
                    .HasColumnType("TEXT");

                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("OwnerUserName")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // StaffId is a required int and the foreign key of the Restrict relationship to
                // Staff.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("StartDateTime")
                    .HasColumnType("TEXT");

                b.Property<decimal>("StartingAmount")
                    .HasColumnType("decimal(18,2)");

                // Status is an int here. ShiftReconciliation keeps its own Status as a string.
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

                b.HasIndex("StoreId");

                // Composite index on StaffId then Status. It serves lookups by staff alone or by
                // staff and status together. A lookup by Status alone cannot use it, because
                // Status is not the leading column.
                b.HasIndex("StaffId", "Status");

                b.ToTable("Shifts");
            });

            // Shift reconciliation headers keyed by a Guid Id.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                // A Guid key with ValueGeneratedOnAdd, so a value is generated when the entity is
                // added if the caller has not set one.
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

                // RegisterId, ShiftId, Status and StoreId are required strings with no declared
                // length. ShiftId has no relationship to Shift here.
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

                // TotalVariance is a decimal property stored as TEXT.
                b.Property<decimal>("TotalVariance")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.ToTable("ShiftReconciliations");
            });

            // Per-payment-method lines of a shift reconciliation.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliationLine", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("TEXT");

                b.Property<string>("Comment")
                    .HasColumnType("TEXT");

                // DeclaredAmount, ExpectedAmount and Variance are decimal properties stored as
                // TEXT.
                b.Property<decimal>("DeclaredAmount")
                    .HasColumnType("TEXT");

                b.Property<decimal>("ExpectedAmount")
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethodCode")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // A non-nullable Guid and the foreign key of the cascade relationship to
                // ShiftReconciliation.
                b.Property<Guid>("ShiftReconciliationId")
                    .HasColumnType("TEXT");

                b.Property<decimal>("Variance")
                    .HasColumnType("TEXT");

                b.Property<string>("VarianceReasonCode")
                    .HasColumnType("TEXT");

                // WithinTolerance is stored as its own bool column, held as an integer.
                b.Property<bool>("WithinTolerance")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // Index on the foreign-key column used when loading a reconciliation's Lines and
                // by the cascade delete.
                b.HasIndex("ShiftReconciliationId");

                b.ToTable("ShiftReconciliationLines");
            });

            // Customer ship-to addresses keyed by a generated integer Id. The entity has SystemId
            // but no SystemModifiedAt.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShipToAddress", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("Address")
                    .HasColumnType("TEXT");

                b.Property<string>("City")
                    .HasColumnType("TEXT");

                // Required, up to 10 characters. Together with CustomerNo it is unique, through
                // the index below.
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

                // A non-unique index on CustomerNo alone, next to the unique index that starts
                // with the same column.
                b.HasIndex("CustomerNo");

                // Unique on CustomerNo plus Code. Customer C1 can have codes MAIN and WH, but a
                // second MAIN for C1 is rejected, and another customer may still use MAIN.
                b.HasIndex("CustomerNo", "Code")
                    .IsUnique();

                b.ToTable("ShipToAddresses");
            });

            // Staff members keyed by a generated integer Id, with a required store reference.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // The CanApprove flags are separate bool columns, each held as an integer.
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

                // Drawer and SalesProfile are required strings with no relationship declared,
                // while Store uses the Restrict relationship further down.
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

                // Role and Status are int columns.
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

                // Index on the foreign-key column of the Staff to Store relationship.
                b.HasIndex("Store");

                b.ToTable("Staff");
            });

            // Stores keyed by Id. Drawer, PosDevice, SalesProfile, Shift, Staff and SuspendedSale
            // all point to this key through relationships declared further down.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Store", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Address")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("TEXT");

                // BlockCloseOnDiscrepancy, DiscrepancyReasonCodeMandatory,
                // EnableDayEndReconciliation and OverShortTolerance repeat same-named columns of
                // ReconciliationConfig, here held per store.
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

                // Nullable decimal(18,2), so a store may have no maximum return amount recorded.
                b.Property<decimal?>("MaxReturnAmount")
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<decimal>("OverShortTolerance")
                    .HasColumnType("TEXT");

                b.Property<string>("PosCashAccount")
                    .HasColumnType("TEXT");

                b.Property<string>("PosCustomerProfile")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // The model side of the first column added in Up. It is required and has no
                // declared length, which matches nullable: false and the TEXT type used there.
                b.Property<string>("ReceiptDateFormat")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // ReceiptNos is capped at 20 characters, while ReturnReceiptNos and
                // SuspendedSalesNos below have no declared length.
                b.Property<string>("ReceiptNos")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // The model side of the second column added in Up. Same mapping as
                // ReceiptDateFormat: required TEXT with no length cap.
                b.Property<string>("ReceiptTimeFormat")
                    .IsRequired()
                    .HasColumnType("TEXT");

                // A nullable int, so a store can have no return period recorded.
                b.Property<int?>("ReturnPeriodDays")
                    .HasColumnType("INTEGER");

                // Each receipt series keeps a long last value and an int sequence length in
                // separate INTEGER columns. A long holds values above 2147483647.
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

                // TillReceiptNoFormat, TillShiftNoFormat and TillTransactionNoFormat are capped at
                // 50 characters. TillReturnReceiptNoFormat and TillSuspendNoFormat are required
                // but have no cap.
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

                // Despite the name, this is a bool column stored as an integer.
                b.Property<bool>("UnitOfMeasure")
                    .HasColumnType("INTEGER");

                b.Property<string>("Zip")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // The key is Id alone, up to 20 characters. Foreign keys pointing to it use the
                // same 20-character cap.
                b.HasKey("Id");

                b.ToTable("Stores");
            });

            // Fulfillment locations per store.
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

                // One row per store and location code. The same location may serve several stores.
                b.HasKey("StoreId", "LocationCode");

                b.ToTable("StoreFulfillmentLocations");
            });

            // Exchange rates per store and target currency.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreMultiCurrency", b =>
            {
                b.Property<string>("StoreId")
                    .HasColumnType("TEXT");

                b.Property<string>("ToCurrency")
                    .HasColumnType("TEXT");

                // ExchangeRate is stored as TEXT, while ExchangeRateAmount and ExchangeRateLcy use
                // decimal(18,5).
                b.Property<decimal>("ExchangeRate")
                    .HasColumnType("TEXT");

                b.Property<decimal>("ExchangeRateAmount")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("ExchangeRateLcy")
                    .HasColumnType("decimal(18,5)");

                // Required but outside the key.
                b.Property<string>("FromCurrency")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                // The key is StoreId plus ToCurrency. Two rows for the same store and target
                // currency that differ only in FromCurrency collide.
                b.HasKey("StoreId", "ToCurrency");

                b.ToTable("StoreMultiCurrencies");
            });

            // Per-store payment method settings, keyed by store and method code.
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

                // AllowForTenderDiscount is present here and not on PaymentMethod.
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

                // Optional here and capped at 10 characters.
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

                // One row per store and method code. Method M1 can be configured differently for
                // stores S1 and S2.
                b.HasKey("StoreId", "PaymentMethodCode");

                // Index on PaymentMethodCode alone, since the composite key begins with StoreId
                // and cannot serve lookups by method.
                b.HasIndex("PaymentMethodCode");

                // A separate non-unique index on StoreId, next to the key that starts with the
                // same column.
                b.HasIndex("StoreId");

                // The table name StorePaymentMethods is given with an explicit null schema, so it
                // lives in the default schema.
                b.ToTable("StorePaymentMethods", (string)null);
            });

            // Suspended sales keyed by SuspendId, with lines and store links declared further
            // down.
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

                // ExpiresAt is non-nullable and indexed below, so sales can be filtered or ordered
                // by expiry without a scan.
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

                // HasDefaultValue(false) gives the column a database default. When the property
                // holds false, which is the CLR default, EF Core omits it from the INSERT and the
                // database default is written.
                b.Property<bool>("PushedToRemote")
                    .ValueGeneratedOnAdd()
                    .HasDefaultValue(false)
                    .HasColumnType("INTEGER");

                // RecalledAt and RecalledByStaffId are both nullable.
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

                // The nullable foreign key of the optional relationship to Staff declared further
                // down. OriginalStaffId above is a separate plain int.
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
                    .HasColumnType("decimal(18,2)");

                b.Property<int?>("TransactionDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");

                b.Property<decimal>("TransactionDiscountPct")
                    .HasColumnType("decimal(5,2)");

                b.Property<string>("TransactionDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("SuspendId");

                b.HasIndex("ExpiresAt");

                // Unique: a second suspended sale with an IdempotencyKey already stored is
                // rejected at SaveChanges.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();

                b.HasIndex("StaffNavigationId");

                // Composite index on StoreId then Status. It serves queries by store, or by store
                // and status, and also the cascade from Store.
                b.HasIndex("StoreId", "Status");

                b.ToTable("SuspendedSales");
            });

            // Lines of a suspended sale, keyed by a generated integer Id.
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

                // QtyPerUom keeps five decimal places, while Quantity keeps two.
                b.Property<decimal>("QtyPerUom")
                    .HasColumnType("decimal(18,5)");

                b.Property<decimal>("Quantity")
                    .HasColumnType("decimal(18,2)");

                // Required and the foreign key of the cascade relationship to SuspendedSale. It is
                // capped at 50 like SuspendedSale.SuspendId.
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

                // Nullable decimal(18,2), so a line can have no value recorded here.
                b.Property<decimal?>("UomPriceBasis")
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("VariantCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // Index on the foreign-key column used when loading a suspended sale's Lines and
                // by the cascade delete.
                b.HasIndex("SuspendId");

                b.ToTable("SuspendedSaleLines");
            });

            // Sync status kept per entity name, one row per EntityName.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SyncState", b =>
            {
                b.Property<string>("EntityName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // LastCursor is optional and capped at 100 characters. LastError allows up to
                // 2000.
                b.Property<string>("LastCursor")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("LastError")
                    .HasMaxLength(2000)
                    .HasColumnType("TEXT");

                // LastRunUtc and LastSuccessUtc are nullable, so a name with no run recorded holds
                // null in both.
                b.Property<DateTime?>("LastRunUtc")
                    .HasColumnType("TEXT");

                b.Property<DateTime?>("LastSuccessUtc")
                    .HasColumnType("TEXT");

                // Status is an int column.
                b.Property<int>("Status")
                    .HasColumnType("INTEGER");

                b.HasKey("EntityName");

                b.ToTable("SyncStates");
            });

            // Threshold tiers of a discount, keyed by Id and DiscountName.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ThresholdTier", b =>
            {
                // Part of the key but with no ValueGeneratedOnAdd, so the caller supplies Id. The
                // pair of Id and DiscountName must be unique.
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

                b.HasKey("Id", "DiscountName");

                b.ToTable("ThresholdTiers");
            });

            // Transfer order headers keyed by No.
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

                // Id is an int column that is neither the key nor generated, so it holds whatever
                // the caller sets, 0 if unset.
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

                // PostingDate, ReceiptDate and ShipmentDate are all nullable.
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

                // Separate non-unique indexes on TransferFromCode and TransferToCode let orders be
                // found by either location.
                b.HasIndex("TransferFromCode");

                b.HasIndex("TransferToCode");

                b.ToTable("TransferOrders");
            });

            // Transfer order lines keyed by document number and line number.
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

                // Id is an int that is neither the key nor generated, as on TransferOrder.
                b.Property<int>("Id")
                    .HasColumnType("INTEGER");

                b.Property<string>("ItemNo")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // All quantity columns use decimal(18,5), so a value such as 2.50000 keeps five
                // decimal places.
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

                // VariantCode is required here, while most other entities leave VariantCode
                // optional.
                b.Property<string>("VariantCode")
                    .IsRequired()
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.HasKey("DocumentNo", "LineNo");

                b.HasIndex("DocumentNo");

                b.ToTable("TransferOrderLines");
            });

            // Links between users and staff codes.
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

                // Composite key on UserId and StaffCode. One user may link to several staff codes
                // and one staff code to several users, but each pair only once.
                b.HasKey("UserId", "StaffCode");

                b.ToTable("UserStaffLinks");
            });

            // Validation list entries keyed by ValidationPeriodId with a required description.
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

            // Validation periods keyed by ValidationPeriodId.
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

                // EndTime and StartTime are required strings capped at 20 characters, not time
                // values.
                b.Property<string>("EndTime")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // One bool column per weekday, each held as an integer, so every combination of
                // days can be stored.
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

            // VAT setup rows keyed by business and product posting group.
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

                // decimal(5,2), so a percentage such as 21.00 fits. The largest value the declared
                // type holds is 999.99.
                b.Property<decimal>("VatPct")
                    .HasColumnType("decimal(5,2)");

                // One row per pair of business and product posting group.
                b.HasKey("VatBusPostingGroup", "VatProdPostingGroup");

                b.ToTable("VatSetups");
            });

            // Voided transactions keyed by a generated integer Id. The entity has no SystemId
            // column.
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

                // ShiftId is required and indexed below, but no relationship to Shift is declared
                // in this model.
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

                // Non-unique index on ShiftId, so the voids of one shift can be found without a
                // full scan.
                b.HasIndex("ShiftId");

                b.ToTable("VoidedTransactions");
            });

            // From here on, entities already declared are revisited only to add relationships and
            // navigations. The foreign-key properties declared above keep their types and lengths.
            // Drawer to Store is optional, because Drawer.Store is nullable and IsRequired is not
            // called here.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
            {
                // Restrict: deleting a store that a drawer still points to is refused rather than
                // cascaded. WithMany() with no argument means Store exposes no collection back to
                // drawers.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict);

                // Registers StoreNavigation as the reference navigation on Drawer for this
                // relationship.
                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                // Required and Cascade. Deleting item I1 also deletes every barcode whose ItemNo
                // is I1, and a barcode cannot be saved without an ItemNo that matches an existing
                // item.
                b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                    .WithMany()
                    .HasForeignKey("ItemNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("ItemNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                // WithMany("Payments") pairs this relationship with the Payments collection on
                // RetailTransaction. Cascade deletes a transaction's payment lines together with
                // it.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Payments")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("TransactionNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
            {
                // Optional, because PosDevice.StoreId is nullable. Restrict refuses deleting a
                // store that devices still reference.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Restrict);

                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
            {
                // Required and Restrict. A quick cash button needs an existing payment method, and
                // a method with buttons pointing to it cannot be deleted until those buttons are
                // removed.
                b.HasOne("BRARATIA.App.Data.Entities.PaymentMethod", "PaymentMethodNavigation")
                    .WithMany()
                    .HasForeignKey("PaymentMethodCode")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("PaymentMethodNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
            {
                // Cascade through the Lines collection. Deleting transaction R1 deletes its lines,
                // and by the relationship above, its payment lines too.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("TransactionNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
            {
                // Required and Restrict. A sales profile needs an existing store, and it blocks
                // deleting that store.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                // Both of a shift's links are required and Restrict. A staff member or store with
                // shifts recorded cannot be deleted while those shifts remain.
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffId")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                // Second required Restrict relationship of Shift, this time through StoreId.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                // StaffNavigation and StoreNavigation are the two reference navigations on Shift,
                // one per relationship above.
                b.Navigation("StaffNavigation");

                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliationLine", b =>
            {
                // Cascade through the Lines collection on ShiftReconciliation, so deleting a
                // reconciliation removes its lines.
                b.HasOne("BRARATIA.App.Data.Entities.ShiftReconciliation", "ShiftReconciliation")
                    .WithMany("Lines")
                    .HasForeignKey("ShiftReconciliationId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("ShiftReconciliation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                // Required and Restrict. Deleting store S1 is refused while any Staff row has
                // Store S1, even where other relationships to Store would cascade.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                // Optional, through the nullable StaffNavigationId. No OnDelete is given, so EF
                // Core's default for optional relationships applies.
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffNavigationId");

                // Required and Cascade. A store delete that passes every Restrict check above also
                // deletes that store's suspended sales, and through the next relationship, their
                // lines.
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
                // Cascade through Lines. Deleting suspended sale S1 removes every line whose
                // SuspendId is S1.
                b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("SuspendId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("SuspendedSaleNavigation");
            });

            // Declares the collection navigations of RetailTransaction. The names must match the
            // WithMany arguments in the PaymentLine and RetailTransactionLine relationships above,
            // or the two sides would not pair up.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Navigation("Lines");

                b.Navigation("Payments");
            });

            // The Lines collection on ShiftReconciliation, matching WithMany("Lines") in the
            // ShiftReconciliationLine relationship.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                b.Navigation("Lines");
            });

            // The Lines collection on SuspendedSale, matching WithMany("Lines") in the
            // SuspendedSaleLine relationship.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                b.Navigation("Lines");
            });
#pragma warning restore 612, 618
        }
    }
}
