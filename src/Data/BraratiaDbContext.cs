/*
 * Builds the Entity Framework Core model for the application's local database, with one set per
 * table and the keys, indexes, column lengths, decimal precisions and relationships of each
 * entity. Callers query and save through the set properties, while OnModelCreating runs when EF
 * builds the model and fixes the schema that queries and migrations rely on. Most tables are keyed
 * by business codes such as store, item or document numbers rather than generated ids, and several
 * entities reference Store through its Id code with deletes restricted. After the entity blocks, a
 * final pass attaches UTC converters to every DateTime and nullable DateTime property in the
 * model, so all stored times share one time base.
 */
using Microsoft.EntityFrameworkCore;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Data;

/// <summary>
/// Gives access to the local tables through one context; changes made through any of its sets are
/// written together when SaveChanges is called on the same instance.
/// </summary>
public class BraratiaDbContext : DbContext
{
    /// <summary>
    /// The database provider and connection string come in through the options, so the same model
    /// works against whatever database the host registers for this context.
    /// </summary>
    public BraratiaDbContext(DbContextOptions<BraratiaDbContext> options) : base(options) { }

    /// <summary>
    /// Each expression-bodied set calls Set&lt;T&gt;() on every access, so it has no backing field
    /// and no setter; EF still finds the entity type through the property and includes it in the
    /// model.
    /// </summary>
    public DbSet<Staff> Staff => Set<Staff>();
    public DbSet<Store> Stores => Set<Store>();
    public DbSet<Drawer> Drawers => Set<Drawer>();
    public DbSet<SalesProfile> SalesProfiles => Set<SalesProfile>();
    /// <summary>
    /// Unlike the surrounding sets, this one has a public setter, and DbContext assigns such
    /// properties when the context is created; the null! initializer only silences the nullable
    /// warning until then.
    /// </summary>
    public DbSet<SalesPerson> SalesPersons { get; set; } = null!;
    public DbSet<PaymentMethod> PaymentMethods => Set<PaymentMethod>();
    public DbSet<StorePaymentMethod> StorePaymentMethods => Set<StorePaymentMethod>();
    public DbSet<ShiftReconciliation> ShiftReconciliations => Set<ShiftReconciliation>();
    public DbSet<ShiftReconciliationLine> ShiftReconciliationLines => Set<ShiftReconciliationLine>();
    public DbSet<PosDevice> PosDevices => Set<PosDevice>();
    public DbSet<VoidedTransaction> VoidedTransactions => Set<VoidedTransaction>();
    public DbSet<UserStaffLink> UserStaffLinks => Set<UserStaffLink>();
    public DbSet<StoreOverrideRule> StoreOverrideRules => Set<StoreOverrideRule>();
    public DbSet<Shift> Shifts => Set<Shift>();
    public DbSet<Item> Items => Set<Item>();
    public DbSet<ItemBarcode> ItemBarcodes => Set<ItemBarcode>();
    public DbSet<Reason> Reasons => Set<Reason>();
    public DbSet<RetailTransaction> RetailTransactions => Set<RetailTransaction>();
    public DbSet<RetailTransactionLine> RetailTransactionLines => Set<RetailTransactionLine>();
    public DbSet<PaymentLine> PaymentLines => Set<PaymentLine>();
    public DbSet<SuspendedSale> SuspendedSales => Set<SuspendedSale>();
    public DbSet<SuspendedSaleLine> SuspendedSaleLines => Set<SuspendedSaleLine>();
    public DbSet<LocalSetting> LocalSettings => Set<LocalSetting>();
    public DbSet<SyncState> SyncStates => Set<SyncState>();
    public DbSet<CardType> CardTypes => Set<CardType>();
    public DbSet<Denomination> Denominations => Set<Denomination>();
    public DbSet<Customer> Customers => Set<Customer>();
    public DbSet<CustomerTemplate> CustomerTemplates => Set<CustomerTemplate>();
    public DbSet<CountryRegion> CountryRegions => Set<CountryRegion>();
    public DbSet<CompanyLogo> CompanyLogos => Set<CompanyLogo>();
    public DbSet<ShipToAddress> ShipToAddresses => Set<ShipToAddress>();
    public DbSet<Price> Prices => Set<Price>();
    public DbSet<VatSetup> VatSetups => Set<VatSetup>();
    public DbSet<PosUserSetup> PosUserSetups => Set<PosUserSetup>();
    public DbSet<PosUser> PosUsers => Set<PosUser>();
    public DbSet<IncomeExpenseAccount> IncomeExpenseAccounts => Set<IncomeExpenseAccount>();
    public DbSet<StoreMultiCurrency> StoreMultiCurrencies => Set<StoreMultiCurrency>();
    public DbSet<CurrencyExchangeRate> CurrencyExchangeRates => Set<CurrencyExchangeRate>();
    public DbSet<ItemVariant> ItemVariants => Set<ItemVariant>();
    public DbSet<ItemUnitOfMeasure> ItemUnitsOfMeasure => Set<ItemUnitOfMeasure>();
    public DbSet<ItemStock> ItemStocks => Set<ItemStock>();
    public DbSet<ItemStockReservation> ItemStockReservations => Set<ItemStockReservation>();
    public DbSet<PendingTransferShipment> PendingTransferShipments => Set<PendingTransferShipment>();
    public DbSet<Discount> Discounts => Set<Discount>();
    public DbSet<ThresholdTier> ThresholdTiers => Set<ThresholdTier>();
    public DbSet<PriceGroupStore> PriceGroupStores => Set<PriceGroupStore>();
    public DbSet<PriceGroupDiscount> PriceGroupDiscounts => Set<PriceGroupDiscount>();
    public DbSet<AllPriceGroup> AllPriceGroups => Set<AllPriceGroup>();
    public DbSet<DiscountLinespart> DiscountLinesparts => Set<DiscountLinespart>();
    public DbSet<ValidationPeriod> ValidationPeriods => Set<ValidationPeriod>();
    public DbSet<TransferOrder> TransferOrders => Set<TransferOrder>();
    public DbSet<TransferOrderLine> TransferOrderLines => Set<TransferOrderLine>();
    public DbSet<StagedOperation> StagedOperations => Set<StagedOperation>();
    public DbSet<ValidationListEntry> ValidationListEntries => Set<ValidationListEntry>();
    public DbSet<StoreFulfillmentLocation> StoreFulfillmentLocations => Set<StoreFulfillmentLocation>();
    public DbSet<PricingPriorityRow> PricingPriorities => Set<PricingPriorityRow>();
    public DbSet<PosAdministration> PosAdministrations => Set<PosAdministration>();
    public DbSet<ReconciliationConfig> ReconciliationConfigs => Set<ReconciliationConfig>();
    public DbSet<ReconciliationStoreEnrollment> ReconciliationStoreEnrollments => Set<ReconciliationStoreEnrollment>();
    public DbSet<CashDiscrepancyReason> CashDiscrepancyReasons => Set<CashDiscrepancyReason>();
    public DbSet<LocalDrawerEntry> LocalDrawerEntries => Set<LocalDrawerEntry>();
    public DbSet<SenderLog> SenderLogs => Set<SenderLog>();
    public DbSet<CustomerOrderHeader> CustomerOrderHeaders => Set<CustomerOrderHeader>();
    public DbSet<CustomerOrderLine> CustomerOrderLines => Set<CustomerOrderLine>();
    public DbSet<CustomerOrderInvoice> CustomerOrderInvoices => Set<CustomerOrderInvoice>();
    public DbSet<CustomerOrderPaymentEntry> CustomerOrderPaymentEntries => Set<CustomerOrderPaymentEntry>();
    public DbSet<NumberCounter> NumberCounters => Set<NumberCounter>();

    /// <summary>
    /// EF runs this once when it builds the model and then caches the model, so every setting made
    /// here applies to every context instance that shares it.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Only the key is set here. The SyncState block further down sets the same key again and
        // adds column lengths; both calls configure the same entity, so their settings combine.
        modelBuilder.Entity<SyncState>()
            .HasKey(s => s.EntityName);

        // The SenderLog block near the end repeats this key and adds value generation, column
        // lengths and an index; the two configurations merge into one entity.
        modelBuilder.Entity<SenderLog>()
            .HasKey(s => s.Id);

        // Composite key: each store can hold one row per reason code, and saving a second row with
        // the same StoreId and ReasonCode violates the key.
        modelBuilder.Entity<IncomeExpenseAccount>()
            .HasKey(i => new { i.StoreId, i.ReasonCode });

        // One override rule per store and security operation; the operation name allows 50
        // characters while StoreId and PermissionSet are capped at 20.
        modelBuilder.Entity<StoreOverrideRule>(e =>
        {
            e.HasKey(r => new { r.StoreId, r.SecurityOperation });
            e.Property(r => r.StoreId).HasMaxLength(20);
            e.Property(r => r.SecurityOperation).HasMaxLength(50);
            e.Property(r => r.PermissionSet).HasMaxLength(20);
        });

        modelBuilder.Entity<StoreMultiCurrency>(e =>
        {
            e.HasKey(s => new { s.StoreId, s.ToCurrency });
            // decimal(38,20) keeps 18 digits before the point and 20 after, so a rate such as
            // 0.00012345678901234567 fits in full, whereas the decimal(18,5) used for amounts
            // would only have room for 0.00012.
            e.Property(s => s.ExchangeRateLcy).HasColumnType("decimal(38,20)");
            e.Property(s => s.ExchangeRateAmount).HasColumnType("decimal(38,20)");
            e.Property(s => s.AmountRoundingPrecision).HasColumnType("decimal(38,20)");
        });

        modelBuilder.Entity<CurrencyExchangeRate>(e =>
        {
            // A currency gets one row per starting date; a second row with the same CurrencyCode
            // and StartingDate collides with the key instead of replacing the first.
            e.HasKey(r => new { r.CurrencyCode, r.StartingDate });
            e.Property(r => r.CurrencyCode).HasMaxLength(10);
            e.Property(r => r.ExchangeRate).HasColumnType("decimal(38,20)");
        });

        // Store.Id is the principal key that Staff, Drawer, SalesProfile, PosDevice and Shift
        // point to below, and its 20-character limit matches the 20-character foreign key columns
        // on those entities.
        modelBuilder.Entity<Store>(e =>
        {
            e.HasKey(s => s.Id);
            e.Property(s => s.Id).HasMaxLength(20);
            e.Property(s => s.Name).HasMaxLength(100);
            e.Property(s => s.Address).HasMaxLength(200);
            e.Property(s => s.City).HasMaxLength(50);
            e.Property(s => s.State).HasMaxLength(50);
            e.Property(s => s.Zip).HasMaxLength(20);
            e.Property(s => s.LocationCode).HasMaxLength(20);
            e.Property(s => s.EmailTemplateCode).HasMaxLength(20);
            e.Property(s => s.TillReceiptNoFormat).HasMaxLength(50);
            e.Property(s => s.TillTransactionNoFormat).HasMaxLength(50);
            e.Property(s => s.TillShiftNoFormat).HasMaxLength(50);
            e.Property(s => s.PosCustomerProfile).HasMaxLength(20);
            e.Property(s => s.TillSafeDropNoFormat).HasMaxLength(50);
            e.Property(s => s.TillBankDropNoFormat).HasMaxLength(50);
            e.Property(s => s.SalesReceiptNo).HasMaxLength(20);
            e.Property(s => s.ReturnReceiptNo).HasMaxLength(20);
            e.Property(s => s.ShiftNo).HasMaxLength(20);
            e.Property(s => s.SuspendedSalesNo).HasMaxLength(20);
            e.Property(s => s.SafeDropNo).HasMaxLength(20);
            e.Property(s => s.BankDropNo).HasMaxLength(20);
            e.Property(s => s.IncomeNo).HasMaxLength(20);
            e.Property(s => s.ExpenseNo).HasMaxLength(20);
            // decimal(18,5) leaves 13 digits before the point and 5 after, so 1234567890123.12345
            // is the widest value that fits; a 14th integer digit overflows the column.
            e.Property(s => s.MaxReturnAmount).HasColumnType("decimal(18,5)");
            // HasPrecision(18, 2) lets the provider choose its own decimal type with these facets,
            // unlike the fixed HasColumnType strings; a percentage keeps only two decimals, so
            // 12.345 cannot be stored exactly.
            e.Property(s => s.CustomerOrderDepositPct).HasPrecision(18, 2);
            e.Property(s => s.LayawayMinDepositPct).HasPrecision(18, 2);
            e.Property(s => s.CustomerOrderPickupLocation).HasMaxLength(20);
            e.Property(s => s.CustomerOrderNoSeries).HasMaxLength(20);
            e.Property(s => s.CustomerTemplateCode).HasMaxLength(20);
        });

        // Each line points to its reconciliation through ShiftReconciliationId, and the header
        // exposes the lines as Lines; no delete behavior is set, so EF's convention for this
        // relationship decides what happens to the lines when a reconciliation is deleted.
        modelBuilder.Entity<ShiftReconciliationLine>()
            .HasOne(x => x.ShiftReconciliation)
            .WithMany(x => x.Lines)
            .HasForeignKey(x => x.ShiftReconciliationId);

        // Transfer orders are keyed by their document No; location codes are capped at 10
        // characters, and the from and to codes each get an index so that lookups by either
        // location can use it.
        modelBuilder.Entity<TransferOrder>(e =>
        {
            e.HasKey(t => t.No);
            e.Property(t => t.No).HasMaxLength(20);
            e.Property(t => t.TransferFromCode).HasMaxLength(10);
            e.Property(t => t.TransferToCode).HasMaxLength(10);
            e.Property(t => t.InTransitCode).HasMaxLength(10);
            e.Property(t => t.Status).HasMaxLength(20);
            e.Property(t => t.ExternalDocumentNo).HasMaxLength(35);
            e.Property(t => t.AssignedUserId).HasMaxLength(50);
            e.Property(t => t.LastShipmentNo).HasMaxLength(20);
            e.Property(t => t.LastReceiptNo).HasMaxLength(20);
            e.HasIndex(t => t.TransferFromCode);
            e.HasIndex(t => t.TransferToCode);
        });

        modelBuilder.Entity<VoidedTransaction>(e =>
        {
            e.HasKey(v => v.Id);
            // The database generates Id on insert, so a new voided row is added with Id left at
            // its default and carries the generated value after SaveChanges.
            e.Property(v => v.Id).ValueGeneratedOnAdd();
            e.Property(v => v.ShiftId).HasMaxLength(50);
            e.Property(v => v.StoreId).HasMaxLength(20);
            e.Property(v => v.ReasonCode).HasMaxLength(20);
            e.Property(v => v.ReasonComment).HasMaxLength(250);
            e.Property(v => v.AmountInclTax).HasColumnType("decimal(18,5)");
            // ShiftId is indexed for fetching every void of one shift and uses the same
            // 50-character length as Shift.ShiftId.
            e.HasIndex(v => v.ShiftId);
        });

        modelBuilder.Entity<StagedOperation>(e =>
        {
            e.HasKey(s => s.Id);
            // ClientKey is unique, so staging the same client operation twice fails at save time
            // instead of adding a second row; SenderLog below indexes its ClientKey without
            // uniqueness and can keep several rows per key.
            e.HasIndex(s => s.ClientKey).IsUnique();
            e.Property(s => s.Kind).HasMaxLength(20);
            e.Property(s => s.Operation).HasMaxLength(20);
            e.Property(s => s.Reference).HasMaxLength(50);
            e.Property(s => s.Outcome).HasMaxLength(20);
            e.Property(s => s.ReportedOutcome).HasMaxLength(20);
            e.Property(s => s.LastError).HasMaxLength(2048);
            e.Property(s => s.JobQueueStatus).HasMaxLength(30);
        });

        modelBuilder.Entity<TransferOrderLine>(e =>
        {
            e.HasKey(l => new { l.DocumentNo, l.LineNo });
            e.Property(l => l.DocumentNo).HasMaxLength(20);
            // LineNo is part of the key and EF never generates it, so each line must have its
            // number set before insert, and two lines with the same DocumentNo and LineNo collide.
            e.Property(l => l.LineNo).ValueGeneratedNever();
            e.Property(l => l.ItemNo).HasMaxLength(20);
            e.Property(l => l.Description).HasMaxLength(100);
            e.Property(l => l.VariantCode).HasMaxLength(10);
            e.Property(l => l.UnitOfMeasureCode).HasMaxLength(10);
            e.Property(l => l.Quantity).HasColumnType("decimal(18,5)");
            e.Property(l => l.QuantityShipped).HasColumnType("decimal(18,5)");
            e.Property(l => l.QuantityReceived).HasColumnType("decimal(18,5)");
            e.Property(l => l.OutstandingQuantity).HasColumnType("decimal(18,5)");
            e.Property(l => l.QtyToShip).HasColumnType("decimal(18,5)");
            e.Property(l => l.QtyToReceive).HasColumnType("decimal(18,5)");
            e.Property(l => l.TransferFromCode).HasMaxLength(10);
            e.Property(l => l.TransferToCode).HasMaxLength(10);
            e.Property(l => l.Status).HasMaxLength(20);
            e.HasIndex(l => l.DocumentNo);
        });

        modelBuilder.Entity<Staff>(e =>
        {
            e.HasKey(s => s.Id);
            e.Property(s => s.Name).HasMaxLength(100);
            e.Property(s => s.Password).HasMaxLength(100);
            // Role is stored as the enum's integer value, so renaming enum members leaves existing
            // rows valid, but renumbering or reordering them changes what those rows mean; the
            // other HasConversion<int> calls below follow the same rule.
            e.Property(s => s.Role).HasConversion<int>();
            e.Property(s => s.Store).HasMaxLength(20);
            e.Property(s => s.SalesProfile).HasMaxLength(20);
            e.Property(s => s.Drawer).HasMaxLength(20);
            // Staff.Store holds a Store Id code rather than a generated key, hence
            // HasPrincipalKey; with Restrict, deleting a store that staff still reference fails
            // instead of removing or orphaning those staff rows.
            e.HasOne(s => s.StoreNavigation)
                .WithMany()
                .HasForeignKey(s => s.Store)
                .HasPrincipalKey(st => st.Id)
                .OnDelete(DeleteBehavior.Restrict);
        });

        modelBuilder.Entity<StoreFulfillmentLocation>(e =>
        {
            e.HasKey(s => new { s.StoreId, s.LocationCode });
            e.Property(s => s.StoreId).HasMaxLength(20);
            e.Property(s => s.LocationCode).HasMaxLength(10);
            e.Property(s => s.LocationName).HasMaxLength(100);
        });

        modelBuilder.Entity<Drawer>(e =>
        {
            e.HasKey(d => d.Id);
            e.Property(d => d.Id).HasMaxLength(20);
            e.Property(d => d.Description).HasMaxLength(100);
            e.Property(d => d.Amount).HasColumnType("decimal(18,5)");
            e.Property(d => d.Store).HasMaxLength(20);
            // IsRequired(false) lets a drawer exist without a store; when Store is set it must
            // match an existing Store Id, and a store that still has drawers cannot be deleted.
            e.HasOne(d => d.StoreNavigation)
                .WithMany()
                .HasForeignKey(d => d.Store)
                .HasPrincipalKey(st => st.Id)
                .IsRequired(false)
                .OnDelete(DeleteBehavior.Restrict);
        });

        // Uses the same restricted link to Store as Staff; Drawer here is a plain 20-character
        // code, and no relationship to the Drawer entity is configured for it.
        modelBuilder.Entity<SalesProfile>(e =>
        {
            e.HasKey(sp => sp.ProfileId);
            e.Property(sp => sp.ProfileId).HasMaxLength(20);
            e.Property(sp => sp.Description).HasMaxLength(100);
            e.Property(sp => sp.Store).HasMaxLength(20);
            e.Property(sp => sp.SlipPrintingMethod).HasMaxLength(20);
            e.Property(sp => sp.Drawer).HasMaxLength(20);
            e.HasOne(sp => sp.StoreNavigation)
                .WithMany()
                .HasForeignKey(sp => sp.Store)
                .HasPrincipalKey(st => st.Id)
                .OnDelete(DeleteBehavior.Restrict);
        });

        // Payment methods keyed by Code alone; StorePaymentMethod below keeps per-store rows with
        // largely the same columns, and no relationship between the two entities is configured.
        modelBuilder.Entity<PaymentMethod>(e =>
        {
            e.HasKey(pm => pm.Code);
            e.Property(pm => pm.Code).HasMaxLength(20);
            e.Property(pm => pm.Description).HasMaxLength(100);
            e.Property(pm => pm.MaximumOvertender).HasColumnType("decimal(18,5)");
            e.Property(pm => pm.ChangeTenderCode).HasMaxLength(20);
            e.Property(pm => pm.CommentPromptCaption).HasMaxLength(50);
            e.Property(pm => pm.SurchargePct).HasColumnType("decimal(18,5)");
            e.Property(pm => pm.BalAccType).HasMaxLength(50);
            e.Property(pm => pm.BalAccNo).HasMaxLength(20);
            e.Property(pm => pm.DefaultFunction).HasMaxLength(50);
        });

        modelBuilder.Entity<StorePaymentMethod>(e =>
        {
            e.ToTable("StorePaymentMethods");
            // One row per store and payment method code; PaymentMethodCode here is capped at 10
            // characters while PaymentMethod.Code allows 20, so only codes of up to 10 characters
            // fit in these rows.
            e.HasKey(pm => new { pm.StoreId, pm.PaymentMethodCode });
            e.Property(pm => pm.StoreId).HasMaxLength(20).IsRequired();
            e.Property(pm => pm.PaymentMethodCode).HasMaxLength(10).IsRequired();
            e.Property(pm => pm.Description).HasMaxLength(100);
            // Properties listed without facets, such as this flag and those below it, keep their
            // conventional mapping; naming them adds no configuration.
            e.Property(pm => pm.Overtender);
            e.Property(pm => pm.MaximumOvertender).HasColumnType("decimal(18,5)");
            e.Property(pm => pm.ChangeTenderCode).HasMaxLength(20);
            e.Property(pm => pm.OpenCashDrawer);
            e.Property(pm => pm.StoreCredit);
            e.Property(pm => pm.CountingDiffGLAccount).HasMaxLength(20);
            e.Property(pm => pm.SurchargePct).HasColumnType("decimal(18,5)");
            e.Property(pm => pm.SurchargeGLAccount).HasMaxLength(20);
            e.Property(pm => pm.SurchargeItem).HasMaxLength(20);
            e.Property(pm => pm.BalAccType).HasMaxLength(50);
            e.Property(pm => pm.BalAccNo).HasMaxLength(20);
            e.Property(pm => pm.AllowForTenderDiscount);
            e.Property(pm => pm.AllowForStartingAmount);
            e.Property(pm => pm.AllowForAddToDrawer);
            e.Property(pm => pm.AllowForRemoveFromDrawer);
            e.Property(pm => pm.AllowForClosingAmount);
            e.Property(pm => pm.CountingRequired);
            e.Property(pm => pm.AllowReturn);
            e.Property(pm => pm.DefaultFunction).HasMaxLength(50);
            e.Property(pm => pm.RequireComment);
            e.Property(pm => pm.CommentPromptCaption).HasMaxLength(50);
            e.Property(pm => pm.Currency).HasMaxLength(10);
            e.Property(pm => pm.EnableSafeDrop);
            e.Property(pm => pm.EnableBankDrop);
            e.Property(pm => pm.SystemId);
            e.Property(pm => pm.SystemModifiedAt);
            e.HasIndex(pm => pm.StoreId);
            // StoreId is already the leading key column, so it could be served by the key; the
            // PaymentMethodCode index is the one that helps lookups by code across all stores.
            e.HasIndex(pm => pm.PaymentMethodCode);
        });

        modelBuilder.Entity<PosDevice>(e =>
        {
            e.HasKey(pd => pd.DeviceId);
            e.Property(pd => pd.DeviceId).HasMaxLength(20);
            e.Property(pd => pd.DeviceName).HasMaxLength(100);
            e.Property(pd => pd.StoreId).HasMaxLength(20);
            e.Property(pd => pd.HardwareProfile).HasMaxLength(50);
            // The store link is optional: a device may have no StoreId, but a set StoreId must
            // match a Store Id, and deleting a store that devices still reference is refused.
            e.HasOne(pd => pd.StoreNavigation)
                .WithMany()
                .HasForeignKey(pd => pd.StoreId)
                .HasPrincipalKey(st => st.Id)
                .IsRequired(false)
                .OnDelete(DeleteBehavior.Restrict);
        });

        modelBuilder.Entity<UserStaffLink>(e =>
        {
            e.HasKey(u => new { u.UserId, u.StaffCode });
            e.Property(u => u.UserId).HasMaxLength(50);
            // StaffCode is part of the key and never generated, so every link is created with an
            // explicit code; one user can link to several staff codes and one code to several
            // users, but each pair only once.
            e.Property(u => u.StaffCode).ValueGeneratedNever();
        });

        modelBuilder.Entity<Shift>(e =>
        {
            e.HasKey(s => s.ShiftId);
            e.Property(s => s.ShiftId).HasMaxLength(50);
            e.Property(s => s.StoreId).HasMaxLength(20);
            e.Property(s => s.DeviceId).HasMaxLength(20);
            e.Property(s => s.StartingAmount).HasColumnType("decimal(18,5)");
            e.Property(s => s.ClosingAmount).HasColumnType("decimal(18,5)");
            e.Property(s => s.Status).HasConversion<int>();
            e.Property(s => s.IdempotencyKey).HasMaxLength(50);
            e.Property(s => s.BcShiftCode).HasMaxLength(20);
            e.Property(s => s.OwnerUserName).HasMaxLength(50);
            // A shift references both its store and its staff member, each with Restrict, so
            // neither a store nor a staff row that still has shifts can be deleted.
            e.HasOne(s => s.StoreNavigation)
                .WithMany()
                .HasForeignKey(s => s.StoreId)
                .HasPrincipalKey(st => st.Id)
                .OnDelete(DeleteBehavior.Restrict);
            e.HasOne(s => s.StaffNavigation)
                .WithMany()
                .HasForeignKey(s => s.StaffId)
                .HasPrincipalKey(st => st.Id)
                .OnDelete(DeleteBehavior.Restrict);
            // The StaffId-then-Status index serves queries for one staff member's shifts in a
            // given status; a query filtering on Status alone cannot use it, because Status is not
            // the leading column.
            e.HasIndex(s => new { s.StaffId, s.Status });
            e.HasIndex(s => s.StoreId);
        });

        // Items are keyed by No; TaxRate as decimal(5,2) holds at most 999.99, which covers any
        // rate up to 100.00 with two decimals.
        modelBuilder.Entity<Item>(e =>
        {
            e.HasKey(i => i.No);
            e.Property(i => i.No).HasMaxLength(20);
            e.Property(i => i.Description).HasMaxLength(100);
            e.Property(i => i.Description2).HasMaxLength(100);
            e.Property(i => i.BaseUnitOfMeasure).HasMaxLength(10);
            e.Property(i => i.UnitPrice).HasColumnType("decimal(18,5)");
            e.Property(i => i.TaxGroupCode).HasMaxLength(20);
            e.Property(i => i.TaxRate).HasColumnType("decimal(5,2)");
            e.Property(i => i.ItemCategoryCode).HasMaxLength(20);
            e.Property(i => i.Inventory).HasColumnType("decimal(18,5)");
            e.HasIndex(i => i.Description);
        });

        modelBuilder.Entity<ItemBarcode>(e =>
        {
            e.HasKey(ib => ib.Id);
            e.Property(ib => ib.Id).ValueGeneratedOnAdd();
            e.Property(ib => ib.ItemNo).HasMaxLength(20);
            e.Property(ib => ib.Barcode).HasMaxLength(50);
            e.Property(ib => ib.VariantCode).HasMaxLength(20);
            e.Property(ib => ib.UnitOfMeasure).HasMaxLength(10);
            // Barcode is indexed but not unique, so the same barcode may appear on several rows,
            // and a lookup by barcode can return more than one.
            e.HasIndex(ib => ib.Barcode);
            // Unlike the Restrict links to Store, deleting an Item cascades to its barcodes: EF
            // removes the tracked ones and the foreign key is also created with cascade delete.
            e.HasOne(ib => ib.ItemNavigation)
                .WithMany()
                .HasForeignKey(ib => ib.ItemNo)
                .HasPrincipalKey(i => i.No)
                .OnDelete(DeleteBehavior.Cascade);
        });

        modelBuilder.Entity<Reason>(e =>
        {
            e.HasKey(r => new { r.Store, r.Code });
            // Store is part of the key and has a database default; EF leaves a null Store out of
            // the insert, so the default fills a column that as a key part cannot hold null.
            e.Property(r => r.Store).HasMaxLength(20).HasDefaultValue(string.Empty);
            e.Property(r => r.Code).HasMaxLength(20);
            e.Property(r => r.Description).HasMaxLength(100);
            e.Property(r => r.Type).HasConversion<int>();
            e.Property(r => r.Purpose).HasConversion<int>();
        });

        // Sales documents are keyed by a 50-character No, the same length used by every
        // TransactionNo and ShiftId-style reference to them below.
        modelBuilder.Entity<RetailTransaction>(e =>
        {
            e.HasKey(t => t.No);
            e.Property(t => t.No).HasMaxLength(50);
            e.Property(t => t.IdempotencyKey).HasMaxLength(50);
            // IdempotencyKey is unique, so saving a second transaction with a key that is already
            // stored fails instead of recording the sale twice.
            e.HasIndex(t => t.IdempotencyKey).IsUnique();
            e.Property(t => t.DocumentType).HasConversion<int>();
            e.Property(t => t.StoreId).HasMaxLength(20);
            e.Property(t => t.ShiftId).HasMaxLength(50);
            e.Property(t => t.DeviceId).HasMaxLength(20);
            e.Property(t => t.CustomerNo).HasMaxLength(20);
            e.Property(t => t.CustomerName).HasMaxLength(100);
            e.Property(t => t.AmountExclTax).HasColumnType("decimal(18,5)");
            e.Property(t => t.LineDiscountTotal).HasColumnType("decimal(18,5)");
            e.Property(t => t.TransactionDiscountAmount).HasColumnType("decimal(18,5)");
            e.Property(t => t.TransactionDiscountReasonCode).HasMaxLength(20);
            e.Property(t => t.TaxAmount).HasColumnType("decimal(18,5)");
            e.Property(t => t.AmountInclTax).HasColumnType("decimal(18,5)");
            e.Property(t => t.TenderDiscountAmount).HasColumnType("decimal(18,5)");
            e.Property(t => t.PaymentDiscountPct).HasColumnType("decimal(5,2)");
            e.Property(t => t.RoundedOff).HasColumnType("decimal(18,5)");
            e.Property(t => t.PosStatus).HasConversion<int>();
            e.Property(t => t.OriginalReceiptNo).HasMaxLength(50);
            e.HasIndex(t => t.OriginalReceiptNo);
            e.Property(t => t.RemintedFromReceiptNo).HasMaxLength(50);
            e.Property(t => t.BcUploadError).HasMaxLength(2048);
            e.Property(t => t.Drawer).HasMaxLength(20);
            e.Property(t => t.BcReceiptNo).HasMaxLength(20);
            e.Property(t => t.BcPostedStatus);
            e.Property(t => t.ReceiptEmailAddress).HasMaxLength(80);
            e.Property(t => t.DepositPercentage).HasColumnType("decimal(5,2)");
            // Deposit and balance columns keep two decimals while the other amounts keep five, so
            // a balance computed as 10.12345 cannot be stored exactly.
            e.Property(t => t.DepositAmount).HasColumnType("decimal(18,2)");
            e.Property(t => t.BalanceDue).HasColumnType("decimal(18,2)");
            e.HasIndex(t => t.BcSyncedAt);
            // Lines and payments both join on TransactionNo; no delete behavior is given, so EF's
            // convention for these relationships applies when a transaction is deleted.
            e.HasMany(t => t.Lines)
                .WithOne(l => l.TransactionNavigation)
                .HasForeignKey(l => l.TransactionNo);
            e.HasMany(t => t.Payments)
                .WithOne(p => p.TransactionNavigation)
                .HasForeignKey(p => p.TransactionNo);
        });

        modelBuilder.Entity<RetailTransactionLine>(e =>
        {
            e.HasKey(l => l.Id);
            e.Property(l => l.Id).ValueGeneratedOnAdd();
            e.Property(l => l.TransactionNo).HasMaxLength(50);
            e.Property(l => l.ItemNo).HasMaxLength(20);
            e.Property(l => l.Description).HasMaxLength(100);
            e.Property(l => l.UnitOfMeasure).HasMaxLength(10);
            e.Property(l => l.VariantCode).HasMaxLength(20);
            e.Property(l => l.Quantity).HasColumnType("decimal(18,5)");
            e.Property(l => l.UnitPriceExclTax).HasColumnType("decimal(18,5)");
            e.Property(l => l.LineDiscountPct).HasColumnType("decimal(5,2)");
            e.Property(l => l.LineDiscountAmount).HasColumnType("decimal(18,5)");
            e.Property(l => l.LineDiscountReasonCode).HasMaxLength(20);
            e.Property(l => l.LineAmountExclTax).HasColumnType("decimal(18,5)");
            e.Property(l => l.TaxRate).HasColumnType("decimal(5,2)");
            e.Property(l => l.TaxAmount).HasColumnType("decimal(18,5)");
            e.Property(l => l.LineAmountInclTax).HasColumnType("decimal(18,5)");
            e.Property(l => l.FulfillmentMethod).HasMaxLength(20);
            e.Property(l => l.LocationCode).HasMaxLength(20);
            // Quantity keeps five decimals but the shipping and invoicing quantities keep two, so
            // a quantity to ship of 1.125 cannot be stored with its third decimal.
            e.Property(l => l.QtyToShip).HasColumnType("decimal(18,2)");
            e.Property(l => l.QuantityShipped).HasColumnType("decimal(18,2)");
            e.Property(l => l.QtyToInvoice).HasColumnType("decimal(18,2)");
            e.Property(l => l.QuantityInvoiced).HasColumnType("decimal(18,2)");
            e.Property(l => l.PosStatus).HasConversion<int>();
            e.Property(l => l.LineStatus).HasConversion<int>();
            e.Property(l => l.TransactionType).HasConversion<int>();
            e.Property(l => l.VoidReasonCode).HasMaxLength(20);
            e.Property(l => l.VoidReasonComment).HasMaxLength(100);
        });

        modelBuilder.Entity<PaymentLine>(e =>
        {
            e.HasKey(p => p.Id);
            e.Property(p => p.Id).ValueGeneratedOnAdd();
            e.Property(p => p.TransactionNo).HasMaxLength(50);
            e.Property(p => p.PaymentMethodCode).HasMaxLength(20);
            e.Property(p => p.AmountTendered).HasColumnType("decimal(18,5)");
            e.Property(p => p.AmountApplied).HasColumnType("decimal(18,5)");
            e.Property(p => p.ChangeGiven).HasColumnType("decimal(18,5)");
            e.Property(p => p.SurchargeAmount).HasColumnType("decimal(18,5)");
            e.Property(p => p.SurchargePct).HasColumnType("decimal(18,5)");
            e.Property(p => p.TenderDiscount).HasColumnType("decimal(18,5)");
            // Uses the same decimal(38,20) as the store and currency rate tables, so a rate copied
            // onto a payment line keeps all its digits.
            e.Property(p => p.ExchangeRateAmount).HasColumnType("decimal(38,20)");
            e.Property(p => p.CardTypeCode).HasMaxLength(20);
        });

        modelBuilder.Entity<SuspendedSale>(e =>
        {
            e.HasKey(s => s.SuspendId);
            e.Property(s => s.SuspendId).HasMaxLength(50);
            e.Property(s => s.IdempotencyKey).HasMaxLength(50);
            // As with retail transactions, a unique IdempotencyKey makes a repeated suspend with
            // the same key fail at save instead of creating a second suspended sale.
            e.HasIndex(s => s.IdempotencyKey).IsUnique();
            e.Property(s => s.StoreId).HasMaxLength(20);
            e.Property(s => s.OriginalDeviceId).HasMaxLength(20);
            e.Property(s => s.Status).HasConversion<int>();
            e.Property(s => s.CustomerNo).HasMaxLength(20);
            e.Property(s => s.CustomerName).HasMaxLength(100);
            e.Property(s => s.Comment).HasMaxLength(250);
            e.Property(s => s.DocumentNo).HasMaxLength(50);
            e.Property(s => s.AmountInclTax).HasColumnType("decimal(18,5)");
            e.Property(s => s.TransactionDiscountPct).HasColumnType("decimal(5,2)");
            e.Property(s => s.TransactionDiscountAmount).HasColumnType("decimal(18,5)");
            e.Property(s => s.TransactionDiscountReasonCode).HasMaxLength(20);
            e.Property(s => s.SalesPersonCode).HasMaxLength(50);
            e.Property(s => s.SalesPersonName).HasMaxLength(100);
            // EF omits a false PushedToRemote from the insert because false is the CLR default for
            // a bool, and the database default then also writes false.
            e.Property(s => s.PushedToRemote).HasDefaultValue(false);
            // StoreId plus Status serves listing one store's suspended sales by state, and the
            // ExpiresAt index serves finding sales past their expiry.
            e.HasIndex(s => new { s.StoreId, s.Status });
            e.HasIndex(s => s.ExpiresAt);
            // Deleting a suspended sale deletes its lines: EF removes the tracked ones and the
            // foreign key cascades in the database for the rest.
            e.HasMany(s => s.Lines)
                .WithOne(l => l.SuspendedSaleNavigation)
                .HasForeignKey(l => l.SuspendId)
                .OnDelete(DeleteBehavior.Cascade);
        });

        modelBuilder.Entity<SuspendedSaleLine>(e =>
        {
            e.HasKey(l => l.Id);
            e.Property(l => l.Id).ValueGeneratedOnAdd();
            e.Property(l => l.SuspendId).HasMaxLength(50);
            e.Property(l => l.ItemNo).HasMaxLength(20);
            e.Property(l => l.Description).HasMaxLength(100);
            e.Property(l => l.UnitOfMeasure).HasMaxLength(10);
            e.Property(l => l.VariantCode).HasMaxLength(20);
            e.Property(l => l.QtyPerUom).HasColumnType("decimal(18,5)");
            e.Property(l => l.UomPriceBasis).HasColumnType("decimal(18,5)");
            e.Property(l => l.Quantity).HasColumnType("decimal(18,5)");
            e.Property(l => l.UnitPriceExclTax).HasColumnType("decimal(18,5)");
            e.Property(l => l.TaxRate).HasColumnType("decimal(5,2)");
            e.Property(l => l.LineDiscountPct).HasColumnType("decimal(5,2)");
            e.Property(l => l.LineDiscountAmount).HasColumnType("decimal(18,5)");
            e.Property(l => l.LineDiscountReasonCode).HasMaxLength(20);
        });

        // Key-value settings, one row per Key of up to 100 characters, with Value capped at 1000
        // characters.
        modelBuilder.Entity<LocalSetting>(e =>
        {
            e.HasKey(ls => ls.Key);
            e.Property(ls => ls.Key).HasMaxLength(100);
            e.Property(ls => ls.Value).HasMaxLength(1000);
        });

        // One row per EntityName, so each synced entity has exactly one cursor and one last-error
        // record; LastErrorReference is capped at 20 characters.
        modelBuilder.Entity<SyncState>(e =>
        {
            e.HasKey(s => s.EntityName);
            e.Property(s => s.EntityName).HasMaxLength(100);
            e.Property(s => s.LastCursor).HasMaxLength(100);
            e.Property(s => s.LastError).HasMaxLength(2000);
            e.Property(s => s.BcRefusal).HasMaxLength(2000);
            e.Property(s => s.LastErrorReference).HasMaxLength(20);
        });

        modelBuilder.Entity<CardType>(e =>
        {
            // Card types are scoped by store and payment method, so the same Code can exist under
            // different stores or methods.
            e.HasKey(c => new { c.StoreId, c.PaymentMethodCode, c.Code });
            e.Property(c => c.StoreId).HasMaxLength(20);
            e.Property(c => c.PaymentMethodCode).HasMaxLength(10);
            e.Property(c => c.Code).HasMaxLength(20);
            e.Property(c => c.Description).HasMaxLength(100);
        });

        modelBuilder.Entity<Denomination>(e =>
        {
            // PayValue is part of the key, so each store and payment method lists a value once;
            // with five decimals, two values that differ only after the fifth decimal collide.
            // StoreId here allows 10 characters, shorter than Store.Id.
            e.HasKey(d => new { d.StoreId, d.PaymentMethodCode, d.PayValue });
            e.Property(d => d.StoreId).HasMaxLength(10);
            e.Property(d => d.PaymentMethodCode).HasMaxLength(10);
            e.Property(d => d.PayValue).HasColumnType("decimal(18,5)");
            e.Property(d => d.Description).HasMaxLength(50);
        });

        modelBuilder.Entity<Customer>(e =>
        {
            // Customers are keyed by No; BalanceLcy uses the same decimal(18,5) as other amounts.
            e.HasKey(c => c.No);
            e.Property(c => c.No).HasMaxLength(20);
            e.Property(c => c.Name).HasMaxLength(100);
            e.Property(c => c.PostCode).HasMaxLength(20);
            e.Property(c => c.CountryRegion).HasMaxLength(10);
            e.Property(c => c.GenBusPostingGroup).HasMaxLength(20);
            e.Property(c => c.VatBusPostingGroup).HasMaxLength(20);
            e.Property(c => c.CustomerPostingGroup).HasMaxLength(20);
            e.Property(c => c.CustomerPriceGroup).HasMaxLength(20);
            e.Property(c => c.LocationCode).HasMaxLength(20);
            e.Property(c => c.BalanceLcy).HasColumnType("decimal(18,5)");
        });

        modelBuilder.Entity<CustomerTemplate>(e =>
        {
            e.HasKey(t => t.Code);
            e.Property(t => t.Code).HasMaxLength(20);
            e.Property(t => t.Description).HasMaxLength(100);
        });

        modelBuilder.Entity<CountryRegion>(e =>
        {
            e.HasKey(c => c.Code);
            e.Property(c => c.Code).HasMaxLength(10);
            e.Property(c => c.Name).HasMaxLength(100);
        });

        modelBuilder.Entity<CompanyLogo>(e =>
        {
            e.HasKey(c => c.Id);
            e.Property(c => c.Id).HasMaxLength(50);
        });

        modelBuilder.Entity<ShipToAddress>(e =>
        {
            e.HasKey(s => s.Id);
            e.Property(s => s.CustomerNo).HasMaxLength(20);
            e.Property(s => s.Code).HasMaxLength(10);
            e.Property(s => s.Name).HasMaxLength(100);
            e.Property(s => s.PostCode).HasMaxLength(20);
            e.Property(s => s.CountryRegion).HasMaxLength(10);
            e.HasIndex(s => s.CustomerNo);
            // Besides its own Id key, a ship-to address is unique per CustomerNo and Code, so one
            // customer cannot hold two addresses with the same code.
            e.HasIndex(s => new { s.CustomerNo, s.Code }).IsUnique();
        });

        modelBuilder.Entity<Price>(e =>
        {
            e.HasKey(p => new { p.PriceListCode, p.LineNo });
            e.Property(p => p.PriceListCode).HasMaxLength(20);
            // Price lines are keyed by list code and line number with LineNo supplied by the
            // caller, and AssetNo is indexed for finding the prices of one asset.
            e.Property(p => p.LineNo).ValueGeneratedNever();
            e.Property(p => p.AssetNo).HasMaxLength(20);
            e.Property(p => p.UnitOfMeasureCode).HasMaxLength(10);
            e.Property(p => p.VariantCode).HasMaxLength(20);
            e.Property(p => p.CurrencyCode).HasMaxLength(10);
            e.Property(p => p.MinimumQuantity).HasColumnType("decimal(18,5)");
            e.Property(p => p.UnitPrice).HasColumnType("decimal(18,5)");
            e.HasIndex(p => p.AssetNo);
        });

        modelBuilder.Entity<VatSetup>(e =>
        {
            // One VAT setup row per business and product posting group pair; VatPct, like other
            // rates, holds at most 999.99.
            e.HasKey(v => new { v.VatBusPostingGroup, v.VatProdPostingGroup });
            e.Property(v => v.VatBusPostingGroup).HasMaxLength(20);
            e.Property(v => v.VatProdPostingGroup).HasMaxLength(20);
            e.Property(v => v.VatPct).HasColumnType("decimal(5,2)");
            e.Property(v => v.VatCalculationType).HasMaxLength(50);
            e.Property(v => v.VatIdentifier).HasMaxLength(20);
        });

        modelBuilder.Entity<PosUserSetup>(e =>
        {
            // Keyed by the 50-character UserId, the same length as PosUser.UserName and
            // UserStaffLink.UserId.
            e.HasKey(u => u.UserId);
            e.Property(u => u.UserId).HasMaxLength(50);
            e.Property(u => u.ZaldarexPosDeviceId).HasMaxLength(20);
            e.Property(u => u.SalespersonPurchaserCode).HasMaxLength(20);
        });

        modelBuilder.Entity<PosUser>(e =>
        {
            e.HasKey(u => u.UserName);
            e.Property(u => u.UserName).HasMaxLength(50);
            e.Property(u => u.AuthenticationEmail).HasMaxLength(250);
            e.Property(u => u.ContactEmail).HasMaxLength(250);
        });

        modelBuilder.Entity<ItemVariant>(e =>
        {
            // Variants are unique per item, so the same variant Code may repeat across items.
            e.HasKey(v => new { v.ItemNo, v.Code });
            e.Property(v => v.ItemNo).HasMaxLength(20);
            e.Property(v => v.Code).HasMaxLength(10);
            e.Property(v => v.Description).HasMaxLength(100);
            e.Property(v => v.Description2).HasMaxLength(100);
            e.Property(v => v.QtyByLocation).HasColumnType("decimal(18,5)");
        });

        modelBuilder.Entity<ItemStock>(e =>
        {
            // One availability figure per location, item and variant; VariantCode is a key part,
            // so it cannot be null.
            e.HasKey(s => new { s.LocationCode, s.ItemNo, s.VariantCode });
            e.Property(s => s.LocationCode).HasMaxLength(10);
            e.Property(s => s.ItemNo).HasMaxLength(20);
            e.Property(s => s.VariantCode).HasMaxLength(10);
            e.Property(s => s.Available).HasPrecision(18, 5);
        });

        modelBuilder.Entity<ItemStockReservation>(e =>
        {
            // Adding DocumentNo to the stock key allows one reservation per document for each
            // location, item and variant.
            e.HasKey(s => new { s.LocationCode, s.DocumentNo, s.ItemNo, s.VariantCode });
            e.Property(s => s.LocationCode).HasMaxLength(10);
            e.Property(s => s.DocumentNo).HasMaxLength(20);
            e.Property(s => s.ItemNo).HasMaxLength(20);
            e.Property(s => s.VariantCode).HasMaxLength(10);
            e.Property(s => s.Quantity).HasPrecision(18, 5);
        });

        modelBuilder.Entity<PendingTransferShipment>(e =>
        {
            e.HasKey(s => s.Id);
            e.Property(s => s.DocumentNo).HasMaxLength(20);
            e.Property(s => s.LocationCode).HasMaxLength(10);
            e.Property(s => s.ItemNo).HasMaxLength(20);
            e.Property(s => s.VariantCode).HasMaxLength(10);
            e.Property(s => s.UnitOfMeasureCode).HasMaxLength(10);
            e.Property(s => s.Quantity).HasPrecision(18, 5);
            // The index matches ItemStock's key columns in the same order, so pending shipments
            // for one stock row can be found through it.
            e.HasIndex(s => new { s.LocationCode, s.ItemNo, s.VariantCode });
        });

        modelBuilder.Entity<ItemUnitOfMeasure>(e =>
        {
            e.HasKey(u => new { u.ItemNo, u.Code });
            e.Property(u => u.ItemNo).HasMaxLength(20);
            e.Property(u => u.Code).HasMaxLength(10);
            // Quantities per unit and rounding precisions keep five decimals, the same scale as
            // item quantities.
            e.Property(u => u.QtyPerUnitOfMeasure).HasColumnType("decimal(18,5)");
            e.Property(u => u.QtyRoundingPrecision).HasColumnType("decimal(18,5)");
        });

        modelBuilder.Entity<Discount>(e =>
        {
            // Keyed by Discount2Type and Name, so one discount name can exist under different
            // types.
            e.HasKey(d => new { d.Discount2Type, d.Name });
            e.Property(d => d.Discount2Type).HasMaxLength(50);
            e.Property(d => d.Name).HasMaxLength(100);
            e.Property(d => d.PublishStatus).HasMaxLength(20);
            e.Property(d => d.Status).HasMaxLength(20);
            e.Property(d => d.Currency).HasMaxLength(100);
            e.Property(d => d.DiscountAccount).HasMaxLength(100);
            e.Property(d => d.Percentageooff).HasColumnType("decimal(18,5)");
            e.Property(d => d.PercentageOff).HasColumnType("decimal(18,5)");
            e.Property(d => d.DateValidationType).HasMaxLength(20);
            e.Property(d => d.ValidationPeriodCode).HasMaxLength(20);
            e.Property(d => d.Itemno).HasMaxLength(20);
            e.Property(d => d.ItemName).HasMaxLength(200);
            e.Property(d => d.CalculationTypeQuantity).HasMaxLength(20);
            e.Property(d => d.Amounts).HasColumnType("decimal(18,5)");
            e.Property(d => d.PaymentMethod).HasMaxLength(20);
        });

        modelBuilder.Entity<ThresholdTier>(e =>
        {
            e.HasKey(t => new { t.Id, t.DiscountName });
            // Id is supplied by the caller and only unique together with DiscountName, so several
            // discounts can each have a tier with the same Id.
            e.Property(t => t.Id).ValueGeneratedNever();
            e.Property(t => t.DiscountName).HasMaxLength(100);
            e.Property(t => t.CalculationType).HasMaxLength(20);
            e.Property(t => t.DiscountValue).HasColumnType("decimal(18,5)");
        });

        modelBuilder.Entity<PriceGroupStore>(e =>
        {
            // One row per price group and store pair; both key columns allow 100 characters here.
            e.HasKey(p => new { p.PriceGroup, p.StoreId });
            e.Property(p => p.PriceGroup).HasMaxLength(100);
            e.Property(p => p.StoreId).HasMaxLength(100);
            e.Property(p => p.Name).HasMaxLength(100);
        });

        modelBuilder.Entity<PriceGroupDiscount>(e =>
        {
            // One row per price group and discount name; PriceGroup is capped at 20 here, like
            // AllPriceGroup.PriceGroup.
            e.HasKey(p => new { p.PriceGroup, p.DiscountName });
            e.Property(p => p.PriceGroup).HasMaxLength(20);
            e.Property(p => p.DiscountName).HasMaxLength(100);
            e.Property(p => p.Name).HasMaxLength(100);
        });

        modelBuilder.Entity<AllPriceGroup>(e =>
        {
            e.HasKey(p => p.PriceGroup);
            e.Property(p => p.PriceGroup).HasMaxLength(20);
            e.Property(p => p.Name).HasMaxLength(100);
        });

        modelBuilder.Entity<DiscountLinespart>(e =>
        {
            // Four-part key of discount type, discount name, item number and code; Itemno also has
            // its own index for finding discount lines by item.
            e.HasKey(l => new { l.Discount2Type, l.DiscountName, l.Itemno, l.Code });
            e.Property(l => l.Discount2Type).HasMaxLength(50);
            e.Property(l => l.DiscountName).HasMaxLength(100);
            e.Property(l => l.Itemno).HasMaxLength(20);
            e.Property(l => l.Code).HasMaxLength(10);
            e.Property(l => l.ItemName).HasMaxLength(100);
            e.Property(l => l.Description).HasMaxLength(100);
            e.Property(l => l.LineType).HasMaxLength(20);
            e.HasIndex(l => l.Itemno);
        });

        modelBuilder.Entity<ValidationPeriod>(e =>
        {
            e.HasKey(v => v.ValidationPeriodId);
            e.Property(v => v.ValidationPeriodId).HasMaxLength(20);
            e.Property(v => v.Description).HasMaxLength(100);
            // StartTime and EndTime are given a 20-character length, as are the other text
            // columns.
            e.Property(v => v.StartTime).HasMaxLength(20);
            e.Property(v => v.EndTime).HasMaxLength(20);
            e.Property(v => v.ValidityPeriod).HasMaxLength(50);
        });

        modelBuilder.Entity<ValidationListEntry>(e =>
        {
            // Keyed by ValidationPeriodId alone, so there is at most one list entry per period id.
            e.HasKey(v => v.ValidationPeriodId);
            e.Property(v => v.ValidationPeriodId).HasMaxLength(20);
            e.Property(v => v.Description).HasMaxLength(100);
        });

        modelBuilder.Entity<PricingPriorityRow>(e =>
        {
            // Maps the PricingPriorityRow type to the PricingPriorities table, keyed by a priority
            // name of up to 20 characters.
            e.ToTable("PricingPriorities");
            e.HasKey(p => p.PricingPriorityName);
            e.Property(p => p.PricingPriorityName).HasMaxLength(20);
        });

        modelBuilder.Entity<PosAdministration>(e =>
        {
            e.HasKey(a => a.Code);
            e.Property(a => a.Code).HasMaxLength(50);
            e.Property(a => a.SalesPostingMethod).HasMaxLength(50);
        });

        modelBuilder.Entity<ReconciliationConfig>(e =>
        {
            // Only the key is configured; every other column keeps its conventional mapping with
            // no length limit set here.
            e.HasKey(c => c.No);
        });

        modelBuilder.Entity<ReconciliationStoreEnrollment>(e =>
        {
            e.HasKey(s => s.StoreId);
            e.Property(s => s.StoreId).HasMaxLength(20);
        });

        modelBuilder.Entity<CashDiscrepancyReason>(e =>
        {
            // Discrepancy reason codes are scoped per store, so the same Code can exist for
            // different stores.
            e.HasKey(r => new { r.StoreId, r.Code });
            e.Property(r => r.Code).HasMaxLength(20);
            e.Property(r => r.StoreId).HasMaxLength(20);
        });

        modelBuilder.Entity<LocalDrawerEntry>(e =>
        {
            e.HasKey(d => d.Id);
            e.Property(d => d.ShiftNo).HasMaxLength(50);
            e.Property(d => d.DrawerId).HasMaxLength(20);
            e.Property(d => d.DocumentType).HasMaxLength(50);
            e.Property(d => d.Amount).HasColumnType("decimal(18,5)");
            e.Property(d => d.Description).HasMaxLength(200);
            e.Property(d => d.PaymentMethod).HasMaxLength(20);
            e.Property(d => d.PostingDate).HasMaxLength(20);
            e.Property(d => d.PostingTime).HasMaxLength(20);
            e.Property(d => d.StoreId).HasMaxLength(20);
            e.Property(d => d.ReasonCode).HasMaxLength(20);
            // UploadError allows 2048 characters, the same length as LastError on staged
            // operations and BcUploadError on transactions.
            e.Property(d => d.UploadError).HasMaxLength(2048);
        });

        modelBuilder.Entity<SenderLog>(e =>
        {
            e.HasKey(s => s.Id);
            // The database generates Id on insert, as for voided transactions.
            e.Property(s => s.Id).ValueGeneratedOnAdd();
            e.Property(s => s.ClientKey).HasMaxLength(50);
            e.Property(s => s.LocalReceiptNo).HasMaxLength(50);
            e.Property(s => s.StoreId).HasMaxLength(20);
            e.Property(s => s.DeviceId).HasMaxLength(20);
            e.Property(s => s.Lane).HasMaxLength(20);
            e.Property(s => s.Outcome).HasMaxLength(20);
            e.Property(s => s.AssignedReceiptNo).HasMaxLength(20);
            e.Property(s => s.ErrorText).HasMaxLength(500);
            // Non-unique index: several log rows may share a ClientKey, which the index lets
            // queries find together.
            e.HasIndex(s => s.ClientKey);
        });

        modelBuilder.Entity<NumberCounter>(e =>
        {
            // One counter per device and counter type; CounterType is stored as its enum integer,
            // so renumbering that enum changes which counter a row belongs to.
            e.HasKey(c => new { c.DeviceId, c.CounterType });
            e.Property(c => c.DeviceId).HasMaxLength(20);
            e.Property(c => c.CounterType).HasConversion<int>();
            e.Property(c => c.Prefix).HasMaxLength(50);
        });

        modelBuilder.Entity<CustomerOrderHeader>(e =>
        {
            e.HasKey(h => h.SalesOrderNo);
            e.Property(h => h.SalesOrderNo).HasMaxLength(20);
            e.Property(h => h.StoreId).HasMaxLength(20);
            e.Property(h => h.CustomerNo).HasMaxLength(20);
            e.Property(h => h.CustomerName).HasMaxLength(100);
            e.Property(h => h.CustomerPhone).HasMaxLength(50);
            e.Property(h => h.AmountIncludingVAT).HasPrecision(18, 2);
            e.Property(h => h.PrepaymentAmountInvoiced).HasPrecision(18, 2);
            e.Property(h => h.BalanceDue).HasPrecision(18, 2);
            e.Property(h => h.DepositPercentage).HasPrecision(18, 2);
            e.Property(h => h.LayawayMinDepositPct).HasPrecision(18, 2);
            e.Property(h => h.FulfillmentStatus).HasMaxLength(50);
            e.Property(h => h.PosReceiptNo).HasMaxLength(20);
            e.Property(h => h.StatusReason).HasMaxLength(250);
            e.HasIndex(h => h.PosReceiptNo);
            // ClientCascade deletes only the lines EF is tracking when a header is deleted; the
            // database foreign key does not cascade, so lines that are not loaded stay in place.
            e.HasMany(h => h.Lines)
                .WithOne(l => l.Header)
                .HasForeignKey(l => l.SalesOrderNo)
                .IsRequired(false)
                .OnDelete(DeleteBehavior.ClientCascade);
        });

        modelBuilder.Entity<CustomerOrderLine>(e =>
        {
            // Lines are keyed by order number and line number; quantities keep four decimals while
            // prices and amounts keep two.
            e.HasKey(l => new { l.SalesOrderNo, l.LineNo });
            e.Property(l => l.SalesOrderNo).HasMaxLength(20);
            e.Property(l => l.ItemNo).HasMaxLength(20);
            e.Property(l => l.Description).HasMaxLength(100);
            e.Property(l => l.UnitOfMeasure).HasMaxLength(10);
            e.Property(l => l.LocationCode).HasMaxLength(20);
            e.Property(l => l.Quantity).HasPrecision(18, 4);
            e.Property(l => l.UnitPrice).HasPrecision(18, 2);
            e.Property(l => l.LineAmount).HasPrecision(18, 2);
            e.Property(l => l.QtyToShip).HasPrecision(18, 4);
            e.Property(l => l.QtyShipped).HasPrecision(18, 4);
            e.Property(l => l.QtyToInvoice).HasPrecision(18, 4);
            e.Property(l => l.QtyInvoiced).HasPrecision(18, 4);
            e.Property(l => l.QtyShipPending).HasPrecision(18, 4);
            e.Property(l => l.QtyInvoicePending).HasPrecision(18, 4);
            e.Property(l => l.PrepaidAmount).HasPrecision(18, 2);
            e.Property(l => l.FulfillmentMethod).HasMaxLength(20);
        });

        modelBuilder.Entity<CustomerOrderInvoice>(e =>
        {
            // Invoices are keyed by InvoiceNo and carry SalesOrderNo as a plain column, with no
            // relationship configured to the order header.
            e.HasKey(i => i.InvoiceNo);
            e.Property(i => i.InvoiceNo).HasMaxLength(20);
            e.Property(i => i.SalesOrderNo).HasMaxLength(20);
            e.Property(i => i.CustomerNo).HasMaxLength(20);
            e.Property(i => i.CustomerName).HasMaxLength(100);
            e.Property(i => i.PostingDate).HasMaxLength(20);
            e.Property(i => i.StoreId).HasMaxLength(20);
            e.Property(i => i.InvoiceAmount).HasPrecision(18, 2);
            e.Property(i => i.AmountRemaining).HasPrecision(18, 2);
            e.Property(i => i.PendingPaymentAmount).HasPrecision(18, 2);
        });

        modelBuilder.Entity<CustomerOrderPaymentEntry>(e =>
        {
            e.HasKey(p => p.Id);
            // Id is a string of up to 50 characters with no value generation configured, so each
            // entry is saved with an Id set by the caller.
            e.Property(p => p.Id).HasMaxLength(50);
            e.Property(p => p.SalesOrderNo).HasMaxLength(20);
            e.Property(p => p.InvoiceNo).HasMaxLength(20);
            e.Property(p => p.JournalTemplateName).HasMaxLength(10);
            e.Property(p => p.JournalBatchName).HasMaxLength(10);
            e.Property(p => p.AccountType).HasMaxLength(20);
            e.Property(p => p.AccountNo).HasMaxLength(20);
            e.Property(p => p.AppliesToDocType).HasMaxLength(20);
            e.Property(p => p.AppliesToDocNo).HasMaxLength(20);
            e.Property(p => p.PaymentKind).HasMaxLength(30);
            e.Property(p => p.ShiftId).HasMaxLength(50);
            e.Property(p => p.DrawerId).HasMaxLength(20);
            e.Property(p => p.PaymentMethodCode).HasMaxLength(10);
            e.Property(p => p.StoreId).HasMaxLength(20);
            e.Property(p => p.Amount).HasPrecision(18, 2);
        });

        // Normalize DateTimes to UTC on write and tag as Utc on read, so Kind/offset is preserved end-to-end.
        var utcDateTimeConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<DateTime, DateTime>(
            v => v.Kind == DateTimeKind.Utc ? v : v.ToUniversalTime(),
            v => DateTime.SpecifyKind(v, DateTimeKind.Utc));
        // A null value passes through unchanged in both directions; only non-null values are
        // converted or tagged.
        var utcNullableDateTimeConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<DateTime?, DateTime?>(
            v => v.HasValue ? (v.Value.Kind == DateTimeKind.Utc ? v : v.Value.ToUniversalTime()) : v,
            v => v.HasValue ? DateTime.SpecifyKind(v.Value, DateTimeKind.Utc) : v);
        // Runs after every entity block above so that each entity type in the model, including
        // those known only from a set property, has its properties in place before converters are
        // attached.
        foreach (var entityType in modelBuilder.Model.GetEntityTypes())
            foreach (var property in entityType.GetProperties())
            {
                // Example of the round trip: a Local 10:00 value on a machine at UTC+2 is written
                // as 08:00 and read back as 08:00 with Kind Utc; an Unspecified value is treated
                // as local time by ToUniversalTime and shifted the same way.
                if (property.ClrType == typeof(DateTime))
                    property.SetValueConverter(utcDateTimeConverter);
                else if (property.ClrType == typeof(DateTime?))
                    property.SetValueConverter(utcNullableDateTimeConverter);
            }
    }
}
