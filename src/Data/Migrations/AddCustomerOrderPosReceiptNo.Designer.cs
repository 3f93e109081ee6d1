#nullable disable

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations
{
    public partial class AddCustomerOrderPosReceiptNo : Migration
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // The tooling records the EF Core version that produced this snapshot. The next
            // migration is computed as a difference from this model, so a hand edit anywhere in
            // this method changes what that migration will contain.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.13");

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

                    // Card types are scoped per store and payment method, so one Code can repeat
                    // across stores or methods.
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

                    // There is one reason code per store, so the same Code can mean different
                    // reasons in different stores.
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

                    // SQLite ignores the precision inside "decimal(38,20)" and gives this type
                    // name NUMERIC affinity. The declared precision is model metadata only.
                    b.Property<decimal>("ExchangeRate")
                        .HasColumnType("decimal(38,20)");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // There is one exchange rate per currency per starting date. Finding the rate
                    // in effect means taking the latest StartingDate that is not after the target
                    // date.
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

                    // HasPrecision(18,2) with a TEXT column stores decimals as text, which keeps
                    // every digit. SQL comparisons and ORDER BY on this column then compare
                    // strings, not numbers, so range filters and sorting belong in client code.
                    b.Property<decimal>("AmountIncludingVAT")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("BalanceDue")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<bool>("CanEdit")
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

                    b.Property<bool>("IsLayaway")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("LayawayMinDepositPct")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    // OrderDate is stored as a string rather than a DateTime. Any date ordering or
                    // range filter in SQL is textual and is correct only if every row uses one
                    // sortable format.
                    b.Property<string>("OrderDate")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethodCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // PosReceiptNo is the column this migration adds. It is nullable, so an order
                    // can exist with no store receipt number and code that reads it must allow
                    // null. The 20-character limit is model metadata only, because SQLite does not
                    // enforce lengths on TEXT; longer values are stored unless the application
                    // checks them.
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

                    // The index on PosReceiptNo is not unique, so several customer orders can
                    // carry the same store receipt number, and lookups by that number must expect
                    // more than one row. Rows that existed before this column was added hold null
                    // here, and SQLite indexes those too.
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

                    // PostingDate is a string limited to 20 characters, so SQL compares it as text
                    // rather than as a date.
                    b.Property<string>("PostingDate")
                        .IsRequired()
                        .HasMaxLength(20)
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

                    b.Property<string>("ItemNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("LineAmount")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<string>("LocationCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("QtyInvoiced")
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

                    // Order lines are numbered within each sales order, so LineNo is unique only
                    // together with SalesOrderNo.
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

                    b.Property<int?>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("SyncError")
                        .HasColumnType("TEXT");

                    // SyncedDocumentNo stays null until the entry has been synced.
                    b.Property<string>("SyncedDocumentNo")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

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

                    // PayValue is a decimal and part of the key, so two denominations count as one
                    // only when the stored values are equal. Writing the same amount with
                    // different scale or formatting can produce a key that does not match.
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

                    // There is one denomination row per store, payment method and face value.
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

                    // Discounts are identified by type and name together, so the same name can
                    // appear under different discount types.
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

                    // The four-part key allows the same item under the same discount several
                    // times, as long as each has a different Code.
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

                    // This decimal is stored as TEXT, unlike Inventory, so SQL comparisons on it
                    // are textual.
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

                    // decimal(5,2) fits rates up to 999.99 once values are held to that precision,
                    // for example 20.00.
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
                    // An integer key with ValueGeneratedOnAdd maps to an SQLite rowid key, and the
                    // database assigns it on insert.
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
                        .HasColumnType("decimal(18,5)");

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

                    // PostingDate and PostingTime are kept as separate strings, not as a DateTime,
                    // so any combined timestamp has to be built in code.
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

                    // The upload error is limited to 2048 characters in the model. SQLite stores
                    // longer text, so any truncation has to be done in code.
                    b.Property<string>("UploadError")
                        .HasMaxLength(2048)
                        .HasColumnType("TEXT");

                    // UploadFailedAt is set only after a failed upload and stays null otherwise.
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

                    // SystemId is non-nullable here, while most tables allow null, so every
                    // setting row must carry a Guid.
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

                    // BlockCeiling is stored next to LastValue in the same row, so both can be
                    // read and written together.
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

                    // Each device has one counter per counter type. LastValue and BlockCeiling are
                    // 64-bit, so the numbers do not wrap at the 32-bit limit.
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

                    b.Property<decimal>("ChangeGiven")
                        .HasColumnType("decimal(18,5)");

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

                    // Price lines are keyed by list and line number, so the same asset can appear
                    // on many lists. The AssetNo index serves lookups by item.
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

                    // There is one row per price group and discount name pair.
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

                    // PriceGroup and StoreId are up to 100 characters here, while elsewhere the
                    // same codes are declared with 20. Joins still match, because SQLite does not
                    // enforce either length.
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

                    // The table name differs from the entity name. The null second argument means
                    // no schema, which SQLite does not support in any case.
                    b.ToTable("PricingPriorities", (string)null);
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Reason", b =>
                {
                    // Store is part of the key and the database fills it from the default when no
                    // value is supplied on insert, so a reason row never has a null store.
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
                    // ReconciliationConfig uses a generated integer key, so nothing in the schema
                    // limits the table to a single row.
                    b.Property<int>("No")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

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

                    // OriginalReceiptNo is indexed so that returns against a receipt can be found
                    // quickly. It is nullable for sales that are not returns.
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

                    // ReceiptNo has no length limit and no index, unlike the 50-character No key.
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

                    b.Property<int?>("TransactionDiscountOverrideStaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TransactionDiscountReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("No");

                    // Indexed so that transactions can be selected by sync time, including those
                    // where it is null because they have not been synced.
                    b.HasIndex("BcSyncedAt");

                    // IdempotencyKey is unique, so a retried insert of the same transaction fails
                    // with a constraint error instead of creating a second row. Callers that
                    // resend must treat that error as "already stored".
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

                    // The percentage is declared as decimal(5,2), so any scaling or rounding has
                    // to be done in code; SQLite does not apply it.
                    b.Property<decimal>("LineDiscountPct")
                        .HasColumnType("decimal(5,2)");

                    b.Property<string>("LineDiscountReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // LineNo is a plain column and is not part of the key, so nothing in the
                    // schema stops two lines of one transaction from sharing a number.
                    b.Property<int>("LineNo")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LineStatus")
                        .HasColumnType("INTEGER");

                    b.Property<string>("LocationCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // A nullable OriginalLineNo lets a line refer back to a line on another
                    // receipt; null means there is no such link.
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

                    // AssignedReceiptNo is nullable and is filled only when the attempt returns a
                    // number.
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

                    // A null HttpStatus records an attempt that got no HTTP response.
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

                    // A null ClosingAmount distinguishes a shift that has not been closed from one
                    // closed with zero.
                    b.Property<decimal?>("ClosingAmount")
                        .HasColumnType("decimal(18,5)");

                    b.Property<string>("DeviceId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("DiscrepancyReasonCode")
                        .HasColumnType("TEXT");

                    // EndDateTime stays null while a shift is open.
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

                    // The column order in this index (StaffId, then Status) serves queries that
                    // filter by staff first, such as finding the open shift for a staff member. A
                    // filter on Status alone cannot use it.
                    b.HasIndex("StaffId", "Status");

                    b.ToTable("Shifts");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
                {
                    // A Guid key marked ValueGeneratedOnAdd gets a new Guid from EF on the client
                    // when a row is added without one.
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

                    // A customer cannot have two ship-to addresses with the same Code, even though
                    // the key is the generated Id.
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

            modelBuilder.Entity("BRARATIA.App.Data.Entities.StagedOperation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("Amount")
                        .HasColumnType("TEXT");

                    // ClientKey is a Guid here but a string of up to 50 characters in SenderLogs,
                    // so the two are not directly comparable in SQL.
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

                    // ClientKey is unique, so each staged operation can be recorded only once per
                    // key. A second insert with the same Guid fails.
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

                    b.Property<decimal>("LayawayMinDepositPct")
                        .HasPrecision(18, 2)
                        .HasColumnType("TEXT");

                    b.Property<string>("LocationCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>("MaxNumberLength")
                        .HasColumnType("INTEGER");

                    // A null MaxReturnAmount is distinct from zero, so code that reads it has to
                    // handle "not set" separately.
                    b.Property<decimal?>("MaxReturnAmount")
                        .HasColumnType("decimal(18,5)");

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

                    b.Property<string>("ReceiptDateFormat")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ReceiptTimeFormat")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // ReturnPeriodDays is nullable, and code that reads it has to treat null as
                    // "not set" rather than as zero days.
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

                    // There is one override rule per store and security operation.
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

                    // There is one row per store and payment method. The separate single-column
                    // indexes serve lookups by either column alone.
                    b.HasKey("StoreId", "PaymentMethodCode");

                    b.HasIndex("PaymentMethodCode");

                    b.HasIndex("StoreId");

                    // The null schema argument is the same as in the other tables; only the table
                    // name is explicit.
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

                    // The database supplies false when an insert omits this value, so rows written
                    // before the column existed read as not pushed.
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

                    // Indexed so that expired suspended sales can be found by date without
                    // scanning the table.
                    b.HasIndex("ExpiresAt");

                    // A unique IdempotencyKey stops the same suspend request from producing two
                    // suspended sales.
                    b.HasIndex("IdempotencyKey")
                        .IsUnique();

                    b.HasIndex("StaffNavigationId");

                    // The index serves queries that filter by store and then by status, such as
                    // listing one store's suspended sales that are still open.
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

                    // A null UomPriceBasis means no unit-of-measure price basis was stored for the
                    // line.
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

                    // BcRefusal and LastError are each limited to 2000 characters in the model
                    // only; the database does not cut them.
                    b.Property<string>("BcRefusal")
                        .HasMaxLength(2000)
                        .HasColumnType("TEXT");

                    // InitialCompletedUtc stays null until the first full sync of the entity
                    // completes.
                    b.Property<DateTime?>("InitialCompletedUtc")
                        .HasColumnType("TEXT");

                    // LastCursor is kept per entity name, so each entity resumes its sync
                    // independently.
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

                    // The key is composite and Id has no value generation, so the caller must
                    // supply Id. The same Id can repeat under different discount names.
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

                    // Id is a plain column outside the key and is not generated, so it holds
                    // whatever value the sync writes.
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

                    // Id is not part of the key (DocumentNo, LineNo) and is not generated.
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

                    // Transfer lines are numbered within each transfer document.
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

                    // The composite key allows one user to be linked to several staff codes, and
                    // one staff code to several users.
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
                    // ClientCascade deletes lines only when they are tracked by the same context
                    // as the deleted header. The database itself does not cascade, so deleting a
                    // header whose lines are not loaded leaves those lines in place or fails on
                    // the foreign key.
                    b.HasOne("BRARATIA.App.Data.Entities.CustomerOrderHeader", "Header")
                        .WithMany("Lines")
                        .HasForeignKey("SalesOrderNo")
                        .OnDelete(DeleteBehavior.ClientCascade);

                    b.Navigation("Header");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
                {
                    // Restrict blocks deleting a store while any drawer still points at it. The
                    // foreign key is optional here, so a drawer may have no store.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
                {
                    // Deleting an item removes its barcodes, and every barcode must reference an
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
                    // Deleting a retail transaction removes its payment lines in the database too.
                    b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                        .WithMany("Payments")
                        .HasForeignKey("TransactionNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransactionNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
                {
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("StoreId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
                {
                    // Deleting a retail transaction removes its lines in the database.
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
                    // A shift cannot outlive its staff member or store: deleting either fails
                    // while shifts still reference it.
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
                    // Reconciliation lines are removed together with their reconciliation.
                    b.HasOne("BRARATIA.App.Data.Entities.ShiftReconciliation", "ShiftReconciliation")
                        .WithMany("Lines")
                        .HasForeignKey("ShiftReconciliationId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ShiftReconciliation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
                {
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    // This relationship is optional, so StaffNavigationId may be null. It is a
                    // separate column from OriginalStaffId and RecalledByStaffId, and those two
                    // carry no foreign key.
                    b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                        .WithMany()
                        .HasForeignKey("StaffNavigationId");

                    // Deleting a store deletes its suspended sales, and through the cascade below
                    // their lines as well. The other links to Store use Restrict.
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
                    b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                        .WithMany("Lines")
                        .HasForeignKey("SuspendId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SuspendedSaleNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.CustomerOrderHeader", b =>
                {
                    // This declares the Lines collection on the header as the inverse of the
                    // relationship configured above for CustomerOrderLine.
                    b.Navigation("Lines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
                {
                    // Lines and Payments are the inverse collections of the two cascading
                    // relationships configured above.
                    b.Navigation("Lines");

                    b.Navigation("Payments");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
                {
                    b.Navigation("Lines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    // Lines is the inverse of the cascading SuspendedSaleLine relationship, so it
                    // loads the lines belonging to one suspend.
                    b.Navigation("Lines");
                });
#pragma warning restore 612, 618
        }
    }
}
