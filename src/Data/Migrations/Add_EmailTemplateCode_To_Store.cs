/*
 * Adds a nullable text column, EmailTemplateCode, to the Stores table, and records the entity
 * model as it stands once that column exists. Up applies the change and Down takes it back out, so
 * running Down discards any values stored in the column. BuildTargetModel does not touch the
 * database. It rebuilds every table, key, index and relationship of the model from string entity
 * names, and EF Core's migration tooling reads that result when it needs the model state at this
 * step. The Store entry in that model declares the new column with the same type and nullability
 * that Up gives it.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// This attribute ties the migration to BraratiaDbContext. Tooling run against any other context
    /// will not find it.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260825062842_Add_EmailTemplateCode_To_Store")]
    /// <inheritdoc />
    public class Add_EmailTemplateCode_To_Store : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing Stores rows need no default value and each one
            // gets NULL. No length is set, which matches the Store entry in BuildTargetModel,
            // where only the TEXT type is declared. Any code that reads Store.EmailTemplateCode
            // has to handle null for every store whose row has not yet been given a value.
            migrationBuilder.AddColumn<string>(
                name: "EmailTemplateCode",
                table: "Stores",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column deletes every stored template code. Running Up again afterwards
            // brings the column back with NULL in each row, not the old values. Only this one
            // column is removed; the Stores table and its other columns stay as they were.
            migrationBuilder.DropColumn(
                name: "EmailTemplateCode",
                table: "Stores");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "8.0.13");

            // Every entity in this method is named by its full type name as a string, not through
            // a CLR type. The model therefore builds even when the entity classes have changed
            // shape since this step. AllPriceGroups is keyed on the PriceGroup code alone, so each
            // code can appear in the table at most once.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.AllPriceGroup", b =>
            {
                // A key property can never be null. The column type is given explicitly as TEXT,
                // so the 20-character limit is kept as model metadata and does not change the
                // declared column type.
                b.Property<string>("PriceGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // IsRequired makes Name NOT NULL. The file disables nullable reference checks, so
                // string properties without IsRequired, such as Customer.Address further down, map
                // to columns that accept NULL.
                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // A non-nullable value type such as this int is NOT NULL without needing
                // IsRequired. Only the nullable forms used elsewhere, such as Guid?, DateTime?,
                // int? and decimal?, allow NULL in their columns.
                b.Property<int>("PricingPriority")
                    .HasColumnType("INTEGER");

                // SystemId is a Guid? here, so a row may have no value. LocalSetting, PaymentLine,
                // RetailTransaction, RetailTransactionLine, SuspendedSale and SuspendedSaleLine
                // declare a plain Guid instead, so their rows must always carry one. Guids are
                // kept in TEXT columns throughout this model.
                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                // SystemModifiedAt is a non-nullable DateTime held in a TEXT column, as every
                // DateTime in this model is. Each row in the tables that declare it must therefore
                // carry a timestamp value.
                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("PriceGroup");

                b.ToTable("AllPriceGroups");
            });

            // CardTypes is keyed by Code. IsActive is a bool stored in an INTEGER column, which is
            // how each bool in this model is mapped, for example the Blocked flags on
            // CashDiscrepancyReasons and Items.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CardType", b =>
            {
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

                b.HasKey("Code");

                b.ToTable("CardTypes");
            });

            // CashDiscrepancyReasons is keyed by a 20-character Code. Description is required but
            // has no length limit, while most other Description columns in this model are capped
            // at 100 characters.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CashDiscrepancyReason", b =>
            {
                b.Property<string>("Code")
                    .HasMaxLength(20)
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

            // Customers is keyed by No. Apart from No and Name, every string column here accepts
            // NULL, so a customer row needs only a number and a name among its text fields.
            // BalanceLcy and SystemModifiedAt are value types and must always hold a value.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Customer", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Address")
                    .HasColumnType("TEXT");

                // decimal(18,2) declares 18 digits with 2 after the point, for example
                // 1234567890123456.78. Other columns use decimal(18,5), which keeps five places
                // such as 0.12345, or decimal(5,2), whose largest value in that notation is
                // 999.99.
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

                // CustomerPriceGroup has the same 20-character length as
                // AllPriceGroups.PriceGroup. No foreign key is declared between them, so the model
                // does not check this value against that table.
                b.Property<string>("CustomerPriceGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Email")
                    .HasColumnType("TEXT");

                b.Property<string>("GenBusPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("LocationCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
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

                b.HasKey("No");

                b.ToTable("Customers");
            });

            // CustomerTemplates is keyed by Code, and TaxRegistrationIdMandatory is a non-nullable
            // bool. A template row therefore always says yes or no for that flag; it is never left
            // unset.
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

            // The key pairs PaymentMethodCode with the decimal PayValue. One payment method can
            // list several denominations, but each distinct PayValue only once. PaymentMethodCode
            // allows 10 characters here, while PaymentMethods.Code allows 20, and no foreign key
            // links the two.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Denomination", b =>
            {
                b.Property<string>("PaymentMethodCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                // A decimal used as part of a key is compared as a value. Two rows for the same
                // method with PayValue 5.00 and 5.00 therefore collide, while 5.00 and 0.50 can
                // both be stored.
                b.Property<decimal>("PayValue")
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("Description")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<int>("PayType")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("PaymentMethodCode", "PayValue");

                b.ToTable("Denominations");
            });

            // Discounts is keyed on the pair Discount2Type and Name, so both values are needed to
            // find one row. DiscountLinesparts, PriceGroupDiscounts and ThresholdTiers carry their
            // own DiscountName column, but no foreign key is declared from any of them to this
            // table.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Discount", b =>
            {
                b.Property<string>("Discount2Type")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("Name")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<decimal>("Amounts")
                    .HasColumnType("decimal(18,2)");

                // Each string in this entity other than the key columns and Name is marked
                // required. Inserting a discount therefore needs a non-null value for
                // CalculationTypeQuantity, Currency, DateValidationType, DiscountAccount,
                // ItemName, Itemno, PaymentMethod, PublishStatus, Status and ValidationPeriodCode.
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

                // DiscountValue is an int here, while ThresholdTier.DiscountValue is
                // decimal(18,5). A fractional value such as 2.5 can only be stored in the tier
                // table.
                b.Property<int>("DiscountValue")
                    .HasColumnType("INTEGER");

                // All four date columns in this entity (Enddate, ExpirationDate, Startdate and
                // StartingDate) are nullable DateTime values. A discount row can therefore be
                // saved with any of them left empty.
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

                // PercentageOff and Percentageooff are separate columns, each declared
                // decimal(18,5). That notation keeps five decimal places, for example 12.34567.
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

                b.HasKey("Discount2Type", "Name");

                b.ToTable("Discounts");
            });

            // DiscountLinesparts is keyed on four columns: Discount2Type, DiscountName, Itemno and
            // Code. One discount can list many items, and one item many codes, but each full
            // combination of the four values appears only once.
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

                b.HasKey("Discount2Type", "DiscountName", "Itemno", "Code");

                // Itemno is the third column of the key, so the key's own index cannot serve a
                // lookup by item alone. This separate index lets queries that filter only on
                // Itemno find their rows without scanning the table.
                b.HasIndex("Itemno");

                b.ToTable("DiscountLinesparts");
            });

            // Drawers is keyed by a 20-character Id. Store has no IsRequired, so a drawer may have
            // no store. The relationship declared near the end of this method turns Store into a
            // foreign key to Stores.Id with Restrict on delete.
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

                b.Property<string>("Store")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // The index is on the foreign key column to Stores. Lookups of one store's drawers
                // can use it, and so can the check that refuses to delete a store while drawers
                // still refer to it.
                b.HasIndex("Store");

                b.ToTable("Drawers");
            });

            // IncomeExpenseAccounts is keyed on StoreId and ReasonCode together, so the same
            // reason code can appear once for each store. Neither key column has a declared
            // length, and Name is required.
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

                b.Property<int>("Type")
                    .HasColumnType("INTEGER");

                b.HasKey("StoreId", "ReasonCode");

                b.ToTable("IncomeExpenseAccounts");
            });

            // Items is keyed by No. ItemBarcodes links to this table with a cascading relationship
            // declared below, so deleting an item also deletes its barcode rows.
            // ItemUnitsOfMeasure and ItemVariants hold an ItemNo column, but no relationship from
            // them to Items is declared in this model.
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

                // This decimal is stored in a TEXT column with no declared precision. Inventory,
                // just below, declares decimal(18,2) instead. PaymentLine.ExchangeRate,
                // ReconciliationConfig.OverShortTolerance, SalesPerson.CommissionPct and
                // StoreMultiCurrency.ExchangeRate are other decimals in this model that also use
                // TEXT.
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

                // TaxRate uses decimal(5,2), so it holds values such as 15.00 or 7.25. The largest
                // value in that notation is 999.99.
                b.Property<decimal>("TaxRate")
                    .HasColumnType("decimal(5,2)");

                b.Property<decimal>("UnitPriceExclTax")
                    .HasColumnType("decimal(18,2)");

                b.HasKey("No");

                // The Description index is not unique, so two items may share the same
                // description. Queries that search or sort items by that text can use the index.
                b.HasIndex("Description");

                b.ToTable("Items");
            });

            // Barcodes are keyed by an int Id that the database assigns on insert, not by the
            // barcode text. The Barcode index below is not unique, so the model allows the same
            // Barcode value on more than one row, for example for different units or variants.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("Barcode")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // ItemNo is required because the relationship to Items declared below is required
                // and cascades. Every barcode must point to an existing item and is deleted
                // together with it.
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

                b.HasIndex("Barcode");

                b.HasIndex("ItemNo");

                b.ToTable("ItemBarcodes");
            });

            // ItemUnitsOfMeasure is keyed on ItemNo and Code, so each unit code appears once per
            // item. QtyPerUnitOfMeasure keeps five decimal places, which allows a factor such as
            // 0.08333 to be stored.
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

                b.HasKey("ItemNo", "Code");

                b.ToTable("ItemUnitsOfMeasure");
            });

            // ItemVariants is keyed on ItemNo and Code, so a variant code only has to be unique
            // within one item. QtyByLocation is decimal(18,2), and both Blocked flags are
            // non-nullable.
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

            // Each drawer entry gets an int Id from the database on insert. IdempotencyKey must be
            // present but has no index in this model, so the table itself does not reject two
            // entries with the same key.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalDrawerEntry", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<decimal>("Amount")
                    .HasColumnType("decimal(18,2)");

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

                // IdempotencyKey is required and has no declared length here. RetailTransaction,
                // Shift and SuspendedSale cap their IdempotencyKey columns at 50 characters.
                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethod")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // PostingDate and PostingTime are kept as strings of up to 20 characters each.
                // CreatedAt above is a DateTime, so the entry holds its timing in two different
                // forms.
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

                // StaffId is a non-nullable int with no foreign key to Staff declared. A value is
                // always required, but the model does not check it against existing staff.
                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // SyncedToBC is a non-nullable flag stored as INTEGER and has no index. Finding
                // the entries where it is false therefore reads through the whole table.
                b.Property<bool>("SyncedToBC")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.ToTable("LocalDrawerEntries");
            });

            // LocalSettings is a key and value table keyed by a setting name of up to 100
            // characters. Value is required and limited to 1000 characters, so a setting cannot be
            // stored as NULL. SystemId is a plain Guid here and must always be set.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalSetting", b =>
            {
                b.Property<string>("Key")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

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

            // NumberCounters is keyed on DeviceId and CounterType together, so each device holds
            // one row per counter kind. LastValue and BlockCeiling are 64-bit integers, and Prefix
            // is required.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.NumberCounter", b =>
            {
                b.Property<string>("DeviceId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<int>("CounterType")
                    .HasColumnType("INTEGER");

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

                b.HasKey("DeviceId", "CounterType");

                b.ToTable("NumberCounters");
            });

            // Each payment row gets a database-assigned Id and points to its transaction through
            // TransactionNo. The relationship below makes that link required and cascading, so
            // deleting a RetailTransaction also removes its payment lines.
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

                // ExchangeRate is a decimal kept in a TEXT column with no precision declared. The
                // money amounts on this entity all use decimal(18,2).
                b.Property<decimal>("ExchangeRate")
                    .HasColumnType("TEXT");

                // LineNo is a plain int with no uniqueness rule. Nothing in the model stops two
                // payment lines of one transaction from having the same number.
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

                // This index is on the foreign key to RetailTransactions. Loading the Payments
                // collection of a single transaction can use it.
                b.HasIndex("TransactionNo");

                b.ToTable("PaymentLines");
            });

            // PaymentMethods is keyed by a 20-character Code. Every string setting on it is
            // required, so a method row needs a non-null value for each of them. Currency is
            // required and has no declared length.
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

                // MaximumOvertender is a decimal(18,2) amount, while Overtender is a non-nullable
                // int. Both must be present on every payment method row.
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

                b.HasKey("Code");

                b.ToTable("PaymentMethods");
            });

            // PosAdministrations is keyed by a Code of up to 50 characters. Its bool flags are
            // non-nullable, and its string settings, such as CardPayment, CashPayment and
            // SalesPostingMethod, are all required.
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

                b.HasKey("Code");

                b.ToTable("PosAdministrations");
            });

            // PosDevices is keyed by DeviceId. StoreId is optional; the relationship below makes
            // it a Restrict foreign key to Stores, and the index here supports lookups by store.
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

                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("DeviceId");

                b.HasIndex("StoreId");

                b.ToTable("PosDevices");
            });

            // PosUsers is keyed by a UserName of up to 50 characters. Both email columns accept
            // NULL and allow up to 250 characters.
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

            // PosUserSetups is keyed by UserId, so each user has at most one setup row.
            // ZaldarexPosDeviceId has the same 20-character length as PosDevices.DeviceId, but no
            // foreign key joins them.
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

            // Prices is keyed on PriceListCode and LineNo, so a line number only has to be unique
            // within one price list. The AssetNo index below supports finding all price lines for
            // one asset across lists.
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

                // EndingDate and StartingDate are both nullable, so a price line can be stored
                // without one or both dates. MinimumQuantity is non-nullable and keeps two decimal
                // places.
                b.Property<DateTime?>("EndingDate")
                    .HasColumnType("TEXT");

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

                b.HasIndex("AssetNo");

                b.ToTable("Prices");
            });

            // PriceGroupDiscounts is keyed on PriceGroup and DiscountName, so each discount can be
            // listed once per price group. PricingPriority is a non-nullable int on every row.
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

            // PriceGroup and StoreId here each allow 100 characters, while
            // AllPriceGroups.PriceGroup and Stores.Id allow 20. No foreign key ties this table to
            // either of them.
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

            // PricingPriorityRow maps to a table named PricingPriorities, not to a name built from
            // the type name. Each priority name appears once, keyed by a name of up to 20
            // characters.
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

                // The second argument passes a null schema, so the table is placed in the default
                // schema.
                b.ToTable("PricingPriorities", (string)null);
            });

            // Quick-cash buttons are stored in the QuickCashButtons table with a database-assigned
            // Id. The relationship below makes PaymentMethodCode a required Restrict foreign key
            // to PaymentMethods. A payment method that any button uses cannot be deleted.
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

                // SortOrder is a non-nullable int with no uniqueness rule, so two buttons can
                // share the same position value.
                b.Property<int>("SortOrder")
                    .HasColumnType("INTEGER");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("PaymentMethodCode");

                b.ToTable("QuickCashButtons");
            });

            // Reasons is keyed by a 20-character Code. Purpose and Type are non-nullable ints, so
            // every reason row carries a number for each.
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

            // ReconciliationConfigs is keyed by an int No that the database assigns on insert. The
            // table can therefore hold more than one configuration row. All three flags and
            // OverShortTolerance are non-nullable.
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

                // OverShortTolerance is a decimal stored as TEXT with no declared precision,
                // unlike the decimal(18,2) amounts in most of this model.
                b.Property<decimal>("OverShortTolerance")
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("No");

                b.ToTable("ReconciliationConfigs");
            });

            // ReconciliationStoreEnrollments holds one row per enrolled store, keyed by StoreId.
            // StoreName is optional and has no declared length.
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

            // RetailTransactions is keyed by a string No of up to 50 characters. PaymentLines and
            // RetailTransactionLines store this value in their TransactionNo column to point back
            // to the transaction.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Property<string>("No")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<decimal>("AmountExclTax")
                    .HasColumnType("decimal(18,2)");

                b.Property<decimal>("AmountInclTax")
                    .HasColumnType("decimal(18,2)");

                // BcReceiptNo and BcSyncedAt are both nullable, so a transaction can be saved
                // before either is filled in.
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

                // DocumentType and PosStatus are non-nullable ints, so each transaction row holds
                // a numeric value for both.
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
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("OriginalReceiptNo")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                // PaymentDiscountPct uses decimal(5,2), so it holds values up to 999.99 in that
                // notation. The discount amounts on this entity use decimal(18,2).
                b.Property<decimal>("PaymentDiscountPct")
                    .HasColumnType("decimal(5,2)");

                b.Property<int>("PosStatus")
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("PostingDateTime")
                    .HasColumnType("TEXT");

                b.Property<string>("ReceiptEmailAddress")
                    .HasMaxLength(80)
                    .HasColumnType("TEXT");

                // ReceiptNo is required and has no declared length, unlike OriginalReceiptNo,
                // which is optional and limited to 50 characters.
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

                // TransactionDiscountOverrideStaffId is a nullable int with no foreign key
                // declared. NULL means no staff id is recorded for the override.
                b.Property<int?>("TransactionDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("TransactionDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("No");

                // BcSyncedAt is nullable, and this index is not unique. Queries that filter or
                // sort transactions on that time, including looking for rows where it is NULL, can
                // use the index.
                b.HasIndex("BcSyncedAt");

                // The unique index makes the database reject a second transaction with an
                // IdempotencyKey that is already stored, and SaveChanges then throws. Saving the
                // same transaction twice therefore cannot create two rows. The column is required,
                // so NULL keys never get around the check.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();

                // OriginalReceiptNo is nullable and indexed without uniqueness, so several
                // transactions can refer to the same original receipt number.
                b.HasIndex("OriginalReceiptNo");

                b.ToTable("RetailTransactions");
            });

            // Each transaction line gets a database-assigned Id. TransactionNo is required, and
            // the relationship below cascades, so deleting a RetailTransaction deletes its lines
            // as well.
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

                // LineDiscountOverrideStaffId is a nullable int with no foreign key declared.
                // LineDiscountReasonCode is also optional, so a line can carry a discount without
                // either value.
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

                // OriginalLineNo is a nullable int, so only lines that refer to an earlier line
                // need to fill it in.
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

                // VoidReasonCode and VoidReasonComment are optional strings of up to 20 and 100
                // characters. Voided, below, is a non-nullable flag.
                b.Property<string>("VoidReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("VoidReasonComment")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<bool>("Voided")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // This is a non-unique index on the foreign key to RetailTransactions. Loading the
                // Lines collection of a single transaction can use it.
                b.HasIndex("TransactionNo");

                b.ToTable("RetailTransactionLines");
            });

            // SalesPersons is keyed by Code, which has no declared length. Store is an optional
            // string with no foreign key to Stores. CommissionPct is a decimal kept in a TEXT
            // column.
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

            // SalesProfiles is keyed by ProfileId. Store is required, and the relationship below
            // makes it a Restrict foreign key to Stores, so a store with profiles cannot be
            // deleted.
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

                b.Property<string>("Store")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.HasKey("ProfileId");

                // This index is on the foreign key column to Stores. It supports lookups of one
                // store's profiles and the check that blocks deleting a referenced store.
                b.HasIndex("Store");

                b.ToTable("SalesProfiles");
            });

            // SecurityRules is keyed by SecurityOperation, so each operation maps to exactly one
            // required SecurityRole.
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

            // Each log row gets a database-assigned Id, so every attempt is kept as its own row.
            // HttpStatus, ErrorText and AssignedReceiptNo are optional, so a row can be written
            // for an attempt that got no reply.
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

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                // The ClientKey index is not unique. Several attempts with the same key can be
                // stored, and lookups by key can use the index.
                b.HasIndex("ClientKey");

                b.ToTable("SenderLogs");
            });

            // Shifts is keyed by a ShiftId of up to 50 characters. The relationships below make
            // StaffId and StoreId required Restrict foreign keys to Staff and Stores.
            // IdempotencyKey is required but has no index here.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                b.Property<string>("ShiftId")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<string>("BcShiftCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // ClosingAmount and EndDateTime are nullable, so a shift row can exist before
                // either one is set. StartingAmount and StartDateTime are non-nullable.
                b.Property<decimal?>("ClosingAmount")
                    .HasColumnType("decimal(18,2)");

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

                b.HasIndex("StoreId");

                // The composite index leads with StaffId. It serves queries by staff alone or by
                // staff and Status together, but not queries that filter on Status alone.
                b.HasIndex("StaffId", "Status");

                b.ToTable("Shifts");
            });

            // ShipToAddresses is keyed by a database-assigned Id, not by CustomerNo and Code, so
            // the model allows two rows with the same customer and code. CustomerNo is indexed for
            // lookups by customer. This entity has no SystemId or SystemModifiedAt columns.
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

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("PostCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("CustomerNo");

                b.ToTable("ShipToAddresses");
            });

            // Staff is keyed by an int Id that the database assigns on insert. Shift.StaffId and
            // SuspendedSale.StaffNavigationId point to this Id, and Store is a required Restrict
            // foreign key to Stores.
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

                // Password is a required string of up to 100 characters. Role and Status, below,
                // are non-nullable ints.
                b.Property<string>("Password")
                    .IsRequired()
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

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

            // Stores is keyed by a string Id of up to 20 characters. Drawer, PosDevice,
            // SalesProfile, Shift, Staff and SuspendedSale each hold a foreign key to this Id.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Store", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("Address")
                    .IsRequired()
                    .HasMaxLength(200)
                    .HasColumnType("TEXT");

                b.Property<string>("City")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<bool>("CountAtCloseOut")
                    .HasColumnType("INTEGER");

                b.Property<bool>("CountAtStart")
                    .HasColumnType("INTEGER");

                // This is the property that Up adds: a string with no IsRequired and no length
                // limit, stored in a TEXT column. That matches the nullable AddColumn call, and
                // leaving this entry out would make the model disagree with the table that Up
                // creates.
                b.Property<string>("EmailTemplateCode")
                    .HasColumnType("TEXT");

                b.Property<string>("FooterNote")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("LocationCode")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // MaxReturnAmount and ReturnPeriodDays are nullable, so a store can be saved with
                // either or both of them left empty.
                b.Property<decimal?>("MaxReturnAmount")
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasMaxLength(100)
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

                b.Property<int?>("ReturnPeriodDays")
                    .HasColumnType("INTEGER");

                // The receipt last-value columns are non-nullable 64-bit integers, and the
                // sequence lengths are non-nullable ints. A store row always carries a number for
                // each of them.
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

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
                    .HasColumnType("TEXT");

                b.Property<bool>("TaxLiable")
                    .HasColumnType("INTEGER");

                // TillReceiptNoFormat, TillShiftNoFormat and TillTransactionNoFormat are required
                // and limited to 50 characters. TillReturnReceiptNoFormat is required but has no
                // declared length.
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

            // StoreFulfillmentLocations is keyed on StoreId and LocationCode, so each location can
            // be listed once per store. No foreign key to Stores is declared.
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

            // StoreMultiCurrencies is keyed on StoreId and ToCurrency. FromCurrency is required
            // but not part of the key, so a store has at most one row per target currency,
            // whatever its FromCurrency value.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreMultiCurrency", b =>
            {
                b.Property<string>("StoreId")
                    .HasColumnType("TEXT");

                b.Property<string>("ToCurrency")
                    .HasColumnType("TEXT");

                // ExchangeRate is a decimal in a TEXT column, while ExchangeRateAmount and
                // ExchangeRateLcy declare decimal(18,5) and keep five decimal places.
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

                b.HasKey("StoreId", "ToCurrency");

                b.ToTable("StoreMultiCurrencies");
            });

            // StorePaymentMethods is keyed on StoreId and PaymentMethodCode, so each method
            // appears once per store. PaymentMethodCode allows 10 characters here, while
            // PaymentMethods.Code allows 20, and no foreign key is declared to either table.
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

                b.HasKey("StoreId", "PaymentMethodCode");

                // The key's index leads with StoreId, so queries that filter on PaymentMethodCode
                // alone cannot use it. This index covers those lookups. The StoreId index below
                // sits alongside the key.
                b.HasIndex("PaymentMethodCode");

                b.HasIndex("StoreId");

                // Like PricingPriorities, the table is given an explicit name with a null schema,
                // which places it in the default schema.
                b.ToTable("StorePaymentMethods", (string)null);
            });

            // SuspendedSales is keyed by a SuspendId of up to 50 characters. The relationship
            // below cascades from Stores, so deleting a store deletes its suspended sales.
            // SystemId is a plain Guid here and must always be set.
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

                // ExpiresAt is a non-nullable DateTime and is indexed further down. Queries that
                // look for sales past a given time can use that index.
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

                // OriginalStaffId is a required int, while RecalledByStaffId and RecalledAt are
                // nullable. A sale that has not been recalled leaves both recall columns NULL.
                // None of these three columns has a foreign key.
                b.Property<int>("OriginalStaffId")
                    .HasColumnType("INTEGER");

                b.Property<DateTime?>("RecalledAt")
                    .HasColumnType("TEXT");

                b.Property<int?>("RecalledByStaffId")
                    .HasColumnType("INTEGER");

                // StaffNavigationId is the foreign key column for the StaffNavigation relationship
                // below. It is separate from OriginalStaffId and RecalledByStaffId, and it is
                // nullable, so a suspended sale can exist without a linked staff row.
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

                // The unique index makes the database reject a second suspended sale with an
                // IdempotencyKey that is already stored, so a repeated save cannot create two
                // rows.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();

                b.HasIndex("StaffNavigationId");

                // The composite index leads with StoreId. It serves lookups by store alone or by
                // store and Status together.
                b.HasIndex("StoreId", "Status");

                b.ToTable("SuspendedSales");
            });

            // Each suspended line gets a database-assigned Id. SuspendId is required, and the
            // relationship below cascades, so deleting a suspended sale deletes its lines.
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

                // QtyPerUom keeps five decimal places, for example 0.08333. UomPriceBasis is a
                // nullable decimal(18,2), so a line can be saved without it.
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

                b.HasIndex("SuspendId");

                b.ToTable("SuspendedSaleLines");
            });

            // SyncStates is keyed by EntityName, so it holds one row per name. LastCursor,
            // LastError, LastRunUtc and LastSuccessUtc are all nullable, and Status is a
            // non-nullable int. This entity has no SystemId or SystemModifiedAt columns.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SyncState", b =>
            {
                b.Property<string>("EntityName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<string>("LastCursor")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // LastError allows up to 2000 characters, the longest limit declared anywhere in
                // this model.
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

            // Id is part of a composite key with DiscountName and is not marked
            // ValueGeneratedOnAdd, so the caller must supply it. The same Id can appear under
            // different discount names, for example Id 1 for two separate discounts.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ThresholdTier", b =>
            {
                b.Property<int>("Id")
                    .HasColumnType("INTEGER");

                b.Property<string>("DiscountName")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Amount is an int, while DiscountValue is decimal(18,5). A tier threshold
                // therefore holds only whole numbers, but the value applied at that tier can be
                // fractional.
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

            // TransferOrders is keyed by No. Id is a non-key int with no value generation, so
            // whoever writes the row must supply it. Both location codes are required and indexed.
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

                // PostingDate, ReceiptDate and ShipmentDate are nullable, so an order row can be
                // saved before any of them is known.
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

                b.HasIndex("TransferFromCode");

                b.HasIndex("TransferToCode");

                b.ToTable("TransferOrders");
            });

            // TransferOrderLines is keyed on DocumentNo and LineNo, so line numbers only have to
            // be unique within one document. No relationship to TransferOrders is declared in this
            // model.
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

                // Every quantity on a transfer line is a non-nullable decimal(18,5), so each row
                // stores all six quantities, even when some of them are zero.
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

                b.HasKey("DocumentNo", "LineNo");

                // This is a separate non-unique index on DocumentNo, which is also the first
                // column of the composite key.
                b.HasIndex("DocumentNo");

                b.ToTable("TransferOrderLines");
            });

            // UserStaffLinks is keyed on UserId and StaffCode together. A user can be linked to
            // several staff codes and a staff code to several users, but each pair appears only
            // once.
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

            // ValidationListEntries is keyed by ValidationPeriodId and has a required Description
            // of up to 100 characters.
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

            // ValidationPeriods is keyed by ValidationPeriodId. StartDate and EndDate are
            // nullable, while StartTime, EndTime and ValidityPeriod are required strings. Each
            // weekday is its own non-nullable bool column.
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

            // VatSetups is keyed on the business and product posting group pair, so each
            // combination has one row. VatPct uses decimal(5,2), for example 20.00.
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

                b.Property<decimal>("VatPct")
                    .HasColumnType("decimal(5,2)");

                b.HasKey("VatBusPostingGroup", "VatProdPostingGroup");

                b.ToTable("VatSetups");
            });

            // The relationships are declared after every entity, each in a second Entity block for
            // the dependent type, so both ends exist when they are linked. Drawer.Store is
            // nullable, so a drawer may have no store. When it has one, Restrict refuses to delete
            // that store instead of cascading.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict);

                b.Navigation("StoreNavigation");
            });

            // The relationship is required and cascading. Deleting an Items row deletes every
            // barcode whose ItemNo matches it. WithMany() has no argument, so Item has no
            // collection navigation for barcodes.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                    .WithMany()
                    .HasForeignKey("ItemNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("ItemNavigation");
            });

            // WithMany("Payments") names the collection navigation on RetailTransaction, declared
            // in the final RetailTransaction block. Deleting a transaction cascades to its payment
            // lines.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Payments")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("TransactionNavigation");
            });

            // StoreId is nullable, so the link is optional. A store that any device still refers
            // to cannot be deleted, because the delete is restricted rather than cascaded.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Restrict);

                b.Navigation("StoreNavigation");
            });

            // The relationship is required and restricted. Every button must point to an existing
            // payment method, and that method cannot be deleted while a button uses it.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.PaymentMethod", "PaymentMethodNavigation")
                    .WithMany()
                    .HasForeignKey("PaymentMethodCode")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("PaymentMethodNavigation");
            });

            // WithMany("Lines") pairs with the Lines collection on RetailTransaction. Together
            // with the Payments link above, deleting a transaction removes both its lines and its
            // payments.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("TransactionNavigation");
            });

            // The relationship is required and restricted, so every sales profile needs an
            // existing store, and that store cannot be deleted while the profile exists.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("StoreNavigation");
            });

            // A shift has two required, restricted links. Neither its staff member nor its store
            // can be deleted while the shift row exists.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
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

            // The relationship is required and restricted. With the Drawer, PosDevice,
            // SalesProfile and Shift links, a store can only be deleted once no rows of those
            // kinds point to it.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("StoreNavigation");
            });

            // The staff link sets no OnDelete and its key is nullable, so EF Core's default for an
            // optional relationship, ClientSetNull, applies. The store link cascades, so a store
            // delete that no restricted link blocks also removes its suspended sales, and through
            // the next block their lines.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffNavigationId");

                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("StaffNavigation");

                b.Navigation("StoreNavigation");
            });

            // WithMany("Lines") pairs with the Lines collection declared on SuspendedSale at the
            // end of this method. The relationship is required and cascading.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSaleLine", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("SuspendId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("SuspendedSaleNavigation");
            });

            // These are the principal-side collections that the WithMany calls above referred to
            // by name. Declaring them here completes both ends of the relationship for transaction
            // lines and for payments.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Navigation("Lines");

                b.Navigation("Payments");
            });

            // This declares the Lines collection named by the SuspendedSaleLine relationship, so
            // suspended sales can load their lines through it.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                b.Navigation("Lines");
            });
#pragma warning restore 612, 618
        }
    }
}
