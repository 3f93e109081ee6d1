using System;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260730105459_AddIncomeExpenseAccount")]
    partial class AddIncomeExpenseAccount
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // This records the EF Core version that generated the model. Tools compare against
            // this model, not this value, when building the next migration.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.13");

            // This builds the target model as of this migration. EF uses it to work out the next
            // migration's changes, so hand edits here change what the next migration produces.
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

                    // The key is declared after all properties. The order of calls does not matter
                    // to EF here.
                    b.HasKey("PriceGroup");

                    b.ToTable("AllPriceGroups");
                });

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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Customer", b =>
                {
                    b.Property<string>("No")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Address")
                        .HasColumnType("TEXT");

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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Denomination", b =>
                {
                    b.Property<string>("PaymentMethodCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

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

                    // Key columns are listed in key order, which is the column order of the
                    // composite primary key index.
                    b.HasKey("PaymentMethodCode", "PayValue");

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

                    // The key order here decides which searches the key index can serve. It
                    // explains the separate Itemno index below.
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

            // This is the entity added by this migration. The column types and nullability here
            // must match the CreateTable call, or the next migration will try to alter the table.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.IncomeExpenseAccount", b =>
                {
                    b.Property<string>("StoreId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ReasonCode")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Guid? makes SystemId nullable, matching nullable: true in the migration.
                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    // DateTime is not nullable, matching the non-null SystemModifiedAt column.
                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    // This composite key matches PK_IncomeExpenseAccounts on (StoreId,
                    // ReasonCode).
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

                    // ZaldarexQtyByLocation is a decimal stored with column type TEXT, which matches
                    // the HasColumnType("TEXT") in the context.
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
                    // ValueGeneratedOnAdd on an int key means SQLite fills the rowid when it is
                    // left at 0.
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
                    b.Property<string>("Key")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // In this snapshot SystemId is a non-nullable Guid here, while most tables use
                    // Guid?. An unset value is Guid.Empty, not null.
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

                    b.Property<int>("LineNo")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PaymentMethodCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("SurchargeAmount")
                        .HasColumnType("decimal(18,2)");

                    // SystemId is non-nullable here too, as on the transaction, shift and
                    // suspended sale tables.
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

                    b.HasIndex("TransactionNo");

                    b.ToTable("PaymentLines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentMethod", b =>
                {
                    b.Property<string>("Code")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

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

                    b.Property<string>("DefaultFunction")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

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
                        .IsRequired()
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

                    // Passing (string)null as the schema keeps the table in SQLite's default
                    // schema. Only the table name matters.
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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
                {
                    b.Property<string>("No")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("AmountExclTax")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("AmountInclTax")
                        .HasColumnType("decimal(18,2)");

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

                    b.Property<string>("ReceiptNo")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<decimal>("RoundedOff")
                        .HasColumnType("decimal(18,2)");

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

                    b.HasIndex("BcSyncedAt");

                    // The unique index on IdempotencyKey is the database-level guard against
                    // duplicate sale inserts.
                    b.HasIndex("IdempotencyKey")
                        .IsUnique();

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

                    // A nullable int means attempts with no HTTP response keep HttpStatus null.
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

                    // A nullable decimal means ClosingAmount stays null while the shift is open.
                    b.Property<decimal?>("ClosingAmount")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("DeviceId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("EndDateTime")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdempotencyKey")
                        .IsRequired()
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

                    b.Property<Guid>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("ShiftId");

                    b.HasIndex("StoreId");

                    // The composite index column order (StaffId, Status) serves filters on StaffId
                    // alone or on both columns, but not on Status alone.
                    b.HasIndex("StaffId", "Status");

                    b.ToTable("Shifts");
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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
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

                    b.Property<string>("City")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("FooterNote")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("LocationCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("PosCustomerProfile")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("ReceiptNos")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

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

                    b.Property<bool>("UnitOfMeasure")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Zip")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Stores");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    b.Property<string>("SuspendId")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("AmountInclTax")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("CustomerName")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerNo")
                        .HasMaxLength(20)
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

                    // StaffNavigationId is a nullable int, so the staff relationship on suspended
                    // sales is optional.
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

                    // The unique index means a repeated suspend with the same IdempotencyKey fails
                    // on insert.
                    b.HasIndex("IdempotencyKey")
                        .IsUnique();

                    b.HasIndex("StaffNavigationId");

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

                    // A nullable decimal means a line may carry no UomPriceBasis.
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

                    b.HasKey("Id", "DiscountName");

                    b.ToTable("ThresholdTiers");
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

            // This section holds the relationships. They are declared after all entities so that
            // each referenced type already exists in the model.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
                {
                    // No IsRequired is set here, so Drawer.Store may be null. Restrict blocks
                    // deleting a store that drawers use.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
                {
                    // Cascade with IsRequired means barcodes are deleted along with their item,
                    // and every barcode needs an existing item.
                    b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                        .WithMany()
                        .HasForeignKey("ItemNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
                {
                    // Payments are deleted along with their transaction. "Payments" names the
                    // collection on RetailTransaction.
                    b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                        .WithMany("Payments")
                        .HasForeignKey("TransactionNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransactionNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
                {
                    // A device requires an existing store. Restrict keeps that store from being
                    // deleted.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("StoreId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
                {
                    // A quick cash button requires an existing payment method. Restrict keeps that
                    // method from being deleted.
                    b.HasOne("BRARATIA.App.Data.Entities.PaymentMethod", "PaymentMethodNavigation")
                        .WithMany()
                        .HasForeignKey("PaymentMethodCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("PaymentMethodNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
                {
                    // Lines are deleted along with their transaction. "Lines" names the collection
                    // on RetailTransaction.
                    b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                        .WithMany("Lines")
                        .HasForeignKey("TransactionNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransactionNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
                {
                    // A sales profile requires a store. Restrict keeps that store from being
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
                    // A shift requires an existing staff member. Restrict blocks deleting staff
                    // who have shifts.
                    b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                        .WithMany()
                        .HasForeignKey("StaffId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    // A shift requires an existing store. Restrict blocks deleting a store that
                    // has shifts.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("StoreId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StaffNavigation");

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
                {
                    // Staff require a store. Restrict keeps that store from being deleted while
                    // staff remain.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    // This is an optional staff link with no delete behavior set, so the default
                    // for an optional relationship applies.
                    b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                        .WithMany()
                        .HasForeignKey("StaffNavigationId");

                    // The store link is required. This snapshot records Cascade for it.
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
                    // Suspended sale lines are deleted along with their sale. "Lines" names the
                    // collection on SuspendedSale.
                    b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                        .WithMany("Lines")
                        .HasForeignKey("SuspendId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SuspendedSaleNavigation");
                });

            // These calls register the collection navigations on the principal side, so EF can
            // load and fix up Lines and Payments.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
                {
                    b.Navigation("Lines");

                    b.Navigation("Payments");
                });

            // This registers SuspendedSale.Lines as the inverse navigation of the line
            // relationship.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    b.Navigation("Lines");
                });
#pragma warning restore 612, 618
        }
    }
}
