#region Using Directives

using System;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

#endregion

namespace BRARATIA.App.Data.Migrations
{
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260910061200_Add_Store_And_PaymentMethod_To_CardType")]
    partial class Add_Store_And_PaymentMethod_To_CardType
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // This records the EF Core version that produced this model; the tooling compares
            // later models against it.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.13");
            // This snapshot describes the whole model as of this migration; EF Core diffs the next
            // model against it, so hand edits here change what future migrations generate.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.AllPriceGroup", b =>
            {
                b.Property<string>("PriceGroup")
                    .HasMaxLength(20)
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

                b.HasKey("PriceGroup");

                b.ToTable("AllPriceGroups");
            });

            // CardType is now keyed by store, payment method and code, which matches the key
            // created in Up.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CardType", b =>
            {
                // StoreId allows 20 characters here, while Denomination.StoreId on this same model
                // allows only 10.
                b.Property<string>("StoreId")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // PaymentMethodCode allows 10 characters here, while PaymentMethod.Code allows 20,
                // so a longer method code cannot be stored in this column.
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

                // The key order matters for lookups, because the key index leads with StoreId; a
                // filter on PaymentMethodCode alone cannot use it.
                b.HasKey("StoreId", "PaymentMethodCode", "Code");

                b.ToTable("CardTypes");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CashDiscrepancyReason", b =>
            {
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

                b.HasKey("Code");

                b.ToTable("CashDiscrepancyReasons");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CompanyLogo", b =>
            {
                b.Property<string>("Id")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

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

                // The "decimal(18,2)" type is only a declared name under SQLite, which stores the
                // value by type affinity rather than enforcing the precision.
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

                b.Property<string>("CustomerTemplateCode")
                    .HasColumnType("TEXT");

                b.Property<string>("Email")
                    .HasColumnType("TEXT");

                b.Property<string>("GenBusPostingGroup")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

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

            // Denominations are keyed per store, payment method and face value, so each value may
            // appear only once for a method in a store.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Denomination", b =>
            {
                b.Property<string>("StoreId")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethodCode")
                    .HasMaxLength(10)
                    .HasColumnType("TEXT");

                // PayValue is a decimal that forms part of the key, so 5 and 5.00 must compare as
                // equal when they are stored, or they would count as two separate rows.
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

                // A discount is identified by both its type and its name, so the same name may be
                // reused under a different type.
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

                // A line is identified by its discount, item and code together; the separate
                // Itemno index serves lookups made by item alone.
                b.HasKey("Discount2Type", "DiscountName", "Itemno", "Code");

                b.HasIndex("Itemno");

                b.ToTable("DiscountLinesparts");
            });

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

                b.Property<int>("Type")
                    .HasColumnType("INTEGER");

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

                // This decimal is stored as plain TEXT rather than through a decimal type name, so
                // ordering and comparing it in SQL is textual; for example, "10" sorts before "9".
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

                b.Property<decimal>("TaxRate")
                    .HasColumnType("decimal(5,2)");

                b.Property<decimal>("UnitPriceExclTax")
                    .HasColumnType("decimal(18,2)");

                b.HasKey("No");

                b.HasIndex("Description");

                b.ToTable("Items");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                // The Id is generated by SQLite on insert, so new barcodes must leave it unset.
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

                // Barcode is indexed but not unique, so the same barcode may map to more than one
                // row.
                b.HasIndex("Barcode");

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

                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasColumnType("TEXT");

                b.Property<string>("PaymentMethod")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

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

                b.Property<int>("StaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("StoreId")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<bool>("SyncedToBC")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.ToTable("LocalDrawerEntries");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalSetting", b =>
            {
                // LocalSettings is keyed by Key only, so writing a key that already exists
                // replaces the single stored value for it.
                b.Property<string>("Key")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                // Here SystemId is a non-nullable Guid, unlike most tables, so every row must
                // carry one.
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

            // Counters are kept per device and counter type. LastValue holds the last number
            // issued and BlockCeiling holds an upper bound of type long, so values above int range
            // are still kept.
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

                // With the composite key, each device holds at most one row per counter type.
                b.HasKey("DeviceId", "CounterType");

                b.ToTable("NumberCounters");
            });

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

                // ExchangeRate is stored as TEXT, unlike the money columns next to it, so SQL
                // arithmetic on it works on text.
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

                // Payment lines use a surrogate key; LineNo is not part of it, so two lines in one
                // transaction can share the same LineNo.
                b.HasKey("Id");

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

                // Passing a null schema maps this entity to PricingPriorities in the default
                // schema.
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

                b.HasIndex("PaymentMethodCode");

                // The QuickCash entity maps to the table QuickCashButtons, so the class name and
                // the table name differ.
                b.ToTable("QuickCashButtons");
            });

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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ReconciliationConfig", b =>
            {
                // The No key is generated on insert.
                b.Property<int>("No")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<bool>("BlockCloseOnDiscrepancy")
                    .HasColumnType("INTEGER");

                b.Property<bool>("DiscrepancyReasonCodeMandatory")
                    .HasColumnType("INTEGER");

                b.Property<bool>("EnableDayEndReconciliation")
                    .HasColumnType("INTEGER");

                // OverShortTolerance is stored as TEXT, so comparisons made in SQL are textual.
                b.Property<decimal>("OverShortTolerance")
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.Property<DateTime>("SystemModifiedAt")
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

                b.HasKey("StoreId");

                b.ToTable("ReconciliationStoreEnrollments");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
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

                b.Property<int>("DocumentType")
                    .HasColumnType("INTEGER");

                b.Property<string>("Drawer")
                    .IsRequired()
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                // IdempotencyKey is required and unique on this table, so inserting the same key
                // twice fails at the database.
                b.Property<string>("IdempotencyKey")
                    .IsRequired()
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<decimal>("LineDiscountTotal")
                    .HasColumnType("decimal(18,2)");

                b.Property<string>("OriginalReceiptNo")
                    .HasMaxLength(50)
                    .HasColumnType("TEXT");

                b.Property<decimal>("PaymentDiscountPct")
                    .HasColumnType("decimal(5,2)");

                b.Property<int>("PosStatus")
                    .HasColumnType("INTEGER");

                b.Property<DateTime>("PostingDateTime")
                    .HasColumnType("TEXT");

                b.Property<string>("ReceiptEmailAddress")
                    .HasMaxLength(80)
                    .HasColumnType("TEXT");

                // ReceiptNo is required but has no index or length limit, unlike BcReceiptNo.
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

                b.Property<int?>("TransactionDiscountOverrideStaffId")
                    .HasColumnType("INTEGER");

                b.Property<string>("TransactionDiscountReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.HasKey("No");

                // The index on BcSyncedAt serves queries that look for rows by sync time,
                // including unsynced rows where it is null.
                b.HasIndex("BcSyncedAt");

                // The unique index makes a repeated insert with the same key fail, rather than
                // creating a second sale.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();

                // Returns point back through OriginalReceiptNo, and this index serves lookups of
                // the returns for a receipt.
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

                b.Property<int>("LineNo")
                    .HasColumnType("INTEGER");

                b.Property<int>("LineStatus")
                    .HasColumnType("INTEGER");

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

                b.Property<string>("VoidReasonCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<string>("VoidReasonComment")
                    .HasMaxLength(100)
                    .HasColumnType("TEXT");

                b.Property<bool>("Voided")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.HasIndex("TransactionNo");

                b.ToTable("RetailTransactionLines");
            });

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

                // The composite index leads with StaffId, so it serves a query by staff and status
                // or by staff alone, but not by status alone.
                b.HasIndex("StaffId", "Status");

                b.ToTable("Shifts");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                // The Guid key is generated on add by EF Core, because SQLite has no native Guid
                // type and the value is stored as TEXT.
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

                b.Property<Guid>("ShiftReconciliationId")
                    .HasColumnType("TEXT");

                b.Property<decimal>("Variance")
                    .HasColumnType("TEXT");

                b.Property<string>("VarianceReasonCode")
                    .HasColumnType("TEXT");

                b.Property<bool>("WithinTolerance")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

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

                b.Property<string>("PostCode")
                    .HasMaxLength(20)
                    .HasColumnType("TEXT");

                b.Property<Guid?>("SystemId")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("CustomerNo");

                // CustomerNo together with Code must be unique, which gives each customer distinct
                // ship-to codes; the plain CustomerNo index beside it is left over as redundant
                // with the leading column.
                b.HasIndex("CustomerNo", "Code")
                    .IsUnique();

                b.ToTable("ShipToAddresses");
            });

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

                b.Property<int?>("ReturnPeriodDays")
                    .HasColumnType("INTEGER");

                // These stores hold the last receipt number issued per sequence; the
                // SequenceLength fields beside them give the padded width, so LastValue 42 with
                // length 5 gives 00042.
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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreMultiCurrency", b =>
            {
                b.Property<string>("StoreId")
                    .HasColumnType("TEXT");

                b.Property<string>("ToCurrency")
                    .HasColumnType("TEXT");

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

                // A store keeps one rate row per target currency; FromCurrency is not part of the
                // key.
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

                // Settings are kept per store and per payment method; the separate indexes on each
                // column serve lookups by either one alone.
                b.HasKey("StoreId", "PaymentMethodCode");

                b.HasIndex("PaymentMethodCode");

                b.HasIndex("StoreId");

                // Passing a null schema maps this entity to the default schema.
                b.ToTable("StorePaymentMethods", (string)null);
            });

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

                b.Property<DateTime?>("RecalledAt")
                    .HasColumnType("TEXT");

                b.Property<int?>("RecalledByStaffId")
                    .HasColumnType("INTEGER");

                // StaffNavigationId is a shadow-style foreign key separate from OriginalStaffId
                // and RecalledByStaffId; the link to Staff runs only through this column.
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

                // A unique IdempotencyKey rejects a second suspend with the same key.
                b.HasIndex("IdempotencyKey")
                    .IsUnique();

                b.HasIndex("StaffNavigationId");

                // The index on StoreId and Status serves listing a store's sales by status;
                // ExpiresAt is indexed separately for finding expired sales.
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

                b.HasKey("EntityName");

                b.ToTable("SyncStates");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ThresholdTier", b =>
            {
                // The Id key is not generated; callers must supply it, and it is unique only
                // within a DiscountName.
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

                // A tier is identified by its Id and discount name together.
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

                // Id is a plain column and is not the key; No is the key.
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

                // Lines are keyed by document and line number; the extra DocumentNo index
                // duplicates the key's leading column.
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

                b.Property<decimal>("VatPct")
                    .HasColumnType("decimal(5,2)");

                b.HasKey("VatBusPostingGroup", "VatProdPostingGroup");

                b.ToTable("VatSetups");
            });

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

                b.HasIndex("ShiftId");

                b.ToTable("VoidedTransactions");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
            {
                // With Restrict, a store that still has drawers cannot be deleted; Store is
                // optional here, so a drawer may have no store.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict);

                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
            {
                // Deleting an item also deletes its barcodes.
                b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                    .WithMany()
                    .HasForeignKey("ItemNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("ItemNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
            {
                // Deleting a transaction removes its payment lines.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Payments")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("TransactionNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
            {
                // A device's store is optional, and a store that still has devices cannot be
                // deleted.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("StoreId")
                    .OnDelete(DeleteBehavior.Restrict);

                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
            {
                // A payment method in use by a quick cash button cannot be deleted.
                b.HasOne("BRARATIA.App.Data.Entities.PaymentMethod", "PaymentMethodNavigation")
                    .WithMany()
                    .HasForeignKey("PaymentMethodCode")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("PaymentMethodNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
            {
                // Deleting a transaction removes its lines.
                b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("TransactionNo")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("TransactionNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
            {
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
            {
                // Restrict on both links means that staff or a store that still has shifts cannot
                // be deleted.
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
                // Deleting a reconciliation removes its lines.
                b.HasOne("BRARATIA.App.Data.Entities.ShiftReconciliation", "ShiftReconciliation")
                    .WithMany("Lines")
                    .HasForeignKey("ShiftReconciliationId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("ShiftReconciliation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
            {
                // A store that still has staff cannot be deleted.
                b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                    .WithMany()
                    .HasForeignKey("Store")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("StoreNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                // No delete behavior is set here, so the link is optional and falls back to EF
                // Core's default for a nullable key.
                b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                    .WithMany()
                    .HasForeignKey("StaffNavigationId");

                // Unlike the other store links, this one cascades, so deleting a store removes its
                // suspended sales and, in turn, their lines.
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
                // Deleting a suspended sale removes its lines.
                b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                    .WithMany("Lines")
                    .HasForeignKey("SuspendId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("SuspendedSaleNavigation");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
            {
                b.Navigation("Lines");

                b.Navigation("Payments");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
            {
                b.Navigation("Lines");
            });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
            {
                b.Navigation("Lines");
            });
#pragma warning restore 612, 618
        }
    }
}
