/*
 * Maps the point-of-sale data model onto a database through Entity Framework Core, using TEXT,
 * INTEGER and decimal(p,s) column type names. Each DbSet property exposes one entity type, and
 * OnModelCreating fixes that type's table, primary key, indexes, column types, required flags and
 * relationships. The options passed to the constructor choose the provider and connection. The
 * relationships form small trees: drawers, devices, sales profiles, staff, shifts and suspended
 * sales point at stores, shifts also at staff, barcodes at items, quick-cash buttons at payment
 * methods, and lines and payments at their transaction or suspended sale. A row that is pointed at
 * must exist before rows naming it are saved. A change to this mapping needs a new migration, like
 * AddIncomeExpenseAccount, before the database schema follows it.
 */
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Data;

/// <summary>
/// The context is a unit of work. It tracks every entity it loads or is given, and SaveChanges
/// writes all pending inserts, updates and deletes together. A DbContext instance is not
/// thread-safe, so one instance should not serve concurrent operations.
/// </summary>
public class BraratiaDbContext : DbContext
{
    // ── BC-side synced tables ────────────────────────────────────────────────

    public DbSet<AllPriceGroup> AllPriceGroups => Set<AllPriceGroup>();
    /// <summary>
    /// Each set is an expression-bodied property that calls Set&lt;T&gt;(), so no field backs it.
    /// Every access returns the context's set for that type, and queries built from it read the
    /// table named for that type in OnModelCreating.
    /// </summary>
    public DbSet<CardType> CardTypes => Set<CardType>();
    public DbSet<Customer> Customers => Set<Customer>();
    public DbSet<Denomination> Denominations => Set<Denomination>();
    public DbSet<Discount> Discounts => Set<Discount>();
    public DbSet<DiscountLinespart> DiscountLinesparts => Set<DiscountLinespart>();
    public DbSet<Drawer> Drawers => Set<Drawer>();
    public DbSet<IncomeExpenseAccount> IncomeExpenseAccounts => Set<IncomeExpenseAccount>();
    /// <summary>
    /// Items is the principal side for ItemBarcodes, and that relationship cascades, so deleting an
    /// item through the context also deletes its barcodes.
    /// </summary>
    public DbSet<Item> Items => Set<Item>();
    public DbSet<ItemBarcode> ItemBarcodes => Set<ItemBarcode>();
    public DbSet<ItemUnitOfMeasure> ItemUnitsOfMeasure => Set<ItemUnitOfMeasure>();
    public DbSet<ItemVariant> ItemVariants => Set<ItemVariant>();
    public DbSet<LocalDrawerEntry> LocalDrawerEntries => Set<LocalDrawerEntry>();
    public DbSet<LocalSetting> LocalSettings => Set<LocalSetting>();
    public DbSet<PaymentLine> PaymentLines => Set<PaymentLine>();
    public DbSet<PaymentMethod> PaymentMethods => Set<PaymentMethod>();
    public DbSet<PosAdministration> PosAdministrations => Set<PosAdministration>();
    public DbSet<PosDevice> PosDevices => Set<PosDevice>();
    public DbSet<PosUserSetup> PosUserSetups => Set<PosUserSetup>();
    public DbSet<Price> Prices => Set<Price>();
    public DbSet<PriceGroupDiscount> PriceGroupDiscounts => Set<PriceGroupDiscount>();
    public DbSet<PriceGroupStore> PriceGroupStores => Set<PriceGroupStore>();
    public DbSet<PricingPriorityRow> PricingPriorities => Set<PricingPriorityRow>();
    public DbSet<QuickCash> QuickCashButtons => Set<QuickCash>();
    public DbSet<Reason> Reasons => Set<Reason>();
    /// <summary>
    /// Transactions carry Lines and Payments collections. Adding a transaction with both filled in
    /// inserts the header and every child row in the same SaveChanges, and each child gets the
    /// header's No as its TransactionNo.
    /// </summary>
    public DbSet<RetailTransaction> RetailTransactions => Set<RetailTransaction>();
    public DbSet<RetailTransactionLine> RetailTransactionLines => Set<RetailTransactionLine>();
    public DbSet<SalesProfile> SalesProfiles => Set<SalesProfile>();
    public DbSet<SecurityRule> SecurityRules => Set<SecurityRule>();
    public DbSet<Shift> Shifts => Set<Shift>();
    public DbSet<Store> Stores => Set<Store>();
    public DbSet<ShipToAddress> ShipToAddresses => Set<ShipToAddress>();
    public DbSet<Staff> Staff => Set<Staff>();
    public DbSet<SuspendedSale> SuspendedSales => Set<SuspendedSale>();
    public DbSet<SuspendedSaleLine> SuspendedSaleLines => Set<SuspendedSaleLine>();
    /// <summary>
    /// The key on EntityName allows only one sync-state row per entity name.
    /// </summary>
    public DbSet<SyncState> SyncStates => Set<SyncState>();
    public DbSet<ThresholdTier> ThresholdTiers => Set<ThresholdTier>();
    public DbSet<UserStaffLink> UserStaffLinks => Set<UserStaffLink>();
    public DbSet<ValidationListEntry> ValidationListEntries => Set<ValidationListEntry>();
    public DbSet<ValidationPeriod> ValidationPeriods => Set<ValidationPeriod>();
    public DbSet<VatSetup> VatSetups => Set<VatSetup>();

    // ── Offline-only tables ──────────────────────────────────────────────────

    public DbSet<SenderLog> SenderLogs => Set<SenderLog>();

    /// <summary>
    /// The provider and connection come only from these options, since this class does not override
    /// OnConfiguring.
    /// </summary>
    public BraratiaDbContext(DbContextOptions<BraratiaDbContext> options)
        : base(options) { }

    /// <summary>
    /// EF Core builds the model from these calls once per context type and caches it, so they do
    /// not run again for each new instance. Every property gets an explicit column type, which pins
    /// the type names written into migrations: TEXT for strings, dates and Guids, INTEGER for whole
    /// numbers and bools, and decimal(p,s) for amounts and rates. Required flags become NOT NULL
    /// columns. HasMaxLength is model metadata that EF Core does not check on save.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Price groups are keyed by their PriceGroup code. If two entities with the same code are
        // tracked in one context, for example during a sync batch, the context throws, because it
        // tracks only one instance per key value; this holds for every single-column key in this
        // method.
        modelBuilder.Entity<AllPriceGroup>(entity =>
        {
            entity.ToTable("AllPriceGroups");
            entity.HasKey(e => e.PriceGroup);
            entity.Property(e => e.PriceGroup).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Name).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.PricingPriority).HasColumnType("INTEGER");
            // SystemId and SystemModifiedAt recur on almost every synced table. Guids and
            // DateTimes both go into TEXT columns, and SystemId may be null on most tables, per
            // the snapshot.
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        // Card types are keyed by Code. IsActive is a bool held as 0 or 1 in its INTEGER column.
        modelBuilder.Entity<CardType>(entity =>
        {
            entity.ToTable("CardTypes");
            entity.HasKey(e => e.Code);
            entity.Property(e => e.Code).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.IsActive).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        // Customers are keyed by No, and only Name is required. Address, City, Email, PhoneNo and
        // VatRegistrationNo declare no length, and the posting-group and price-group codes are
        // optional 20-character texts with no relationship to other tables.
        modelBuilder.Entity<Customer>(entity =>
        {
            entity.ToTable("Customers");
            entity.HasKey(e => e.No);
            entity.Property(e => e.No).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Address).HasColumnType("TEXT");
            entity.Property(e => e.BalanceLcy).HasColumnType("decimal(18,2)");
            entity.Property(e => e.City).HasColumnType("TEXT");
            entity.Property(e => e.CountryRegion).HasColumnType("TEXT").HasMaxLength(10);
            entity.Property(e => e.CustomerPostingGroup).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.CustomerPriceGroup).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Email).HasColumnType("TEXT");
            entity.Property(e => e.GenBusPostingGroup).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.LocationCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Name).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.PhoneNo).HasColumnType("TEXT");
            entity.Property(e => e.PostCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.VatBusPostingGroup).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.VatRegistrationNo).HasColumnType("TEXT");
        });

        modelBuilder.Entity<Denomination>(entity =>
        {
            entity.ToTable("Denominations");
            // There is one row per payment method code and value: a code with 5.00 and the same
            // code with 10.00 are two rows, while a second 5.00 for that code clashes with the
            // first. EF Core does not allow a key property of a tracked entity to change. So
            // because PayValue is part of the key, changing a value means removing the row and
            // adding a new one.
            entity.HasKey(e => new { e.PaymentMethodCode, e.PayValue });
            entity.Property(e => e.PaymentMethodCode).HasColumnType("TEXT").HasMaxLength(10);
            entity.Property(e => e.PayValue).HasColumnType("decimal(18,2)");
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.PayType).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        // Discounts are identified by the pair of Discount2Type and Name, so two discounts may
        // share a Name when their Discount2Type differs.
        modelBuilder.Entity<Discount>(entity =>
        {
            entity.ToTable("Discounts");
            entity.HasKey(e => new { e.Discount2Type, e.Name });
            entity.Property(e => e.Discount2Type).HasColumnType("TEXT").HasMaxLength(50);
            entity.Property(e => e.Name).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.Amounts).HasColumnType("decimal(18,2)");
            entity.Property(e => e.CalculationTypeQuantity).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.Currency).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.DateValidationType).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.DiscountAccount).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            // DiscountValue and MinimumQuantity are whole numbers, while PercentageOff and
            // Percentageooff each declare five decimal places, for example 12.5.
            entity.Property(e => e.DiscountValue).HasColumnType("INTEGER");
            // Enddate, ExpirationDate, Startdate and StartingDate are nullable dates, per the
            // snapshot, so a discount row may carry none of them.
            entity.Property(e => e.Enddate).HasColumnType("TEXT");
            entity.Property(e => e.ExpirationDate).HasColumnType("TEXT");
            entity.Property(e => e.ItemName).HasColumnType("TEXT").IsRequired().HasMaxLength(200);
            entity.Property(e => e.Itemno).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.MinimumQuantity).HasColumnType("INTEGER");
            entity.Property(e => e.PaymentMethod).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.PercentageOff).HasColumnType("decimal(18,5)");
            entity.Property(e => e.Percentageooff).HasColumnType("decimal(18,5)");
            entity.Property(e => e.PublishStatus).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.Startdate).HasColumnType("TEXT");
            entity.Property(e => e.StartingDate).HasColumnType("TEXT");
            entity.Property(e => e.Status).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.ValidationPeriodCode).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
        });

        modelBuilder.Entity<DiscountLinespart>(entity =>
        {
            entity.ToTable("DiscountLinesparts");
            // A row is unique only across all four key parts. So one item can appear under several
            // discounts, and one discount can list the same item under several codes.
            entity.HasKey(e => new { e.Discount2Type, e.DiscountName, e.Itemno, e.Code });
            // The primary-key index starts with Discount2Type, so it cannot serve a lookup by item
            // number alone. This separate, non-unique index covers that case.
            entity.HasIndex(e => e.Itemno);
            entity.Property(e => e.Discount2Type).HasColumnType("TEXT").HasMaxLength(50);
            entity.Property(e => e.DiscountName).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.Itemno).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Code).HasColumnType("TEXT").HasMaxLength(10);
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.ItemName).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.LineType).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        modelBuilder.Entity<Drawer>(entity =>
        {
            entity.ToTable("Drawers");
            entity.HasKey(e => e.Id);
            // The index on Store supports finding a store's drawers. It also backs the foreign key
            // configured below.
            entity.HasIndex(e => e.Store);
            entity.Property(e => e.Id).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Amount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.Blocked).HasColumnType("INTEGER");
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.Store).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            // Store is the foreign key to Stores.Id. With Restrict, deleting a store that drawers
            // still name is refused instead of cascading. Unlike the other links to Stores, this
            // one is not marked required.
            entity.HasOne(e => e.StoreNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.Store)
                  .OnDelete(DeleteBehavior.Restrict);
        });

        // The key is StoreId plus ReasonCode, so there is one account row per reason in each
        // store: store S1 with reason R1 and store S2 with R1 are separate rows. None of these
        // columns declares a length, and no relationship to Stores or Reasons is declared. The
        // AddIncomeExpenseAccount migration creates exactly these six columns with this key.
        modelBuilder.Entity<IncomeExpenseAccount>(entity =>
        {
            entity.ToTable("IncomeExpenseAccounts");
            entity.HasKey(e => new { e.StoreId, e.ReasonCode });
            entity.Property(e => e.StoreId).HasColumnType("TEXT");
            entity.Property(e => e.ReasonCode).HasColumnType("TEXT");
            entity.Property(e => e.Name).HasColumnType("TEXT").IsRequired();
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.Type).HasColumnType("INTEGER");
        });

        modelBuilder.Entity<Item>(entity =>
        {
            entity.ToTable("Items");
            entity.HasKey(e => e.No);
            // This is an ordinary, non-unique index: items may share a description, and queries
            // that filter or order by Description can use it.
            entity.HasIndex(e => e.Description);
            entity.Property(e => e.No).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.BaseUnitOfMeasure).HasColumnType("TEXT").IsRequired().HasMaxLength(10);
            entity.Property(e => e.Blocked).HasColumnType("INTEGER");
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.Description2).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.DlcQtyByLocation).HasColumnType("TEXT");
            entity.Property(e => e.Inventory).HasColumnType("decimal(18,2)");
            entity.Property(e => e.ItemCategoryCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.SalesBlocked).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.TaxGroupCode).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            // TaxRate declares decimal(5,2), at most three digits before the point and two after,
            // such as 19.00. UnitPriceExclTax and Inventory declare two decimal places.
            entity.Property(e => e.TaxRate).HasColumnType("decimal(5,2)");
            entity.Property(e => e.UnitPriceExclTax).HasColumnType("decimal(18,2)");
        });

        modelBuilder.Entity<ItemBarcode>(entity =>
        {
            entity.ToTable("ItemBarcodes");
            entity.HasKey(e => e.Id);
            // Barcode is indexed but not unique, so the same barcode text may sit on more than one
            // row, each with its own UnitOfMeasure and VariantCode. A lookup by barcode can
            // therefore return several rows.
            entity.HasIndex(e => e.Barcode);
            entity.HasIndex(e => e.ItemNo);
            // The INTEGER key is generated on add. An entity saved with Id 0 gets a value assigned
            // by the database, and EF Core copies it back into the entity after SaveChanges. A
            // nonzero Id set by the caller is sent as given.
            entity.Property(e => e.Id).HasColumnType("INTEGER").ValueGeneratedOnAdd();
            entity.Property(e => e.Barcode).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.ItemNo).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.UnitOfMeasure).HasColumnType("TEXT").IsRequired().HasMaxLength(10);
            entity.Property(e => e.VariantCode).HasColumnType("TEXT").HasMaxLength(20);
            // ItemNo must match an Items.No, and the link is required. With Cascade, removing an
            // item removes its barcodes as well, both for tracked rows and in the database.
            entity.HasOne(e => e.ItemNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.ItemNo)
                  .OnDelete(DeleteBehavior.Cascade)
                  .IsRequired();
        });

        modelBuilder.Entity<ItemUnitOfMeasure>(entity =>
        {
            entity.ToTable("ItemUnitsOfMeasure");
            // There is one row per unit code per item, for example item 1000 with PCS and with
            // BOX. QtyPerUnitOfMeasure declares five decimal places, enough for a fraction such as
            // 0.08333. No relationship to Items is declared here.
            entity.HasKey(e => new { e.ItemNo, e.Code });
            entity.Property(e => e.ItemNo).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Code).HasColumnType("TEXT").HasMaxLength(10);
            entity.Property(e => e.QtyPerUnitOfMeasure).HasColumnType("decimal(18,5)");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        modelBuilder.Entity<ItemVariant>(entity =>
        {
            entity.ToTable("ItemVariants");
            // Variants use the same (ItemNo, Code) key shape as units of measure. No relationship
            // to Items is declared, so saving a variant does not require its item row to exist.
            entity.HasKey(e => new { e.ItemNo, e.Code });
            entity.Property(e => e.ItemNo).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Code).HasColumnType("TEXT").HasMaxLength(10);
            entity.Property(e => e.Blocked).HasColumnType("INTEGER");
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.Description2).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.QtyByLocation).HasColumnType("decimal(18,2)");
            entity.Property(e => e.SalesBlocked).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        // These are locally recorded drawer movements with a generated integer Id. PostingDate and
        // PostingTime are required strings of up to 20 characters rather than date types, so any
        // ordering on them is text ordering, while CreatedAt is a DateTime. DrawerId, StoreId and
        // StaffId are plain columns with no relationship declared.
        modelBuilder.Entity<LocalDrawerEntry>(entity =>
        {
            entity.ToTable("LocalDrawerEntries");
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Id).HasColumnType("INTEGER").ValueGeneratedOnAdd();
            entity.Property(e => e.Amount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.CreatedAt).HasColumnType("TEXT");
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(200);
            entity.Property(e => e.DocumentType).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.DrawerId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.PaymentMethod).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.PostingDate).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.PostingTime).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.ReasonCode).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.ShiftNo).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.StaffId).HasColumnType("INTEGER");
            entity.Property(e => e.StoreId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            // SyncedToBC is a bool held as 0 or 1.
            entity.Property(e => e.SyncedToBC).HasColumnType("INTEGER");
        });

        modelBuilder.Entity<LocalSetting>(entity =>
        {
            entity.ToTable("LocalSettings");
            // This is a key-value table with one row per Key. To write an existing key, update the
            // tracked row; adding a second entity with the same Key throws.
            entity.HasKey(e => e.Key);
            entity.Property(e => e.Key).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.UpdatedAt).HasColumnType("TEXT");
            entity.Property(e => e.Value).HasColumnType("TEXT").IsRequired().HasMaxLength(1000);
        });

        modelBuilder.Entity<PaymentLine>(entity =>
        {
            entity.ToTable("PaymentLines");
            entity.HasKey(e => e.Id);
            // Indexed because payment lines are looked up by their transaction number.
            entity.HasIndex(e => e.TransactionNo);
            entity.Property(e => e.Id).HasColumnType("INTEGER").ValueGeneratedOnAdd();
            entity.Property(e => e.AmountApplied).HasColumnType("decimal(18,2)");
            entity.Property(e => e.AmountTendered).HasColumnType("decimal(18,2)");
            entity.Property(e => e.ChangeGiven).HasColumnType("decimal(18,2)");
            // LineNo is not part of any key or unique index, so this mapping does not keep line
            // numbers distinct within a transaction.
            entity.Property(e => e.LineNo).HasColumnType("INTEGER");
            entity.Property(e => e.PaymentMethodCode).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SurchargeAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.TenderDiscount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.TransactionNo).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            // Every payment line must belong to one transaction, through a TransactionNo that
            // matches RetailTransactions.No. Its other end is the transaction's Payments
            // collection. With Cascade, deleting a transaction deletes its payment lines too.
            entity.HasOne(e => e.TransactionNavigation)
                  .WithMany(t => t.Payments)
                  .HasForeignKey(e => e.TransactionNo)
                  .OnDelete(DeleteBehavior.Cascade)
                  .IsRequired();
        });

        // Payment methods are keyed by Code and are the principal for QuickCash buttons, whose
        // Restrict link blocks deleting a method while buttons still use it. Overtender is an
        // integer, while the other switches here are bools held as 0 or 1.
        modelBuilder.Entity<PaymentMethod>(entity =>
        {
            entity.ToTable("PaymentMethods");
            entity.HasKey(e => e.Code);
            entity.Property(e => e.Code).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.AllowReturn).HasColumnType("INTEGER");
            entity.Property(e => e.BalAccNo).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.BalAccType).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.ChangeTenderCode).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.CommentPromptCaption).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.DefaultFunction).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.MaximumOvertender).HasColumnType("decimal(18,2)");
            entity.Property(e => e.OpenCashDrawer).HasColumnType("INTEGER");
            entity.Property(e => e.Overtender).HasColumnType("INTEGER");
            entity.Property(e => e.RequireComment).HasColumnType("INTEGER");
            entity.Property(e => e.StoreCredit).HasColumnType("INTEGER");
            entity.Property(e => e.SurchargePct).HasColumnType("decimal(18,2)");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        // Keyed by a Code of up to 50 characters. CardPayment, CashPayment and SelectedCashPayment
        // are required plain texts with no relationship to PaymentMethods, so their values are not
        // checked against that table.
        modelBuilder.Entity<PosAdministration>(entity =>
        {
            entity.ToTable("PosAdministrations");
            entity.HasKey(e => e.Code);
            entity.Property(e => e.Code).HasColumnType("TEXT").HasMaxLength(50);
            entity.Property(e => e.CardPayment).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.CashPayment).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.CloseItemListOnSelect).HasColumnType("INTEGER");
            entity.Property(e => e.DeletePayment).HasColumnType("INTEGER");
            entity.Property(e => e.EnableCustomer).HasColumnType("INTEGER");
            entity.Property(e => e.ManualUnitPrice).HasColumnType("INTEGER");
            entity.Property(e => e.OpenDrawerWithoutSale).HasColumnType("INTEGER");
            entity.Property(e => e.ReasonCodeNegAdjustment).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.RequireVoidReason).HasColumnType("INTEGER");
            entity.Property(e => e.SalesPostingMethod).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.SelectedCashPayment).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.ShowExactMethods).HasColumnType("INTEGER");
            entity.Property(e => e.StockoutWarningAtPos).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        modelBuilder.Entity<PosDevice>(entity =>
        {
            entity.ToTable("PosDevices");
            entity.HasKey(e => e.DeviceId);
            entity.HasIndex(e => e.StoreId);
            entity.Property(e => e.DeviceId).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.DeviceName).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.HardwareProfile).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.StoreId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            // Every device must name an existing store; the link is required. Restrict keeps a
            // store from being deleted while devices still point at it. The StoreId index also
            // serves lookups of a store's devices.
            entity.HasOne(e => e.StoreNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.StoreId)
                  .OnDelete(DeleteBehavior.Restrict)
                  .IsRequired();
        });

        // There is one setup per UserId. DlcPosDeviceId and SalespersonPurchaserCode are optional
        // codes with no relationship declared, so they are not checked against PosDevices or any
        // other table.
        modelBuilder.Entity<PosUserSetup>(entity =>
        {
            entity.ToTable("PosUserSetups");
            entity.HasKey(e => e.UserId);
            entity.Property(e => e.UserId).HasColumnType("TEXT").HasMaxLength(50);
            entity.Property(e => e.DlcPosDeviceId).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.SalespersonPurchaserCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        modelBuilder.Entity<Price>(entity =>
        {
            entity.ToTable("Prices");
            entity.HasKey(e => new { e.PriceListCode, e.LineNo });
            entity.HasIndex(e => e.AssetNo);
            entity.Property(e => e.PriceListCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.LineNo).HasColumnType("INTEGER");
            entity.Property(e => e.AssetNo).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            // AssetType, PriceType and SourceType are required text without a declared length.
            // SourceNo, Status, CurrencyCode, UnitOfMeasureCode and VariantCode may be null.
            entity.Property(e => e.AssetType).HasColumnType("TEXT").IsRequired();
            entity.Property(e => e.CurrencyCode).HasColumnType("TEXT").HasMaxLength(10);
            // StartingDate and EndingDate are nullable dates, per the snapshot. MinimumQuantity
            // and UnitPrice declare two decimal places, for example 12.00.
            entity.Property(e => e.EndingDate).HasColumnType("TEXT");
            entity.Property(e => e.MinimumQuantity).HasColumnType("decimal(18,2)");
            entity.Property(e => e.PriceIncludesVat).HasColumnType("INTEGER");
            entity.Property(e => e.PriceType).HasColumnType("TEXT").IsRequired();
            entity.Property(e => e.SourceNo).HasColumnType("TEXT");
            entity.Property(e => e.SourceType).HasColumnType("TEXT").IsRequired();
            entity.Property(e => e.StartingDate).HasColumnType("TEXT");
            entity.Property(e => e.Status).HasColumnType("TEXT");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.UnitOfMeasureCode).HasColumnType("TEXT").HasMaxLength(10);
            entity.Property(e => e.UnitPrice).HasColumnType("decimal(18,2)");
            entity.Property(e => e.VariantCode).HasColumnType("TEXT").HasMaxLength(20);
        });

        modelBuilder.Entity<PriceGroupDiscount>(entity =>
        {
            entity.ToTable("PriceGroupDiscounts");
            // The key is the pair of price group and discount name. A discount is therefore listed
            // once per group, but may appear in many groups.
            entity.HasKey(e => new { e.PriceGroup, e.DiscountName });
            entity.Property(e => e.PriceGroup).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.DiscountName).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.Name).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.PricingPriority).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        modelBuilder.Entity<PriceGroupStore>(entity =>
        {
            entity.ToTable("PriceGroupStores");
            // Same pattern for price groups and stores: one row per group-and-store pair.
            entity.HasKey(e => new { e.PriceGroup, e.StoreId });
            entity.Property(e => e.PriceGroup).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.StoreId).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.Name).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.PricingPriority).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        modelBuilder.Entity<PricingPriorityRow>(entity =>
        {
            entity.ToTable("PricingPriorities");
            // Keyed by PricingPriorityName, so each name carries exactly one integer
            // PricingPriority.
            entity.HasKey(e => e.PricingPriorityName);
            entity.Property(e => e.PricingPriorityName).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.PricingPriority).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        modelBuilder.Entity<QuickCash>(entity =>
        {
            entity.ToTable("QuickCashButtons");
            entity.HasKey(e => e.Id);
            // The PaymentMethodCode index supports fetching a method's buttons. SortOrder and
            // Active are plain integer and bool columns.
            entity.HasIndex(e => e.PaymentMethodCode);
            entity.Property(e => e.Id).HasColumnType("INTEGER").ValueGeneratedOnAdd();
            entity.Property(e => e.Active).HasColumnType("INTEGER");
            entity.Property(e => e.Amount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.PaymentMethodCode).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SortOrder).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            // A button must name an existing payment method; the link is required. Restrict
            // refuses to delete a method that buttons still reference.
            entity.HasOne(e => e.PaymentMethodNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.PaymentMethodCode)
                  .OnDelete(DeleteBehavior.Restrict)
                  .IsRequired();
        });

        modelBuilder.Entity<Reason>(entity =>
        {
            entity.ToTable("Reasons");
            // Reasons are keyed by Code. Purpose and Type are integers, and Active is a bool held
            // as 0 or 1.
            entity.HasKey(e => e.Code);
            entity.Property(e => e.Code).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Active).HasColumnType("INTEGER");
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.Purpose).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.Type).HasColumnType("INTEGER");
        });

        modelBuilder.Entity<RetailTransaction>(entity =>
        {
            entity.ToTable("RetailTransactions");
            entity.HasKey(e => e.No);
            // IdempotencyKey has a unique index. Saving a second transaction whose key is already
            // present fails with a database update error, so submitting the same sale twice cannot
            // leave two rows. The key is required and up to 50 characters.
            entity.HasIndex(e => e.IdempotencyKey).IsUnique();
            // BcSyncedAt is a nullable date, per the snapshot. Indexing it lets queries that test
            // it for null, or compare it with a time, avoid scanning the whole table.
            entity.HasIndex(e => e.BcSyncedAt);
            // The non-unique index lets rows be found by the receipt number stored in
            // OriginalReceiptNo. Many rows may share the same value, or hold null.
            entity.HasIndex(e => e.OriginalReceiptNo);
            // No is the primary key and also the principal key for Lines and Payments. Once saved,
            // it cannot be changed in place, because EF Core rejects key modifications on tracked
            // entities.
            entity.Property(e => e.No).HasColumnType("TEXT").HasMaxLength(50);
            entity.Property(e => e.AmountExclTax).HasColumnType("decimal(18,2)");
            entity.Property(e => e.AmountInclTax).HasColumnType("decimal(18,2)");
            entity.Property(e => e.BcReceiptNo).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.BcSyncedAt).HasColumnType("TEXT");
            entity.Property(e => e.CustomerName).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.CustomerNo).HasColumnType("TEXT").HasMaxLength(20);
            // DeviceId, Drawer, ShiftId, StaffId and StoreId are plain columns. No relationship
            // ties them to PosDevices, Drawers, Shifts, Staff or Stores, so the database does not
            // check them.
            entity.Property(e => e.DeviceId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.DocumentType).HasColumnType("INTEGER");
            entity.Property(e => e.Drawer).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.IdempotencyKey).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.LineDiscountTotal).HasColumnType("decimal(18,2)");
            entity.Property(e => e.OriginalReceiptNo).HasColumnType("TEXT").HasMaxLength(50);
            // PaymentDiscountPct declares decimal(5,2), for example 12.50. The money columns
            // declare two decimal places.
            entity.Property(e => e.PaymentDiscountPct).HasColumnType("decimal(5,2)");
            entity.Property(e => e.PosStatus).HasColumnType("INTEGER");
            entity.Property(e => e.PostingDateTime).HasColumnType("TEXT");
            // ReceiptNo is required but, unlike BcReceiptNo and OriginalReceiptNo, declares no
            // length.
            entity.Property(e => e.ReceiptNo).HasColumnType("TEXT").IsRequired();
            entity.Property(e => e.RoundedOff).HasColumnType("decimal(18,2)");
            entity.Property(e => e.ShiftId).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.StaffId).HasColumnType("INTEGER");
            entity.Property(e => e.StoreId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.TaxAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.TenderDiscountAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.TransactionDiscountAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.TransactionDiscountOverrideStaffId).HasColumnType("INTEGER");
            entity.Property(e => e.TransactionDiscountReasonCode).HasColumnType("TEXT").HasMaxLength(20);
        });

        modelBuilder.Entity<RetailTransactionLine>(entity =>
        {
            entity.ToTable("RetailTransactionLines");
            entity.HasKey(e => e.Id);
            // Indexed so that a transaction's lines can be fetched by TransactionNo.
            entity.HasIndex(e => e.TransactionNo);
            entity.Property(e => e.Id).HasColumnType("INTEGER").ValueGeneratedOnAdd();
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.ItemNo).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.LineAmountExclTax).HasColumnType("decimal(18,2)");
            entity.Property(e => e.LineAmountInclTax).HasColumnType("decimal(18,2)");
            entity.Property(e => e.LineDiscountAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.LineDiscountOverrideStaffId).HasColumnType("INTEGER");
            entity.Property(e => e.LineDiscountPct).HasColumnType("decimal(5,2)");
            entity.Property(e => e.LineDiscountReasonCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.LineNo).HasColumnType("INTEGER");
            entity.Property(e => e.LineStatus).HasColumnType("INTEGER");
            // OriginalLineNo is a nullable integer, per the snapshot. It is not linked to any
            // other line row by a relationship.
            entity.Property(e => e.OriginalLineNo).HasColumnType("INTEGER");
            entity.Property(e => e.PosStatus).HasColumnType("INTEGER");
            entity.Property(e => e.Quantity).HasColumnType("decimal(18,2)");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.TaxAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.TaxRate).HasColumnType("decimal(5,2)");
            entity.Property(e => e.TransactionNo).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.TransactionType).HasColumnType("INTEGER");
            entity.Property(e => e.UnitOfMeasure).HasColumnType("TEXT").IsRequired().HasMaxLength(10);
            entity.Property(e => e.UnitPriceExclTax).HasColumnType("decimal(18,2)");
            entity.Property(e => e.VariantCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.VoidReasonCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.VoidReasonComment).HasColumnType("TEXT").HasMaxLength(100);
            // Voided is a bool held as 0 or 1. VoidReasonCode and VoidReasonComment are optional
            // and sit alongside it without any rule tying them to it.
            entity.Property(e => e.Voided).HasColumnType("INTEGER");
            // Every line must belong to one transaction, and its other end is the transaction's
            // Lines collection. With Cascade, deleting a transaction deletes its lines together
            // with its payments.
            entity.HasOne(e => e.TransactionNavigation)
                  .WithMany(t => t.Lines)
                  .HasForeignKey(e => e.TransactionNo)
                  .OnDelete(DeleteBehavior.Cascade)
                  .IsRequired();
        });

        modelBuilder.Entity<SalesProfile>(entity =>
        {
            entity.ToTable("SalesProfiles");
            entity.HasKey(e => e.ProfileId);
            entity.HasIndex(e => e.Store);
            entity.Property(e => e.ProfileId).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            // Drawer is a required code with no relationship, so it is not checked against
            // Drawers.
            entity.Property(e => e.Drawer).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.PrintSlipAutomatically).HasColumnType("INTEGER");
            entity.Property(e => e.SlipPrintingMethod).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.Store).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            // Every profile must name an existing store; the link is required. Restrict refuses to
            // delete that store while profiles still point at it.
            entity.HasOne(e => e.StoreNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.Store)
                  .OnDelete(DeleteBehavior.Restrict)
                  .IsRequired();
        });

        modelBuilder.Entity<SecurityRule>(entity =>
        {
            entity.ToTable("SecurityRules");
            // Keyed by SecurityOperation, so each operation carries exactly one SecurityRole.
            entity.HasKey(e => e.SecurityOperation);
            entity.Property(e => e.SecurityOperation).HasColumnType("TEXT").HasMaxLength(50);
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.SecurityRole).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        // Each send attempt gets its own row with a generated Id. ClientKey is indexed but not
        // unique, so three attempts for one key leave three rows that can be fetched together.
        // HttpStatus and ErrorText may be null. Unlike the synced tables, this one has no SystemId
        // or SystemModifiedAt.
        modelBuilder.Entity<SenderLog>(entity =>
        {
            entity.ToTable("SenderLogs");
            entity.HasKey(e => e.Id);
            entity.HasIndex(e => e.ClientKey);
            entity.Property(e => e.Id).HasColumnType("INTEGER").ValueGeneratedOnAdd();
            entity.Property(e => e.AssignedReceiptNo).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.AttemptUtc).HasColumnType("TEXT");
            entity.Property(e => e.ClientKey).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.DeviceId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.ErrorText).HasColumnType("TEXT").HasMaxLength(500);
            entity.Property(e => e.HttpStatus).HasColumnType("INTEGER");
            entity.Property(e => e.Lane).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.LocalReceiptNo).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.Outcome).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.StoreId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
        });

        modelBuilder.Entity<Shift>(entity =>
        {
            entity.ToTable("Shifts");
            entity.HasKey(e => e.ShiftId);
            entity.HasIndex(e => e.StoreId);
            // This composite index starts with StaffId. It serves queries by StaffId alone, or by
            // StaffId and Status together. A query by Status alone cannot use it.
            entity.HasIndex(e => new { e.StaffId, e.Status });
            entity.Property(e => e.ShiftId).HasColumnType("TEXT").HasMaxLength(50);
            // BcShiftCode, DeviceId, EndDateTime and ClosingAmount may be null, per the snapshot,
            // so a shift row can exist without any of them set.
            entity.Property(e => e.BcShiftCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.ClosingAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.DeviceId).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.EndDateTime).HasColumnType("TEXT");
            entity.Property(e => e.IdempotencyKey).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.StaffId).HasColumnType("INTEGER");
            entity.Property(e => e.StartDateTime).HasColumnType("TEXT");
            entity.Property(e => e.StartingAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.Status).HasColumnType("INTEGER");
            entity.Property(e => e.StoreId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            // StaffId must match an existing Staff.Id; the link is required. Restrict refuses to
            // delete a staff member who still has shifts.
            entity.HasOne(e => e.StaffNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.StaffId)
                  .OnDelete(DeleteBehavior.Restrict)
                  .IsRequired();
            // StoreId must match an existing store, so Stores and Staff must both be present
            // before a shift can be saved.
            entity.HasOne(e => e.StoreNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.StoreId)
                  .OnDelete(DeleteBehavior.Restrict)
                  .IsRequired();
        });

        // Ship-to addresses use a generated Id rather than a customer-plus-code key, so the same
        // Code may appear twice for one customer. CustomerNo is indexed for lookups by customer
        // but has no relationship to Customers. There is no SystemId or SystemModifiedAt here.
        modelBuilder.Entity<ShipToAddress>(entity =>
        {
            entity.ToTable("ShipToAddresses");
            entity.HasKey(e => e.Id);
            entity.HasIndex(e => e.CustomerNo);
            entity.Property(e => e.Id).HasColumnType("INTEGER").ValueGeneratedOnAdd();
            entity.Property(e => e.Address).HasColumnType("TEXT");
            entity.Property(e => e.City).HasColumnType("TEXT");
            entity.Property(e => e.Code).HasColumnType("TEXT").IsRequired().HasMaxLength(10);
            entity.Property(e => e.CountryRegion).HasColumnType("TEXT").HasMaxLength(10);
            entity.Property(e => e.CustomerNo).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.Name).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.PostCode).HasColumnType("TEXT").HasMaxLength(20);
        });

        modelBuilder.Entity<Staff>(entity =>
        {
            entity.ToTable("Staff");
            entity.HasKey(e => e.Id);
            entity.HasIndex(e => e.Store);
            // Id is generated on add. A row saved with Id 0 gets a database-assigned number, while
            // a nonzero Id supplied by the caller is inserted as given. Shifts and suspended sales
            // reference this value.
            entity.Property(e => e.Id).HasColumnType("INTEGER").ValueGeneratedOnAdd();
            entity.Property(e => e.CanApproveVoidLine).HasColumnType("INTEGER");
            entity.Property(e => e.CanApproveVoidPayment).HasColumnType("INTEGER");
            entity.Property(e => e.CanApproveVoidTransaction).HasColumnType("INTEGER");
            // Drawer and SalesProfile are required codes with no relationships, so they are not
            // checked against Drawers or SalesProfiles.
            entity.Property(e => e.Drawer).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.Name).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.Password).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.Role).HasColumnType("INTEGER");
            entity.Property(e => e.SalesProfile).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.Status).HasColumnType("INTEGER");
            entity.Property(e => e.Store).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            // Every staff row must name an existing store; the link is required. Restrict refuses
            // to delete that store while staff still point at it.
            entity.HasOne(e => e.StoreNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.Store)
                  .OnDelete(DeleteBehavior.Restrict)
                  .IsRequired();
        });

        // Stores are the principal for drawers, devices, sales profiles, staff, shifts and
        // suspended sales, all linked with Restrict. A store can be deleted only after every such
        // row naming it is gone. StaffId is a plain integer with no relationship.
        modelBuilder.Entity<Store>(entity =>
        {
            entity.ToTable("Stores");
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Id).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Address).HasColumnType("TEXT").IsRequired().HasMaxLength(200);
            entity.Property(e => e.City).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.FooterNote).HasColumnType("TEXT").IsRequired();
            entity.Property(e => e.LocationCode).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.Name).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.PosCustomerProfile).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.ReceiptNos).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.StaffId).HasColumnType("INTEGER");
            entity.Property(e => e.State).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.TaxLiable).HasColumnType("INTEGER");
            entity.Property(e => e.UnitOfMeasure).HasColumnType("INTEGER");
            entity.Property(e => e.Zip).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
        });

        modelBuilder.Entity<SuspendedSale>(entity =>
        {
            entity.ToTable("SuspendedSales");
            entity.HasKey(e => e.SuspendId);
            // The unique index on IdempotencyKey makes saving a second suspended sale with a key
            // already present fail, so repeating the same suspend cannot create two rows.
            entity.HasIndex(e => e.IdempotencyKey).IsUnique();
            // ExpiresAt is indexed so that queries comparing it with a time can avoid a full scan.
            entity.HasIndex(e => e.ExpiresAt);
            // This composite index starts with StoreId. It serves lookups by store alone or by
            // store and Status, but not by Status alone.
            entity.HasIndex(e => new { e.StoreId, e.Status });
            entity.HasIndex(e => e.StaffNavigationId);
            entity.Property(e => e.SuspendId).HasColumnType("TEXT").HasMaxLength(50);
            entity.Property(e => e.AmountInclTax).HasColumnType("decimal(18,2)");
            entity.Property(e => e.CustomerName).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.CustomerNo).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.ExpiresAt).HasColumnType("TEXT");
            entity.Property(e => e.IdempotencyKey).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            // LineCount is its own column; the mapping does not derive it from the Lines
            // collection.
            entity.Property(e => e.LineCount).HasColumnType("INTEGER");
            entity.Property(e => e.OriginalDeviceId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            // OriginalStaffId and RecalledByStaffId are plain integers with no relationship. Only
            // StaffNavigationId links to Staff.
            entity.Property(e => e.OriginalStaffId).HasColumnType("INTEGER");
            entity.Property(e => e.RecalledAt).HasColumnType("TEXT");
            entity.Property(e => e.RecalledByStaffId).HasColumnType("INTEGER");
            entity.Property(e => e.StaffNavigationId).HasColumnType("INTEGER");
            entity.Property(e => e.Status).HasColumnType("INTEGER");
            entity.Property(e => e.StoreId).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.SuspendedAt).HasColumnType("TEXT");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.TransactionDiscountAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.TransactionDiscountOverrideStaffId).HasColumnType("INTEGER");
            entity.Property(e => e.TransactionDiscountPct).HasColumnType("decimal(5,2)");
            entity.Property(e => e.TransactionDiscountReasonCode).HasColumnType("TEXT").HasMaxLength(20);
            // This link to Staff is optional: it has no IsRequired and no OnDelete. EF Core's
            // default for optional links therefore applies, so deleting a staff member sets
            // StaffNavigationId to null on suspended sales the context is tracking.
            entity.HasOne(e => e.StaffNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.StaffNavigationId);
            // StoreId must match an existing store. Restrict refuses to delete the store while
            // suspended sales still point at it.
            entity.HasOne(e => e.StoreNavigation)
                  .WithMany()
                  .HasForeignKey(e => e.StoreId)
                  .OnDelete(DeleteBehavior.Restrict)
                  .IsRequired();
        });

        modelBuilder.Entity<SuspendedSaleLine>(entity =>
        {
            entity.ToTable("SuspendedSaleLines");
            entity.HasKey(e => e.Id);
            entity.HasIndex(e => e.SuspendId);
            entity.Property(e => e.Id).HasColumnType("INTEGER").ValueGeneratedOnAdd();
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.ItemNo).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.LineDiscountAmount).HasColumnType("decimal(18,2)");
            entity.Property(e => e.LineDiscountOverrideStaffId).HasColumnType("INTEGER");
            entity.Property(e => e.LineDiscountPct).HasColumnType("decimal(5,2)");
            entity.Property(e => e.LineDiscountReasonCode).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.LineNo).HasColumnType("INTEGER");
            // QtyPerUom declares five decimal places, for example 0.08333. UomPriceBasis is a
            // nullable amount, per the snapshot.
            entity.Property(e => e.QtyPerUom).HasColumnType("decimal(18,5)");
            entity.Property(e => e.Quantity).HasColumnType("decimal(18,2)");
            entity.Property(e => e.SuspendId).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.TaxRate).HasColumnType("decimal(5,2)");
            entity.Property(e => e.UnitOfMeasure).HasColumnType("TEXT").IsRequired().HasMaxLength(10);
            entity.Property(e => e.UnitPriceExclTax).HasColumnType("decimal(18,2)");
            entity.Property(e => e.UomPriceBasis).HasColumnType("decimal(18,2)");
            entity.Property(e => e.VariantCode).HasColumnType("TEXT").HasMaxLength(20);
            // Each line must belong to one suspended sale, through a SuspendId that matches
            // SuspendedSales.SuspendId. With Cascade, deleting the suspended sale deletes its
            // lines.
            entity.HasOne(e => e.SuspendedSaleNavigation)
                  .WithMany(s => s.Lines)
                  .HasForeignKey(e => e.SuspendId)
                  .OnDelete(DeleteBehavior.Cascade)
                  .IsRequired();
        });

        // There is one bookkeeping row per entity name. It holds LastCursor (up to 100
        // characters), LastError (up to 2000), the nullable times LastRunUtc and LastSuccessUtc,
        // and an integer Status. Writing state again for the same name must update the existing
        // row.
        modelBuilder.Entity<SyncState>(entity =>
        {
            entity.ToTable("SyncStates");
            entity.HasKey(e => e.EntityName);
            entity.Property(e => e.EntityName).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.LastCursor).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.LastError).HasColumnType("TEXT").HasMaxLength(2000);
            entity.Property(e => e.LastRunUtc).HasColumnType("TEXT");
            entity.Property(e => e.LastSuccessUtc).HasColumnType("TEXT");
            entity.Property(e => e.Status).HasColumnType("INTEGER");
        });

        modelBuilder.Entity<ThresholdTier>(entity =>
        {
            entity.ToTable("ThresholdTiers");
            // Id is not generated; the caller supplies it, and it is unique only together with
            // DiscountName. Tier 1 under discount A and tier 1 under discount B are both allowed.
            // Amount is a whole number, while DiscountValue declares five decimal places.
            entity.HasKey(e => new { e.Id, e.DiscountName });
            entity.Property(e => e.Id).HasColumnType("INTEGER");
            entity.Property(e => e.DiscountName).HasColumnType("TEXT").HasMaxLength(100);
            entity.Property(e => e.Amount).HasColumnType("INTEGER");
            entity.Property(e => e.CalculationType).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.DiscountValue).HasColumnType("decimal(18,5)");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        modelBuilder.Entity<UserStaffLink>(entity =>
        {
            entity.ToTable("UserStaffLinks");
            // Links users to staff codes many-to-many. A user can hold several staff codes and a
            // code can belong to several users, but each pair is stored once, for example user U1
            // with codes 5 and 7 as two rows.
            entity.HasKey(e => new { e.UserId, e.StaffCode });
            entity.Property(e => e.UserId).HasColumnType("TEXT").HasMaxLength(50);
            entity.Property(e => e.StaffCode).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        modelBuilder.Entity<ValidationListEntry>(entity =>
        {
            entity.ToTable("ValidationListEntries");
            // Keyed by ValidationPeriodId alone, so at most one entry exists per period id.
            entity.HasKey(e => e.ValidationPeriodId);
            entity.Property(e => e.ValidationPeriodId).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
        });

        // Periods are keyed by ValidationPeriodId. StartDate and EndDate are nullable, per the
        // snapshot. StartTime and EndTime are required strings rather than time types, and each
        // weekday is a bool held as 0 or 1.
        modelBuilder.Entity<ValidationPeriod>(entity =>
        {
            entity.ToTable("ValidationPeriods");
            entity.HasKey(e => e.ValidationPeriodId);
            entity.Property(e => e.ValidationPeriodId).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.Description).HasColumnType("TEXT").IsRequired().HasMaxLength(100);
            entity.Property(e => e.EndDate).HasColumnType("TEXT");
            entity.Property(e => e.EndTime).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.Friday).HasColumnType("INTEGER");
            entity.Property(e => e.Monday).HasColumnType("INTEGER");
            entity.Property(e => e.Saturday).HasColumnType("INTEGER");
            entity.Property(e => e.StartDate).HasColumnType("TEXT");
            entity.Property(e => e.StartTime).HasColumnType("TEXT").IsRequired().HasMaxLength(20);
            entity.Property(e => e.Sunday).HasColumnType("INTEGER");
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.Thursday).HasColumnType("INTEGER");
            entity.Property(e => e.Tuesday).HasColumnType("INTEGER");
            entity.Property(e => e.ValidityPeriod).HasColumnType("TEXT").IsRequired().HasMaxLength(50);
            entity.Property(e => e.Wednesday).HasColumnType("INTEGER");
        });

        modelBuilder.Entity<VatSetup>(entity =>
        {
            entity.ToTable("VatSetups");
            // VAT rows are keyed by the business and product posting groups together, so each pair
            // has one VatPct, for example 19.00, declared decimal(5,2).
            entity.HasKey(e => new { e.VatBusPostingGroup, e.VatProdPostingGroup });
            entity.Property(e => e.VatBusPostingGroup).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.VatProdPostingGroup).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.SystemId).HasColumnType("TEXT");
            entity.Property(e => e.SystemModifiedAt).HasColumnType("TEXT");
            entity.Property(e => e.VatCalculationType).HasColumnType("TEXT").HasMaxLength(50);
            entity.Property(e => e.VatIdentifier).HasColumnType("TEXT").HasMaxLength(20);
            entity.Property(e => e.VatPct).HasColumnType("decimal(5,2)");
        });
    }
}
