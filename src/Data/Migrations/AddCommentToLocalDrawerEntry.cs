/*
 * Adds a required Comment text column to the LocalDrawerEntries table and removes it again on
 * rollback. EF Core runs Up when the database moves forward past this migration and Down when it
 * moves back, so the two must stay exact opposites: Up creates the column, and Down drops it along
 * with whatever it holds. BuildTargetModel touches no data. It records the whole model as it
 * stands once Up has run: every entity, key, index and relationship. Its Comment entry under
 * LocalDrawerEntry must agree with the column Up creates. Column types throughout are TEXT and
 * INTEGER, plus declared decimal types on many amount and rate columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using BRARATIA.App.Data;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// Ties this migration to BraratiaDbContext. EF Core applies migrations in the order of the id in
    /// the Migration attribute below.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260910091102_AddCommentToLocalDrawerEntry")]
    public class AddCommentToLocalDrawerEntry : Migration
    {
        /// <summary>
        /// Runs when the database is updated to this migration or past it. The new column is NOT
        /// NULL, so rows already in LocalDrawerEntries need a value the moment the column appears.
        /// The defaultValue supplies it. Without a default, adding a NOT NULL column to an existing
        /// table is rejected.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Type, nullability and the absence of a maxLength here must match the Comment
            // property recorded for LocalDrawerEntry in BuildTargetModel, because that record is
            // what EF treats as the schema after this step.
            migrationBuilder.AddColumn<string>(
                name: "Comment",
                table: "LocalDrawerEntries",
                type: "TEXT",
                nullable: false,
                defaultValue: "");
        }

        /// <summary>
        /// Reverses Up when the database is rolled back to the migration before this one. Every
        /// comment saved since Up ran is discarded with the column. The other columns and all rows
        /// of LocalDrawerEntries remain.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping needs only the column and table names. The type, nullability and default
            // given in Up play no part in the reverse step.
            migrationBuilder.DropColumn(
                name: "Comment",
                table: "LocalDrawerEntries");
        }

        /// <summary>
        /// Describes the complete model after Up has run. Entities are named by string rather than
        /// by CLR type, so the description keeps working when the entity classes change later. EF
        /// reads it as the target state of this migration. It issues no SQL of its own.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core version tied to this model as an annotation. It is metadata only
            // and shapes no table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.13");

            // One row per price group code. The code is the primary key, limited to 20 characters
            // in the model, while the column type stays plain TEXT.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.AllPriceGroup", b =>
                {
                    b.Property<string>("PriceGroup")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // An int kept as INTEGER. The same PricingPriority column appears on
                    // PriceGroupDiscount, PriceGroupStore and PricingPriorityRow, but no
                    // relationship in this model links them.
                    b.Property<int>("PricingPriority")
                        .HasColumnType("INTEGER");

                    // Nullable Guid, so a row may exist without one. The value is kept as TEXT
                    // because the column declares no GUID type.
                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    // Non-nullable DateTime kept as TEXT. A row saved without setting it receives
                    // DateTime's default value rather than NULL.
                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("PriceGroup");

                    // Maps AllPriceGroup to the AllPriceGroups table. Renaming the table means
                    // changing this mapping and adding a migration that renames the real table.
                    b.ToTable("AllPriceGroups");
                });

            // Card types are scoped by store and payment method. No foreign key is configured for
            // StoreId or PaymentMethodCode, so the database does not check these values against
            // Stores or PaymentMethods.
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

                    // A bool kept as INTEGER, with 1 for true and 0 for false. The same pattern
                    // holds for every bool in this model.
                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // The three-part key lets one Code repeat under different store and payment
                    // method pairs, but only once within a pair. For example, store S1 with method
                    // M can hold code V once, while S2 with M can hold its own V.
                    b.HasKey("StoreId", "PaymentMethodCode", "Code");

                    b.ToTable("CardTypes");
                });

            // Reason codes for cash discrepancies, keyed by Code. AppliesTo and Description are
            // required but carry no length limit.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CashDiscrepancyReason", b =>
                {
                    b.Property<string>("Code")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // IsRequired makes the column NOT NULL, so an insert with a null AppliesTo
                    // fails at the database. No HasMaxLength means the model places no cap on its
                    // length.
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

                    b.HasKey("Code");

                    b.ToTable("CashDiscrepancyReasons");
                });

            // Holds a logo as a single text value per Id. The Id is a string key of up to 50
            // characters.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CompanyLogo", b =>
                {
                    b.Property<string>("Id")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // Required and unbounded, so the whole encoded image sits in one column of one
                    // row. Reading a CompanyLogo loads all of it.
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

            // Country or region codes keyed by Code, up to 10 characters. Customer.CountryRegion
            // and ShipToAddress.CountryRegion share that 10-character limit, but no foreign key
            // ties them to this table.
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

            // Customer master data keyed by No. Apart from No and Name, every string column here
            // lacks IsRequired, so it may be null.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Customer", b =>
                {
                    b.Property<string>("No")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Address")
                        .HasColumnType("TEXT");

                    // Declared decimal(18,2): up to eighteen digits, two of them after the point.
                    // A balance such as 1234.56 fits that shape.
                    b.Property<decimal>("BalanceLcy")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("City")
                        .HasColumnType("TEXT");

                    // Same 10-character limit as CountryRegion.Code. The value is not checked
                    // against that table because no relationship is configured.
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

                    // Nullable and without an index. Unlike the IdempotencyKey on
                    // RetailTransaction, uniqueness is not enforced here.
                    b.Property<string>("IdempotencyKey")
                        .HasColumnType("TEXT");

                    b.Property<string>("LocationCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // The only required non-key column on Customer. An insert with a null Name
                    // fails the NOT NULL constraint.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // A nullable string with no length limit. The database places no restriction
                    // on which values it may hold.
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

                    // Keyed by No alone, so each customer number appears once. ShipToAddress rows
                    // refer to it through CustomerNo without a configured foreign key.
                    b.HasKey("No");

                    b.ToTable("Customers");
                });

            // Customer templates keyed by Code, with a required Description of up to 100
            // characters.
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

                    // A bool kept as 0 or 1. No constraint elsewhere in the schema reads it, so
                    // any effect it has depends on the code that loads the template.
                    b.Property<bool>("TaxRegistrationIdMandatory")
                        .HasColumnType("INTEGER");

                    b.HasKey("Code");

                    b.ToTable("CustomerTemplates");
                });

            // Denomination rows are grouped under a store and a payment method. The key includes
            // the amount itself.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Denomination", b =>
                {
                    b.Property<string>("StoreId")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethodCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    // Declared decimal(18,2) and part of the primary key. Two values that compare
                    // equal collide as keys.
                    b.Property<decimal>("PayValue")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // An int column. The meaning of each number is decided by the code that writes
                    // it, since the database only stores the integer.
                    b.Property<int>("PayType")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // The key includes the decimal PayValue, so a store and payment method pair
                    // can list each value once. For example, S1 with method M can hold 5.00 once,
                    // while 10.00 under the same pair is a separate row.
                    b.HasKey("StoreId", "PaymentMethodCode", "PayValue");

                    b.ToTable("Denominations");
                });

            // Discount definitions keyed by Discount2Type together with Name. Many dates, amounts
            // and percentages sit on each row.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Discount", b =>
                {
                    b.Property<string>("Discount2Type")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // No IsRequired here, yet as part of the primary key Name can never be null,
                    // because EF treats every key property as required.
                    b.Property<string>("Name")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Declared decimal(18,2), in contrast to the int DiscountValue and the
                    // decimal(18,5) percentage columns on the same row.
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

                    // An int, so fractional values cannot be stored here. Fractional rates go in
                    // the decimal(18,5) percentage columns.
                    b.Property<int>("DiscountValue")
                        .HasColumnType("INTEGER");

                    // Nullable DateTime. A null leaves the date unset, and a set value is kept as
                    // TEXT. Startdate, StartingDate and ExpirationDate follow the same rule.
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

                    // Declared decimal(18,5): five places after the point, so a rate such as
                    // 12.34567 fits the declared shape.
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

                    // Composite key. The same Name may appear under different Discount2Type
                    // values, but only once under each type.
                    b.HasKey("Discount2Type", "Name");

                    b.ToTable("Discounts");
                });

            // Lines belonging to a discount. Each line is identified by the discount's type and
            // name plus an item number and a code.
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

                    // The four-part key allows one row per item and code within a discount.
                    // Because the key order starts with Discount2Type and DiscountName, this key
                    // does not help lookups by item alone.
                    b.HasKey("Discount2Type", "DiscountName", "Itemno", "Code");

                    // The primary key index starts with Discount2Type, so it cannot serve a search
                    // by Itemno on its own. This separate non-unique index covers that search.
                    b.HasIndex("Itemno");

                    b.ToTable("DiscountLinesparts");
                });

            // Cash drawers keyed by Id, up to 20 characters. The Store column refers to Stores
            // through the relationship declared further down.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
                {
                    b.Property<string>("Id")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Declared decimal(18,2). No other column in this model refers to it.
                    b.Property<decimal>("Amount")
                        .HasColumnType("decimal(18,2)");

                    b.Property<bool>("Blocked")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Lacks IsRequired, so a drawer can exist with no store. The relationship
                    // further down is therefore optional.
                    b.Property<string>("Store")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Indexes the Store foreign key column, so finding the drawers of one store,
                    // or checking for them before a store is deleted, uses the index.
                    b.HasIndex("Store");

                    b.ToTable("Drawers");
                });

            // Accounts keyed per store and reason code. Neither key column declares a length, and
            // no foreign key links them to Stores or Reasons.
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

                    // An int kept as INTEGER. The key cannot tell two Type values apart, so one
                    // store and reason code pair holds exactly one Type.
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("StoreId", "ReasonCode");

                    b.ToTable("IncomeExpenseAccounts");
                });

            // Item master keyed by No. The item itself carries the base unit of measure, tax
            // group, tax rate and price excluding tax.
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

                    // A decimal with no declared precision, kept as TEXT. In this it differs from
                    // Inventory just below, which is declared decimal(18,2).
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

                    // Declared decimal(5,2): up to three digits before the point and two after. A
                    // rate such as 17.50 fits the declared shape.
                    b.Property<decimal>("TaxRate")
                        .HasColumnType("decimal(5,2)");

                    // Declared decimal(18,2). The column name states the price is held excluding
                    // tax, with TaxRate beside it on the same row.
                    b.Property<decimal>("UnitPriceExclTax")
                        .HasColumnType("decimal(18,2)");

                    b.HasKey("No");

                    // Non-unique index on Description. Two items may share a description, and
                    // searches or ordering by description can use the index.
                    b.HasIndex("Description");

                    b.ToTable("Items");
                });

            // Barcodes linked to items. The integer key is assigned by the database when a row is
            // inserted, so code that adds a barcode leaves Id unset.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Required and up to 50 characters. Its index further down is not unique, so
                    // the database accepts the same barcode on more than one row.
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

                    // Optional. A barcode with a null VariantCode belongs to the item as a whole
                    // rather than to one variant.
                    b.Property<string>("VariantCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Non-unique index that lets a barcode lookup find matching rows without
                    // scanning the table.
                    b.HasIndex("Barcode");

                    // Indexes the foreign key to Items. It serves both fetching an item's barcodes
                    // and the cascade delete declared further down.
                    b.HasIndex("ItemNo");

                    b.ToTable("ItemBarcodes");
                });

            // Units of measure per item. The key allows each unit Code once per item.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemUnitOfMeasure", b =>
                {
                    b.Property<string>("ItemNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    // Declared decimal(18,5), so conversion factors with up to five places after
                    // the point, such as 0.08333, fit the declared shape.
                    b.Property<decimal>("QtyPerUnitOfMeasure")
                        .HasColumnType("decimal(18,5)");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // The composite key lets codes repeat across items. No foreign key to Items is
                    // configured, so the database does not check ItemNo.
                    b.HasKey("ItemNo", "Code");

                    b.ToTable("ItemUnitsOfMeasure");
                });

            // Item variants keyed by item number and variant code, each with its own blocked flags
            // and quantity.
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

                    // Declared decimal(18,2). Here the quantity belongs to the variant, next to
                    // the item-level quantities on Item.
                    b.Property<decimal>("QtyByLocation")
                        .HasColumnType("decimal(18,2)");

                    b.Property<bool>("SalesBlocked")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // One row per variant code within an item. As with units of measure, no
                    // foreign key ties ItemNo to Items.
                    b.HasKey("ItemNo", "Code");

                    b.ToTable("ItemVariants");
                });

            // The entity this migration changes. Entries get an integer key assigned on insert and
            // carry drawer, store, shift, staff and payment details.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalDrawerEntry", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("Amount")
                        .HasColumnType("decimal(18,2)");

                    // Added by this migration. IsRequired matches the NOT NULL column created in
                    // Up, and the missing HasMaxLength matches the missing maxLength there.
                    b.Property<string>("Comment")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // A DateTime kept as TEXT, unlike PostingDate and PostingTime further down,
                    // which are plain strings.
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

                    // Required, but not indexed or unique in this model, unlike the unique
                    // IdempotencyKey indexes on RetailTransaction and SuspendedSale.
                    b.Property<string>("IdempotencyKey")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethod")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Posting date and time are strings of up to 20 characters, not DateTime
                    // values. The database compares and sorts them as text, so their order depends
                    // on the format used when they were written.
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

                    // A plain int with no foreign key to Staff, so the database does not check it
                    // against existing staff rows.
                    b.Property<int>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // A flag kept as 0 or 1. Nothing in the schema changes it, so the code that
                    // writes entries must set and update it.
                    b.Property<bool>("SyncedToBC")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("LocalDrawerEntries");
                });

            // Key and value pairs keyed by Key, up to 100 characters. Value is required and
            // limited to 1000 characters in the model.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalSetting", b =>
                {
                    b.Property<string>("Key")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Non-nullable, unlike the nullable SystemId on most other entities, so every
                    // setting row carries a Guid.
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

            // Counters keyed by device and counter type, with no SystemId columns. Each device
            // holds one row per counter type.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.NumberCounter", b =>
                {
                    b.Property<string>("DeviceId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>("CounterType")
                        .HasColumnType("INTEGER");

                    // Both counters are longs kept as INTEGER, so values beyond the range of an
                    // int fit.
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

                    // The two-part key means a device can hold several counters, but never two of
                    // the same type.
                    b.HasKey("DeviceId", "CounterType");

                    b.ToTable("NumberCounters");
                });

            // Payment lines of a retail transaction. The integer key is assigned by the database
            // on insert.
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

                    // A decimal with no declared precision, kept as TEXT, while the amount columns
                    // beside it are declared decimal(18,2).
                    b.Property<decimal>("ExchangeRate")
                        .HasColumnType("TEXT");

                    // An ordinary int. Because the key is Id alone, LineNo is not part of any key
                    // or unique index.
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

                    // Non-nullable Guid, as on RetailTransaction and its lines, where most other
                    // entities use a nullable one.
                    b.Property<Guid>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("TenderDiscount")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("TransactionNo")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Indexes the foreign key to RetailTransactions. It serves loading a
                    // transaction's payments and the cascade delete declared further down.
                    b.HasIndex("TransactionNo");

                    b.ToTable("PaymentLines");
                });

            // Payment methods keyed by Code. Besides settings such as surcharge and overtender,
            // each row carries flags for which drawer operations allow the method.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentMethod", b =>
                {
                    b.Property<string>("Code")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Four separate bools, one per drawer operation: add to drawer, closing
                    // amount, remove from drawer and starting amount. Each is checked on its own
                    // row value, since no constraint relates them.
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

                    // Required with no length limit, whereas StorePaymentMethod declares its
                    // Currency optional and limited to 10 characters.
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

                    // Declared decimal(18,2), beside the int Overtender just below.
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

                    b.Property<decimal>("SurchargePct")
                        .HasColumnType("decimal(18,2)");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Code is the key referenced by QuickCash.PaymentMethodCode. Because that link
                    // restricts deletes, a method with quick-cash rows cannot be removed until
                    // they are gone.
                    b.HasKey("Code");

                    b.ToTable("PaymentMethods");
                });

            // Administration settings keyed by a Code of up to 50 characters. Most columns are
            // bool flags kept as INTEGER.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosAdministration", b =>
                {
                    b.Property<string>("Code")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // Required payment codes stored as text. No relationship to PaymentMethods is
                    // configured, so the database does not check them.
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

                    b.HasKey("Code");

                    b.ToTable("PosAdministrations");
                });

            // Devices keyed by DeviceId, up to 20 characters, each with a required name and
            // hardware profile.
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

                    // Optional, so a device may have no store. The optional relationship further
                    // down restricts store deletes while a device still refers to the store.
                    b.Property<string>("StoreId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("DeviceId");

                    // Indexes the StoreId foreign key for lookups by store and for the delete
                    // check against Stores.
                    b.HasIndex("StoreId");

                    b.ToTable("PosDevices");
                });

            // Users keyed by UserName, up to 50 characters. Both email columns are optional and
            // limited to 250 characters.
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

            // Per-user setup keyed by UserId, so each user has at most one row.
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

                    b.ToTable("PosUserSetups");
                });

            // Price list lines keyed by list code and line number. Each line carries an asset,
            // optional dates, a currency, a unit of measure and a unit price.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Price", b =>
                {
                    b.Property<string>("PriceListCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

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

                    // Nullable. A missing EndingDate is kept as NULL rather than as a placeholder
                    // date.
                    b.Property<DateTime?>("EndingDate")
                        .HasColumnType("TEXT");

                    // Declared decimal(18,2), so fractional minimums such as 2.50 fit the declared
                    // shape.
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

                    // The composite key allows LineNo to repeat across price lists, but only once
                    // within a list.
                    b.HasKey("PriceListCode", "LineNo");

                    // The key starts with PriceListCode, so finding the prices for an AssetNo
                    // across all lists needs this separate non-unique index.
                    b.HasIndex("AssetNo");

                    b.ToTable("Prices");
                });

            // Links price groups to discounts. The two-part key allows each discount name once per
            // group.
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

                    b.HasKey("PriceGroup", "DiscountName");

                    b.ToTable("PriceGroupDiscounts");
                });

            // Links price groups to stores. Both key columns allow up to 100 characters here.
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

                    // One row per price group and store pair. The same group can appear for many
                    // stores.
                    b.HasKey("PriceGroup", "StoreId");

                    b.ToTable("PriceGroupStores");
                });

            // Named priorities keyed by PricingPriorityName, up to 20 characters.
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

                    // The second argument is the schema, and null leaves it unset. The table name
                    // differs from the entity name, so this mapping alone ties PricingPriorityRow
                    // to PricingPriorities.
                    b.ToTable("PricingPriorities", (string)null);
                });

            // Quick cash amounts, each tied to a required payment method and ordered by an int
            // SortOrder.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
                {
                    // Assigned by the database when a row is inserted, like the other int keys
                    // marked ValueGeneratedOnAdd.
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

                    b.Property<int>("SortOrder")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Indexes the foreign key to PaymentMethods. It serves lookups by method and
                    // the restrict check when a payment method is deleted.
                    b.HasIndex("PaymentMethodCode");

                    // The entity QuickCash is stored in QuickCashButtons, so the mapping rather
                    // than the class name decides the table.
                    b.ToTable("QuickCashButtons");
                });

            // Reason codes with an active flag and two int classifiers, Purpose and Type.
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

                    b.Property<int>("Purpose")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Code");

                    b.ToTable("Reasons");
                });

            // Reconciliation settings keyed by an int No that the database assigns on insert.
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

                    // A decimal with no declared precision, kept as TEXT. Store carries a column
                    // of the same name with the same storage, but the schema does not relate the
                    // two.
                    b.Property<decimal>("OverShortTolerance")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("No");

                    b.ToTable("ReconciliationConfigs");
                });

            // One row per store, keyed by StoreId. StoreName is optional and unbounded.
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

            // Retail transactions keyed by No, up to 50 characters. Their lines and payments hang
            // off this row through two cascading relationships.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
                {
                    b.Property<string>("No")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // Declared decimal(18,2). The total columns on this row are stored side by
                    // side, and the database does not check any sum between them.
                    b.Property<decimal>("AmountExclTax")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("AmountInclTax")
                        .HasColumnType("decimal(18,2)");

                    b.Property<bool>("BcPostedStatus")
                        .HasColumnType("INTEGER");

                    b.Property<string>("BcReceiptNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Nullable. An unset value stays NULL, and the index further down covers this
                    // column.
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

                    // An int kept as INTEGER. Its meaning comes from the code that writes it.
                    b.Property<int>("DocumentType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Drawer")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Required and limited to 50 characters. It carries the unique index further
                    // down.
                    b.Property<string>("IdempotencyKey")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("LineDiscountTotal")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("OriginalReceiptNo")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // Declared decimal(5,2): up to three digits before the point and two after.
                    b.Property<decimal>("PaymentDiscountPct")
                        .HasColumnType("decimal(5,2)");

                    b.Property<int>("PosStatus")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("PostingDateTime")
                        .HasColumnType("TEXT");

                    b.Property<string>("ReceiptEmailAddress")
                        .HasMaxLength(80)
                        .HasColumnType("TEXT");

                    // Required with no length limit, whereas BcReceiptNo further up is optional
                    // and limited to 20 characters.
                    b.Property<string>("ReceiptNo")
                        .IsRequired()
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

                    // Nullable int. A transaction without a recorded override staff keeps NULL
                    // here.
                    b.Property<int?>("TransactionDiscountOverrideStaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TransactionDiscountReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("No");

                    // Non-unique index on a nullable date column, so queries that filter or order
                    // by it can avoid a full scan.
                    b.HasIndex("BcSyncedAt");

                    // Unique. A second insert that reuses an IdempotencyKey already stored fails
                    // with a constraint error instead of adding another transaction.
                    b.HasIndex("IdempotencyKey")
                        .IsUnique();

                    // Nullable and indexed without uniqueness, so several transactions may point
                    // back at the same receipt number. Finding them uses the index.
                    b.HasIndex("OriginalReceiptNo");

                    b.ToTable("RetailTransactions");
                });

            // Lines of a retail transaction. The integer key is assigned on insert, and the lines
            // link to their transaction by TransactionNo.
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

                    b.Property<int?>("LineDiscountOverrideStaffId")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("LineDiscountPct")
                        .HasColumnType("decimal(5,2)");

                    b.Property<string>("LineDiscountReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // LineNo is an ordinary column because the key is Id alone. OriginalLineNo
                    // beside it is nullable and carries no relationship.
                    b.Property<int>("LineNo")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LineStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OriginalLineNo")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PosStatus")
                        .HasColumnType("INTEGER");

                    // Declared decimal(18,2), so fractional quantities such as 1.25 fit the
                    // declared shape.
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

                    // Optional void details, with up to 20 characters for the code and 100 for the
                    // comment. They sit next to the Voided flag on the same row.
                    b.Property<string>("VoidReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("VoidReasonComment")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<bool>("Voided")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Indexes the foreign key to RetailTransactions. It serves loading a
                    // transaction's lines and the cascade delete declared further down.
                    b.HasIndex("TransactionNo");

                    b.ToTable("RetailTransactionLines");
                });

            // Salespersons keyed by Code, which declares no length. CommissionPct is a decimal
            // with no declared precision, kept as TEXT.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesPerson", b =>
                {
                    b.Property<string>("Code")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Blocked")
                        .HasColumnType("INTEGER");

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

            // Sales profiles keyed by ProfileId, each tied to a required Store through a
            // restricting relationship.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
                {
                    b.Property<string>("ProfileId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Required text of up to 20 characters. No relationship to Drawers is
                    // configured, so the database does not check it.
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

                    // Indexes the Store foreign key for lookups by store and for the restrict
                    // check on store deletes.
                    b.HasIndex("Store");

                    b.ToTable("SalesProfiles");
                });

            // Keyed by SecurityOperation alone, so each operation has exactly one row and
            // therefore one SecurityRole. Giving an operation a different role means updating that
            // row.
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

            // Log rows keyed by an integer assigned on insert. Each row records one attempt with
            // its time, keys, outcome and optional details.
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

                    // Optional and limited to 500 characters in the model, while RequestPayload
                    // further down has no limit.
                    b.Property<string>("ErrorText")
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    // Nullable int. A row for an attempt with no recorded status keeps NULL.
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

                    // Non-unique, so many log rows may share a ClientKey. The index makes
                    // gathering them cheap.
                    b.HasIndex("ClientKey");

                    b.ToTable("SenderLogs");
                });

            // Shifts keyed by ShiftId, up to 50 characters. Each shift holds a required store and
            // staff member through restricting relationships.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
                {
                    b.Property<string>("ShiftId")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("BcShiftCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Nullable decimal(18,2), while StartingAmount is required. A shift can exist
                    // with no closing amount.
                    b.Property<decimal?>("ClosingAmount")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("DeviceId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("DiscrepancyReasonCode")
                        .HasColumnType("TEXT");

                    // Nullable. A shift with no end time keeps NULL here.
                    b.Property<DateTime?>("EndDateTime")
                        .HasColumnType("TEXT");

                    // Required and limited to 50 characters, but not indexed or unique in this
                    // model.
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
                        .HasColumnType("decimal(18,2)");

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

                    // Indexes the StoreId foreign key for lookups by store and for the restrict
                    // check on store deletes.
                    b.HasIndex("StoreId");

                    // Composite index led by StaffId. It serves lookups by staff alone and by
                    // staff plus status, such as finding one staff member's shifts in a given
                    // status, and it also covers the StaffId foreign key.
                    b.HasIndex("StaffId", "Status");

                    b.ToTable("Shifts");
                });

            // Reconciliation headers keyed by a Guid. Each header carries store, shift, register
            // and cashier references as plain text.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
                {
                    // A Guid key marked ValueGeneratedOnAdd. EF Core creates the GUID when the
                    // entity is added, unless one is already set.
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

                    // Required text with no relationship to Shifts, so the database does not check
                    // the value against that table.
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

                    // A decimal with no declared precision, kept as TEXT. The database does not
                    // compute it from the lines.
                    b.Property<decimal>("TotalVariance")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("ShiftReconciliations");
                });

            // Reconciliation lines per payment method, linked to their header by
            // ShiftReconciliationId.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliationLine", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Comment")
                        .HasColumnType("TEXT");

                    // Declared, expected and variance amounts are decimals with no declared
                    // precision, kept as TEXT. The database stores whatever values are written and
                    // does not check any sum between them.
                    b.Property<decimal>("DeclaredAmount")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("ExpectedAmount")
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethodCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("ShiftReconciliationId")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Variance")
                        .HasColumnType("TEXT");

                    b.Property<string>("VarianceReasonCode")
                        .HasColumnType("TEXT");

                    b.Property<bool>("WithinTolerance")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Indexes the foreign key to ShiftReconciliations. It serves loading a
                    // header's lines and the cascade delete declared further down.
                    b.HasIndex("ShiftReconciliationId");

                    b.ToTable("ShiftReconciliationLines");
                });

            // Ship-to addresses keyed by an integer assigned on insert. They are addressed per
            // customer by CustomerNo and Code.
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

                    // Required, but no relationship to Customers is configured, so the database
                    // does not check the value.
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

                    b.Property<string>("PostCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CustomerNo");

                    // A unique pair, so each customer can use a given Code once. For example,
                    // customer C1 may hold codes A and B, a second C1 with A is rejected, and C2
                    // with A is allowed.
                    b.HasIndex("CustomerNo", "Code")
                        .IsUnique();

                    b.ToTable("ShipToAddresses");
                });

            // Staff keyed by an integer assigned on insert, with approval flags, role, status and
            // a required store.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
                {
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

                    // Role and Status are ints kept as INTEGER. Their meaning comes from the code
                    // that reads them.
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

                    // Indexes the Store foreign key for lookups by store and for the restrict
                    // check on store deletes.
                    b.HasIndex("Store");

                    b.ToTable("Staff");
                });

            // Stores keyed by Id, up to 20 characters. The row holds address data, reconciliation
            // flags, return limits, number formats and counters.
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

                    // Nullable decimal(18,2). A store with no maximum keeps NULL here.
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

                    b.Property<string>("ReceiptNos")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Nullable int. A store with no return period keeps NULL here.
                    b.Property<int?>("ReturnPeriodDays")
                        .HasColumnType("INTEGER");

                    // ReturnReceiptLastValue, SalesReceiptLastValue and SuspendedSalesLastValue
                    // are longs kept as INTEGER. Each sits beside an int sequence length and a
                    // required text column for its series.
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

                    // Required format strings. The two limited to 50 characters differ from the
                    // return and suspend formats, which have no length limit.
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

                    b.HasKey("Id");

                    b.ToTable("Stores");
                });

            // Fulfillment locations per store. The composite key allows each LocationCode once per
            // store.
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

                    b.HasKey("StoreId", "LocationCode");

                    b.ToTable("StoreFulfillmentLocations");
                });

            // Exchange rates per store, keyed by StoreId together with ToCurrency.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreMultiCurrency", b =>
                {
                    b.Property<string>("StoreId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ToCurrency")
                        .HasColumnType("TEXT");

                    // A decimal with no declared precision, kept as TEXT, while ExchangeRateAmount
                    // and ExchangeRateLcy are declared decimal(18,5).
                    b.Property<decimal>("ExchangeRate")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("ExchangeRateAmount")
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("ExchangeRateLcy")
                        .HasColumnType("decimal(18,5)");

                    // Not part of the key, so a store holds one row per target currency and
                    // therefore one FromCurrency for each target.
                    b.Property<string>("FromCurrency")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("StoreId", "ToCurrency");

                    b.ToTable("StoreMultiCurrencies");
                });

            // Per-store payment method settings. The row carries the PaymentMethod columns, plus
            // tender-discount permission, a counting difference account, and surcharge account and
            // item.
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

                    // Optional and limited to 10 characters, unlike the required, unbounded
                    // Currency on PaymentMethod.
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

                    // One row per store and payment method pair. Neither key column has a
                    // configured relationship to Stores or PaymentMethods.
                    b.HasKey("StoreId", "PaymentMethodCode");

                    // The key leads with StoreId, so finding every store that uses one payment
                    // method relies on this separate index.
                    b.HasIndex("PaymentMethodCode");

                    b.HasIndex("StoreId");

                    // A null schema leaves the schema unset. The table keeps the name
                    // StorePaymentMethods.
                    b.ToTable("StorePaymentMethods", (string)null);
                });

            // Suspended sales keyed by SuspendId, with their lines, an expiry time, status and
            // optional recall details.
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

                    // A required DateTime kept as TEXT and indexed further down.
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

                    // RecalledAt and RecalledByStaffId are nullable. A sale that has not been
                    // recalled keeps NULL in both.
                    b.Property<DateTime?>("RecalledAt")
                        .HasColumnType("TEXT");

                    b.Property<int?>("RecalledByStaffId")
                        .HasColumnType("INTEGER");

                    // The foreign key column for the optional Staff relationship further down.
                    // OriginalStaffId and RecalledByStaffId are plain ints with no relationship.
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

                    // Non-unique index, so rows can be found by a range of expiry times without
                    // reading the whole table.
                    b.HasIndex("ExpiresAt");

                    // Unique. Inserting a second suspended sale with an IdempotencyKey already
                    // stored fails with a constraint error.
                    b.HasIndex("IdempotencyKey")
                        .IsUnique();

                    b.HasIndex("StaffNavigationId");

                    // Led by StoreId, so it serves the StoreId foreign key as well as lookups by
                    // store plus status.
                    b.HasIndex("StoreId", "Status");

                    b.ToTable("SuspendedSales");
                });

            // Lines of a suspended sale. The integer key is assigned on insert, and the lines link
            // to their sale by SuspendId.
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

                    // Declared decimal(18,5). UomPriceBasis further down is a nullable
                    // decimal(18,2), so a line may carry no value there.
                    b.Property<decimal>("QtyPerUom")
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("Quantity")
                        .HasColumnType("decimal(18,2)");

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

                    b.Property<decimal?>("UomPriceBasis")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("VariantCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Indexes the foreign key to SuspendedSales. It serves loading a sale's lines
                    // and the cascade delete declared further down.
                    b.HasIndex("SuspendId");

                    b.ToTable("SuspendedSaleLines");
                });

            // One row per EntityName, up to 100 characters. Each row holds a cursor, the last
            // error, two nullable run times and an int status.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SyncState", b =>
                {
                    b.Property<string>("EntityName")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("LastCursor")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Optional and limited to 2000 characters in the model. Null means no error
                    // text is stored.
                    b.Property<string>("LastError")
                        .HasMaxLength(2000)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastRunUtc")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastSuccessUtc")
                        .HasColumnType("TEXT");

                    b.Property<int>("Status")
                        .HasColumnType("INTEGER");

                    b.HasKey("EntityName");

                    b.ToTable("SyncStates");
                });

            // Tiers keyed by Id together with DiscountName, each with a calculation type and a
            // decimal value.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ThresholdTier", b =>
                {
                    // Not marked ValueGeneratedOnAdd because it is part of a composite key. The
                    // caller must supply Id on every insert.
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

                    // The same Id may repeat under different discount names, but only once within
                    // one DiscountName.
                    b.HasKey("Id", "DiscountName");

                    b.ToTable("ThresholdTiers");
                });

            // Transfer orders keyed by No, up to 20 characters, with from, to and in-transit
            // location codes and optional dates.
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

                    // A plain int outside the key, so the database neither assigns it nor checks
                    // it for uniqueness.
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

                    // Separate non-unique indexes on the from and to codes let lookups by either
                    // location avoid a full scan.
                    b.HasIndex("TransferFromCode");

                    b.HasIndex("TransferToCode");

                    b.ToTable("TransferOrders");
                });

            // Transfer order lines keyed by DocumentNo together with LineNo. No relationship to
            // TransferOrders is configured.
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

                    // All quantity columns are declared decimal(18,5). The database stores each
                    // independently and does not relate them.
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

                    // Required here, whereas VariantCode on barcodes, prices and sale lines is
                    // optional.
                    b.Property<string>("VariantCode")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.HasKey("DocumentNo", "LineNo");

                    b.HasIndex("DocumentNo");

                    b.ToTable("TransferOrderLines");
                });

            // Links users to staff codes. The two-part key lets a user map to several staff codes
            // and a staff code to several users, with each pair stored once.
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

                    b.HasKey("UserId", "StaffCode");

                    b.ToTable("UserStaffLinks");
                });

            // Entries keyed by ValidationPeriodId, with a required description.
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

            // Validity periods keyed by ValidationPeriodId. Each has optional start and end dates,
            // text start and end times, and one bool per weekday.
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

                    // Times are strings of up to 20 characters, not DateTime values. The database
                    // compares them as text.
                    b.Property<string>("EndTime")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // One bool column per weekday, each kept as 0 or 1 and checked independently.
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

            // VAT setup keyed by the business and product posting group pair, so each combination
            // has one row and one VatPct.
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

                    // Declared decimal(5,2): up to three digits before the point and two after,
                    // such as 20.00.
                    b.Property<decimal>("VatPct")
                        .HasColumnType("decimal(5,2)");

                    b.HasKey("VatBusPostingGroup", "VatProdPostingGroup");

                    b.ToTable("VatSetups");
                });

            // Voided transactions keyed by an integer assigned on insert. Each carries amount,
            // item count, optional reason and required shift and store.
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

                    // Indexes ShiftId, which has no configured relationship, so finding a shift's
                    // voided transactions avoids a full scan.
                    b.HasIndex("ShiftId");

                    b.ToTable("VoidedTransactions");
                });

            // From here the blocks revisit entities already described and add only relationships
            // and navigations. EF merges them with the earlier blocks for the same entity.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
                {
                    // Optional because Drawer.Store lacks IsRequired, so a drawer may have a null
                    // Store. Restrict means deleting a store that a drawer still refers to fails
                    // instead of changing the drawer. WithMany() with no name gives Store no
                    // collection of drawers.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
                {
                    // Required and cascading. Every barcode's ItemNo must match an item, and
                    // deleting an item deletes its barcodes.
                    b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                        .WithMany()
                        .HasForeignKey("ItemNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
                {
                    // WithMany("Payments") pairs this link with the Payments collection on
                    // RetailTransaction. The cascade removes a transaction's payment lines along
                    // with it.
                    b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                        .WithMany("Payments")
                        .HasForeignKey("TransactionNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransactionNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
                {
                    // Optional because PosDevice.StoreId lacks IsRequired. Restrict blocks
                    // deleting a store while any device still refers to it.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("StoreId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
                {
                    // Required and restricting. A payment method that quick-cash rows still refer
                    // to cannot be deleted until those rows are removed or changed.
                    b.HasOne("BRARATIA.App.Data.Entities.PaymentMethod", "PaymentMethodNavigation")
                        .WithMany()
                        .HasForeignKey("PaymentMethodCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("PaymentMethodNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
                {
                    // WithMany("Lines") pairs with the Lines collection on RetailTransaction.
                    // Deleting a transaction deletes its lines.
                    b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                        .WithMany("Lines")
                        .HasForeignKey("TransactionNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransactionNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
                {
                    // Required and restricting. A store that a sales profile refers to cannot be
                    // deleted.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
                {
                    // A shift keeps both its staff member and its store from being deleted,
                    // because both links restrict.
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
                    // Cascading, so deleting a reconciliation header deletes its lines.
                    b.HasOne("BRARATIA.App.Data.Entities.ShiftReconciliation", "ShiftReconciliation")
                        .WithMany("Lines")
                        .HasForeignKey("ShiftReconciliationId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ShiftReconciliation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
                {
                    // Required and restricting. A store with staff assigned cannot be deleted
                    // while those staff rows exist.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    // No IsRequired or delete behaviour is set, so this optional link through the
                    // nullable StaffNavigationId follows EF's default behaviour for optional
                    // relationships.
                    b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                        .WithMany()
                        .HasForeignKey("StaffNavigationId");

                    // Unlike the other Store links, this one cascades: deleting a store deletes
                    // its suspended sales, and through the next block their lines. A store delete
                    // only gets that far when no drawer, device, sales profile, staff or shift row
                    // still refers to it, because those links restrict.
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
                    // Cascading from SuspendedSale. Removing a suspended sale, directly or through
                    // its store, removes its lines.
                    b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                        .WithMany("Lines")
                        .HasForeignKey("SuspendId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SuspendedSaleNavigation");
                });

            // Declares the collection side of the two cascading relationships above, so a loaded
            // transaction can expose its lines and payments.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
                {
                    b.Navigation("Lines");

                    b.Navigation("Payments");
                });

            // The collection side of the reconciliation line relationship. Loading a header can
            // include its lines through it.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
                {
                    b.Navigation("Lines");
                });

            // The collection side of the suspended sale line relationship, paired with
            // WithMany("Lines") above.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    b.Navigation("Lines");
                });
#pragma warning restore 612, 618
        }
    }
}
