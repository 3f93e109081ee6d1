using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    public partial class AddLicenceToken : Migration
    {
        /// <summary>
        /// This describes the whole model as it stands once this migration is applied. EF Core
        /// compares the next model change against it, so a hand edit here that does not match the
        /// entity classes produces a wrong diff in the next migration.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation("ProductVersion", "8.0.13");

            modelBuilder.Entity("BRARATIA.App.Data.Entities.AllPriceGroup", b =>
                {
                    // HasMaxLength is model metadata only. SQLite TEXT columns do not enforce a
                    // length, so longer values are stored unchanged.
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

                    // Card types are scoped by store and payment method, so the same Code can
                    // exist under different methods.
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

                    // One reason per code within each store. The same code may exist for several
                    // stores.
                    b.HasKey("StoreId", "Code");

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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CurrencyExchangeRate", b =>
                {
                    b.Property<string>("CurrencyCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("StartingDate")
                        .HasColumnType("TEXT");

                    // A .NET decimal holds at most 28 to 29 significant digits, so a value never
                    // fills the 38 digits this column type names. SQLite does not enforce the
                    // precision in any case.
                    b.Property<decimal>("ExchangeRate")
                        .HasColumnType("decimal(38,20)");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // One rate per currency per starting date. StartingDate is stored as text and
                    // its DateTimeKind is not kept, so the same instant written with a different
                    // time part or format yields a separate key.
                    b.HasKey("CurrencyCode", "StartingDate");

                    b.ToTable("CurrencyExchangeRates");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Customer", b =>
                {
                    b.Property<string>("No")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Address")
                        .HasColumnType("TEXT");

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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CustomerOrderHeader", b =>
                {
                    b.Property<string>("SalesOrderNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // HasPrecision on a TEXT column does not round or limit anything in SQLite.
                    // Values such as 12.345 are stored with all their digits.
                    b.Property<decimal>("AmountIncludingVAT")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("BalanceDue")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<bool>("CanEdit")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ChangeError")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ChangePending")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CustomerAddress")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerName")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerPhone")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("DepositPercentage")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<string>("FulfillmentStatus")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsCustomerOrder")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLayaway")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("LayawayMinDepositPct")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    // OrderDate is a plain string, so sorting and range filters in SQL are by
                    // text. These only follow date order when every value uses a fixed-width,
                    // year-first format such as 2024-01-31.
                    b.Property<string>("OrderDate")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethodCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PosReceiptNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("PrepaymentAmountInvoiced")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<int?>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StaffName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("StatusReason")
                        .HasMaxLength(250)
                        .HasColumnType("TEXT");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("SalesOrderNo");

                    b.HasIndex("PosReceiptNo");

                    b.ToTable("CustomerOrderHeaders");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CustomerOrderInvoice", b =>
                {
                    b.Property<string>("InvoiceNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("AmountRemaining")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerName")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("InvoiceAmount")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsOpen")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("PendingPaymentAmount")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    // PostingDate is a string, not a DateTime, so it is stored exactly as given
                    // and compared as text.
                    b.Property<string>("PostingDate")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("RefreshedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("SalesOrderNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("InvoiceNo");

                    b.ToTable("CustomerOrderInvoices");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CustomerOrderLine", b =>
                {
                    b.Property<string>("SalesOrderNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>("LineNo")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("FulfillmentMethod")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsSystemLine")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ItemNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("LineAmount")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("LineAmountInclVat")
                        .HasColumnType("TEXT");

                    b.Property<string>("LocationCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("PrepaidAmount")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("QtyInvoicePending")
                        .HasPrecision(18, 4)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("QtyInvoiced")
                        .HasPrecision(18, 4)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("QtyShipPending")
                        .HasPrecision(18, 4)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("QtyShipped")
                        .HasPrecision(18, 4)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("QtyToInvoice")
                        .HasPrecision(18, 4)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("QtyToShip")
                        .HasPrecision(18, 4)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Quantity")
                        .HasPrecision(18, 4)
                        .HasColumnType("TEXT");

                    b.Property<string>("RequestedDeliveryDate")
                        .HasColumnType("TEXT");

                    b.Property<int?>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("UnitOfMeasure")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("UnitPrice")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("UnitPriceInclVat")
                        .HasColumnType("TEXT");

                    // Line numbers are unique within an order, and the same number can recur
                    // across orders.
                    b.HasKey("SalesOrderNo", "LineNo");

                    b.ToTable("CustomerOrderLines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CustomerOrderPaymentEntry", b =>
                {
                    b.Property<string>("Id")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("AccountNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("AccountType")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Amount")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<string>("AppliesToDocNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("AppliesToDocType")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("DrawerId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("InvoiceNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsSynced")
                        .HasColumnType("INTEGER");

                    b.Property<string>("JournalBatchName")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("JournalTemplateName")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentKind")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethodCode")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("PostingDateTime")
                        .HasColumnType("TEXT");

                    b.Property<string>("SalesOrderNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("ShiftId")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<int?>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("SyncError")
                        .HasColumnType("TEXT");

                    b.Property<string>("SyncedDocumentNo")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<bool>("WaitingForShift")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("CustomerOrderPaymentEntries");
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

                    b.Property<decimal>("PayValue")
                        .HasColumnType("decimal(18,5)");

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

                    // PayValue is part of the key, so each denomination value may appear only once
                    // per store and payment method.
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

                    b.Property<string>("DiscountFunding")
                        .IsRequired()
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

                    // Discounts are keyed by type and name together, so the same name can exist
                    // under different types.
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

                    // Every key part is required, including Code. Rows that do not use a code
                    // still need a non-null value.
                    b.HasKey("Discount2Type", "DiscountName", "Itemno", "Code");

                    // Itemno is the third part of the composite key, so the key index cannot serve
                    // lookups by Itemno alone. This separate index does.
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

                    // Both key columns have no length limit set. Each reason code is unique only
                    // within its store.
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

                    // decimal(5,2) names at most three integer and two fractional digits, for
                    // example 999.99. SQLite does not enforce this, so larger values are still
                    // stored.
                    b.Property<decimal>("TaxRate")
                        .HasColumnType("decimal(5,2)");

                    b.Property<decimal>("UnitPrice")
                        .HasColumnType("decimal(18,5)");

                    b.HasKey("No");

                    b.HasIndex("Description");

                    b.ToTable("Items");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
                {
                    // INTEGER key with ValueGeneratedOnAdd, so SQLite assigns the Id as the rowid
                    // on insert.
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

                    // Not unique, so one barcode can map to several rows, for example different
                    // units or variants. Lookups must handle more than one match.
                    b.HasIndex("Barcode");

                    b.HasIndex("ItemNo");

                    b.ToTable("ItemBarcodes");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemStock", b =>
                {
                    b.Property<string>("LocationCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("ItemNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("VariantCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Available")
                        .HasPrecision(18, 5)
                        .HasColumnType("TEXT");

                    // DateTime values are stored as text without their DateTimeKind. Names ending
                    // in Utc mark which columns callers treat as UTC, and readers get back an
                    // unspecified kind.
                    b.Property<DateTime>("SnapshotUtc")
                        .HasColumnType("TEXT");

                    // Key parts are implicitly required, so rows for items without a variant still
                    // need a non-null VariantCode. A null value cannot take part in the key.
                    b.HasKey("LocationCode", "ItemNo", "VariantCode");

                    b.ToTable("ItemStocks");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemStockReservation", b =>
                {
                    b.Property<string>("LocationCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("DocumentNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("ItemNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("VariantCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Quantity")
                        .HasPrecision(18, 5)
                        .HasColumnType("TEXT");

                    // All four parts are required. Each reservation is unique per location,
                    // document, item and variant, and writing the same combination twice is a key
                    // conflict, not a second reservation.
                    b.HasKey("LocationCode", "DocumentNo", "ItemNo", "VariantCode");

                    b.ToTable("ItemStockReservations");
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

                    b.Property<decimal>("QtyRoundingPrecision")
                        .HasColumnType("decimal(18,5)");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // One row per item and unit code, so each item can have a given unit only
                    // once.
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

                    // Variant codes are unique per item, not across items.
                    b.HasKey("ItemNo", "Code");

                    b.ToTable("ItemVariants");
                });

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

                    // PostingDate and PostingTime are separate strings with no date type behind
                    // them. Any combination or comparison must parse them.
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

                    b.Property<string>("UploadError")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("UploadFailedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("LocalDrawerEntries");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalSetting", b =>
                {
                    b.Property<string>("Key")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // A non-nullable Guid, unlike most SystemId columns here. Each row must carry
                    // a value.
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

                    // Stored as 64-bit integers, so counters range up to 9,223,372,036,854,775,807
                    // and do not wrap at the 32-bit limit of 2,147,483,647.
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

                    // One counter row per device and counter type. A device needs a separate row
                    // for each CounterType it numbers.
                    b.HasKey("DeviceId", "CounterType");

                    b.ToTable("NumberCounters");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("AmountApplied")
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("AmountTendered")
                        .HasColumnType("decimal(18,5)");

                    b.Property<string>("CardTypeCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("ChangeGiven")
                        .HasColumnType("decimal(18,5)");

                    // This decimal is stored as TEXT while ExchangeRateAmount below uses a decimal
                    // type name. SQLite treats both as the declared affinity allows and does not
                    // enforce precision on either.
                    b.Property<decimal>("ExchangeRate")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("ExchangeRateAmount")
                        .HasColumnType("decimal(38,20)");

                    b.Property<int>("LineNo")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PaymentCurrency")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethodCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("StoreFundedDiscount")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("SurchargeAmount")
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("SurchargePct")
                        .HasColumnType("decimal(18,5)");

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

                    b.HasKey("Code");

                    b.ToTable("PaymentMethods");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PendingTransferShipment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Stored as text. It has no unique index on this table, unlike ClientKey on
                    // StagedOperations.
                    b.Property<Guid>("ClientKey")
                        .HasColumnType("TEXT");

                    b.Property<string>("DocumentNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("ItemNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>("LineNo")
                        .HasColumnType("INTEGER");

                    b.Property<string>("LocationCode")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Quantity")
                        .HasPrecision(18, 5)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("ShippedAtUtc")
                        .HasColumnType("TEXT");

                    b.Property<string>("UnitOfMeasureCode")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("VariantCode")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The columns and their order match the ItemStock key, so pending shipments
                    // can be found for the same stock position.
                    b.HasIndex("LocationCode", "ItemNo", "VariantCode");

                    b.ToTable("PendingTransferShipments");
                });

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

                    // LineNo is unique only within a price list. Lines from different lists may
                    // share numbers.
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

                    // A discount can be linked to a price group only once.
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

                    // One row per price group and store pair.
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

                    // The explicit null schema keeps the default schema. SQLite has no schemas, so
                    // only the table name matters.
                    b.ToTable("PricingPriorities", (string)null);
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Reason", b =>
                {
                    // When Store is left null on insert, EF omits the column and the database
                    // default fills it in. Reasons that are not tied to a store therefore still
                    // get a non-null value for this key part.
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

                    b.Property<int>("Purpose")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Store", "Code");

                    b.ToTable("Reasons");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ReconciliationConfig", b =>
                {
                    // A single INTEGER key with ValueGeneratedOnAdd becomes the SQLite rowid, so
                    // the database assigns No on insert.
                    b.Property<int>("No")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Decimal properties mapped to TEXT are written as text by the SQLite
                    // provider. Server-side comparisons on these columns are textual, not numeric.
                    b.Property<decimal>("AmountRoundingPrecision")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("BarcodeQuietZoneMm")
                        .HasColumnType("TEXT");

                    b.Property<bool>("BlockCloseOnDiscrepancy")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DiscrepancyReasonCodeMandatory")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableDayEndReconciliation")
                        .HasColumnType("INTEGER");

                    // Required, so the column is NOT NULL and every configuration row must carry a
                    // token value when saved.
                    b.Property<string>("LicenceToken")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("MinBarcodeBarDots")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("OverShortTolerance")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("ReceiptPaperWidthMm")
                        .HasColumnType("TEXT");

                    b.Property<int>("ReceiptPrinterDpi")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("ReceiptSideMarginMm")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SubscriptionGuid")
                        .HasColumnType("TEXT");

                    // Required, so a reason string must be stored even when SubscriptionValid is
                    // true.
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
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("AmountInclTax")
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("BalanceDue")
                        .HasColumnType("decimal(18,2)");

                    b.Property<bool>("BcPostedStatus")
                        .HasColumnType("INTEGER");

                    b.Property<string>("BcReceiptNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("BcSyncedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("BcUploadError")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("BcUploadFailedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerName")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("DepositAmount")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("DepositPercentage")
                        .HasColumnType("decimal(5,2)");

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

                    b.Property<string>("FulfillmentAction")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdempotencyKey")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsCustomerOrder")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLayaway")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("LineDiscountTotal")
                        .HasColumnType("decimal(18,5)");

                    b.Property<string>("OrderReferenceNo")
                        .HasColumnType("TEXT");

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

                    b.Property<string>("ReceiptNo")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("RemintedFromReceiptNo")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("RequestedDeliveryDate")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("RoundedOff")
                        .HasColumnType("decimal(18,5)");

                    b.Property<string>("SalesPersonCode")
                        .HasColumnType("TEXT");

                    b.Property<string>("ShiftId")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("ShipToCode")
                        .HasColumnType("TEXT");

                    b.Property<int>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("StoreFundedDiscountAmount")
                        .HasColumnType("TEXT");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // A non-nullable Guid. Every transaction stores a SystemId.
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

                    b.Property<int?>("TransactionDiscountOverrideStaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TransactionDiscountReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("No");

                    // Indexed so queries filtering or sorting on the sync time, including null
                    // checks, avoid a full scan.
                    b.HasIndex("BcSyncedAt");

                    // Unique, so a second transaction with the same IdempotencyKey fails on
                    // insert. A retried save surfaces as a constraint error rather than as a
                    // duplicate sale.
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

                    b.Property<decimal>("BcReturnedQuantity")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("FulfillmentMethod")
                        .HasMaxLength(20)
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

                    b.Property<string>("LocationCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int?>("OriginalLineNo")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PosStatus")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("QtyToInvoice")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("QtyToShip")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("Quantity")
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("QuantityInvoiced")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("QuantityShipped")
                        .HasColumnType("decimal(18,2)");

                    b.Property<DateTime?>("RequestedDeliveryDate")
                        .HasColumnType("TEXT");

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

                    // Indexed but not unique, so several log rows may share a ClientKey, one per
                    // attempt.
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

                    // Nullable, so attempts that never received a response can leave it empty.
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

                    b.Property<DateTime?>("RestoreCompletedAt")
                        .HasColumnType("TEXT");

                    b.Property<bool>("RestoredAfterReset")
                        .HasColumnType("INTEGER");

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

                    b.HasIndex("StoreId");

                    // The column order allows lookups by staff alone, or by staff and status
                    // together, but not by status alone.
                    b.HasIndex("StaffId", "Status");

                    b.ToTable("Shifts");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
                {
                    // A Guid key with ValueGeneratedOnAdd is generated by EF on the client when
                    // the entity is added. It is stored as text.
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

                    b.Property<string>("PhoneNo")
                        .HasColumnType("TEXT");

                    b.Property<string>("PostCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CustomerNo");

                    // Code is unique only per customer. Two customers may share a code, but one
                    // customer cannot have it twice, even though rows are keyed by the surrogate
                    // Id.
                    b.HasIndex("CustomerNo", "Code")
                        .IsUnique();

                    b.ToTable("ShipToAddresses");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ApprovingUserBankDrop")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ApprovingUserDisconnectTill")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ApprovingUserLineDiscount")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ApprovingUserRetryRejectedUpload")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ApprovingUserSafeDrop")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ApprovingUserSaleReturn")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ApprovingUserTransactionDiscount")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ApprovingUserVoidLine")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ApprovingUserVoidPayment")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ApprovingUserVoidTransaction")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("CanApproveBankDrop")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CanApproveDisconnectTill")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CanApproveLineDiscount")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CanApproveRetryRejectedUpload")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CanApproveSafeDrop")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CanApproveSaleReturn")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CanApproveTransactionDiscount")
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

                    b.Property<bool>("MultipleUserLinks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Required and limited to 100 characters in the model, a limit that SQLite
                    // does not enforce.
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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.StagedOperation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("Amount")
                        .HasColumnType("TEXT");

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

                    // Unique, so a ClientKey can be staged only once. A repeated insert with the
                    // same key fails rather than adding another operation.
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

                    b.Property<bool>("AllowZeroPriceItems")
                        .HasColumnType("INTEGER");

                    b.Property<string>("BankDropNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("City")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<bool>("CountAtCloseOut")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CountAtStart")
                        .HasColumnType("INTEGER");

                    b.Property<int>("CustomerOrderDefaultDelivery")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("CustomerOrderDepositPct")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerOrderNoSeries")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerOrderPickupLocation")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomerTemplateCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("DepositSettlingBatch")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DepositSettlingTemplate")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("EmailTemplateCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("ExpenseNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("FooterNote")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("HideDrawerInsights")
                        .HasColumnType("INTEGER");

                    b.Property<string>("IncomeNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("InvoiceSettlingBatch")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("InvoiceSettlingTemplate")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<decimal>("LayawayMinDepositPct")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<string>("LocationCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxNumberLength")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("MaxReturnAmount")
                        .HasColumnType("decimal(18,5)");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("PickupShipmentMethod")
                        .IsRequired()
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

                    b.Property<string>("ReturnReceiptNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("SafeDropNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("SalesReceiptNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("ShiftNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("ShipShipmentMethod")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("State")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<bool>("SuspendedSalesInvoice")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SuspendedSalesNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<bool>("TaxLiable")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TillBankDropNoFormat")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("TillReceiptNoFormat")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("TillReturnReceiptNoFormat")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("TillSafeDropNoFormat")
                        .IsRequired()
                        .HasMaxLength(50)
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

                    // A location is listed once per store.
                    b.HasKey("StoreId", "LocationCode");

                    b.ToTable("StoreFulfillmentLocations");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreMultiCurrency", b =>
                {
                    b.Property<string>("StoreId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ToCurrency")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("AmountRoundingPrecision")
                        .HasColumnType("decimal(38,20)");

                    b.Property<decimal>("ExchangeRateAmount")
                        .HasColumnType("decimal(38,20)");

                    b.Property<decimal>("ExchangeRateLcy")
                        .HasColumnType("decimal(38,20)");

                    b.Property<string>("FromCurrency")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // One rate row per store and target currency. FromCurrency is not part of the
                    // key, so a store cannot hold two source currencies for the same target.
                    b.HasKey("StoreId", "ToCurrency");

                    b.ToTable("StoreMultiCurrencies");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreOverrideRule", b =>
                {
                    b.Property<string>("StoreId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("SecurityOperation")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("PermissionSet")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("ThresholdPct")
                        .HasColumnType("TEXT");

                    // One rule per store and security operation.
                    b.HasKey("StoreId", "SecurityOperation");

                    b.ToTable("StoreOverrideRules");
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

                    // These store-level settings are keyed per store and method, alongside the
                    // global PaymentMethods table.
                    b.HasKey("StoreId", "PaymentMethodCode");

                    // PaymentMethodCode is the second key part, so lookups by method alone need
                    // this index rather than the primary key.
                    b.HasIndex("PaymentMethodCode");

                    b.HasIndex("StoreId");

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

                    // The default equals the CLR default for bool, so both true and false are
                    // written as set. If the default were changed to true, EF would treat an
                    // explicit false as unset, and the database would store true instead.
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

                    // The foreign key column for the optional StaffNavigation link. It is
                    // nullable, so a sale can exist without it.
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

                    // Indexed so range scans on the expiry time do not read the whole table.
                    b.HasIndex("ExpiresAt");

                    // Unique, so a suspended sale cannot be stored twice under the same
                    // IdempotencyKey.
                    b.HasIndex("IdempotencyKey")
                        .IsUnique();

                    b.HasIndex("StaffNavigationId");

                    // Serves queries by store, or by store and status. StoreId leads, so
                    // status-only filters cannot use it.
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

                    b.Property<decimal?>("UomPriceBasis")
                        .HasColumnType("decimal(18,5)");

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

                    b.Property<string>("BcRefusal")
                        .HasMaxLength(2000)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("InitialCompletedUtc")
                        .HasColumnType("TEXT");

                    b.Property<string>("LastCursor")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<string>("LastError")
                        .HasMaxLength(2000)
                        .HasColumnType("TEXT");

                    b.Property<string>("LastErrorReference")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastRunUtc")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastSuccessUtc")
                        .HasColumnType("TEXT");

                    // Nullable, so it can distinguish a count never recorded from a count of zero.
                    b.Property<int?>("RecordCount")
                        .HasColumnType("INTEGER");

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

                    // Id is not generated here, so callers must supply it. Tiers are unique per Id
                    // within each DiscountName.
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

                    // Id is an ordinary column, not a key, so nothing makes it unique.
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

                    // Id is an ordinary column here. The key is DocumentNo with LineNo.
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

                    // Line numbers are unique within a transfer document.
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

                    // The composite key lets one user link to several staff records and one staff
                    // record to several users. The same pair can be stored only once.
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

                    // One setup row per business and product posting group pair.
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

                    b.HasIndex("ShiftId");

                    b.ToTable("VoidedTransactions");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CustomerOrderLine", b =>
                {
                    // ClientCascade removes lines only when they are loaded into the context. The
                    // database constraint does not cascade, so deleting a header whose lines are
                    // not tracked is rejected by SQLite when foreign keys are enforced.
                    b.HasOne("BRARATIA.App.Data.Entities.CustomerOrderHeader", "Header")
                        .WithMany("Lines")
                        .HasForeignKey("SalesOrderNo")
                        .OnDelete(DeleteBehavior.ClientCascade);

                    b.Navigation("Header");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
                {
                    // An optional foreign key. A drawer may have no store, but a store cannot be
                    // deleted while drawers reference it.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
                {
                    // Deleting an item also deletes its barcodes, and every barcode must name an
                    // existing item.
                    b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                        .WithMany()
                        .HasForeignKey("ItemNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
                {
                    // Payment lines belong to exactly one transaction and are removed with it.
                    b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                        .WithMany("Payments")
                        .HasForeignKey("TransactionNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransactionNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
                {
                    // An optional store link. Deleting a store is blocked while devices still
                    // point at it.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("StoreId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
                {
                    // Lines are removed together with their transaction, and each line must
                    // reference an existing transaction.
                    b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                        .WithMany("Lines")
                        .HasForeignKey("TransactionNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransactionNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
                {
                    // A sales profile must belong to a store, and the store cannot be deleted
                    // while profiles reference it.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
                {
                    // A shift must reference existing staff and store rows. Neither can be deleted
                    // while shifts point at them.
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
                    // Reconciliation lines are removed with their reconciliation.
                    b.HasOne("BRARATIA.App.Data.Entities.ShiftReconciliation", "ShiftReconciliation")
                        .WithMany("Lines")
                        .HasForeignKey("ShiftReconciliationId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ShiftReconciliation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
                {
                    // Every staff record must name an existing store, and that store cannot be
                    // deleted while staff reference it.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    // This optional relationship has no delete behavior given, so EF uses
                    // ClientSetNull. Tracked sales get StaffNavigationId nulled when their staff
                    // row is deleted. It is a separate column from OriginalStaffId, which carries
                    // no foreign key.
                    b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                        .WithMany()
                        .HasForeignKey("StaffNavigationId");

                    // Deleting a store cascades to its suspended sales, and through them to their
                    // lines. The Restrict links from Staff, Shift, Drawer, PosDevice and
                    // SalesProfile still block deleting a store that any of those rows reference.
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
                    // Lines are removed with their suspended sale, and each line must point at an
                    // existing SuspendId.
                    b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                        .WithMany("Lines")
                        .HasForeignKey("SuspendId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SuspendedSaleNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CustomerOrderHeader", b =>
                {
                    b.Navigation("Lines");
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
