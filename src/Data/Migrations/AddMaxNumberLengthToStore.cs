/*
 * Adds a non-null integer MaxNumberLength column to the Stores table and records the entity model
 * as it stands once that column exists. Up and Down are inverse steps called by the EF Core
 * migrations runtime. Up creates the column with a default of 0, so rows already in Stores get a
 * value, and Down drops the column along with whatever was stored in it. BuildTargetModel rebuilds
 * the target model in code: first each entity's properties, keys and indexes, then the
 * relationships between entities, and the runtime reads it as the model this migration leads to.
 * The Store entry there declares the same column Up creates, so the two have to change together.
 */
using System;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to BraratiaDbContext, and the Migration id sets
    /// where it runs in the chain. Migrations run in the order of their ids, which is why the id
    /// starts with a timestamp.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260919115542_AddMaxNumberLengthToStore")]
    public class AddMaxNumberLengthToStore : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Adds the column to the existing Stores table without rebuilding it. The column is
            // non-nullable, so rows already in the table need a value, and the default of 0 is
            // what they receive. A table holding three stores before Up still holds three
            // afterwards, each with MaxNumberLength 0, until something writes a real value. The
            // name, table and INTEGER type here must stay in step with the Store entry in
            // BuildTargetModel, which declares the same property.
            migrationBuilder.AddColumn<int>(
                name: "MaxNumberLength",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Undoes Up by removing the column, and its values go with it. If a store had
            // MaxNumberLength 8, running Down and then Up again leaves that store at 0, the
            // default Up supplies, not at 8. No type or default is passed here because a dropped
            // column needs neither.
            migrationBuilder.DropColumn(
                name: "MaxNumberLength",
                table: "Stores");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.13");

            // Entities are named by their full type name as a string, so the model is described
            // without touching the entity classes themselves. AllPriceGroups has a single-column
            // key, so a PriceGroup code can appear in at most one row, and inserting a second row
            // with the same code fails on the primary key.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.AllPriceGroup", b =>
                {
                    // The key is a caller-supplied string: nothing marks it as generated, so an
                    // insert must carry a PriceGroup value. HasMaxLength(20) records the limit in
                    // the model next to the TEXT column type.
                    b.Property<string>("PriceGroup")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // IsRequired makes Name a NOT NULL column, so saving an AllPriceGroup whose
                    // Name is null is rejected. The 100-character limit matches the Name and
                    // Description columns of many other entities in this model.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // PricingPriority is a plain int, so it cannot be null; an entity saved
                    // without setting it stores 0.
                    b.Property<int>("PricingPriority")
                        .HasColumnType("INTEGER");

                    // SystemId is a nullable Guid held in a TEXT column, so a row may have none at
                    // all. It is not part of the key and has no index, so a query filtering on it
                    // reads the whole table.
                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    // SystemModifiedAt is a non-nullable DateTime in a TEXT column. A value type
                    // cannot be null, so if code never sets it, the DateTime default value is what
                    // gets written.
                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("PriceGroup");

                    b.ToTable("AllPriceGroups");
                });

            // CardType rows are scoped to a store and a payment method through the three-part key
            // declared below.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CardType", b =>
                {
                    // StoreId is the first key column. No foreign key to Stores is declared for
                    // it, so a CardType row can name a store id that has no Stores row.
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

                    // IsActive is a bool stored in an INTEGER column, as are the other bool
                    // properties in this model; it is non-nullable, and false is stored when it is
                    // left unset.
                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // The key runs StoreId, PaymentMethodCode, Code in that order. The same Code
                    // can recur under another store or payment method, but not twice under one
                    // pair: (S1, M1, C1) and (S2, M1, C1) can both exist, while a second (S1, M1,
                    // C1) is rejected. Because StoreId leads, the key index also serves lookups by
                    // store alone.
                    b.HasKey("StoreId", "PaymentMethodCode", "Code");

                    b.ToTable("CardTypes");
                });

            // CashDiscrepancyReasons hold one row per store and reason code, declared by the
            // two-part key below.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CashDiscrepancyReason", b =>
                {
                    b.Property<string>("StoreId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Code")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // AppliesTo is required but has no HasMaxLength, so the model sets no length
                    // limit on it; Description in this entity is the same.
                    b.Property<string>("AppliesTo")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Blocked is non-nullable, so every reason row holds an explicit true or
                    // false, with false for an unset property.
                    b.Property<bool>("Blocked")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Key (StoreId, Code): a reason code is unique within a store and may repeat
                    // in another store, as (S1, R1) and (S2, R1).
                    b.HasKey("StoreId", "Code");

                    b.ToTable("CashDiscrepancyReasons");
                });

            // CompanyLogos is keyed by a string Id of up to 50 characters. Nothing generates it,
            // so each logo row is identified by a value the caller picks.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.CompanyLogo", b =>
                {
                    b.Property<string>("Id")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // The logo is held as Base64 text with no length limit. Base64 turns every 3
                    // bytes into 4 characters, so a 30,000-byte image takes 40,000 characters in
                    // this column. Loading the entity reads that whole string unless a query
                    // projects other columns.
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
                    // Country codes are keyed by a string of up to 10 characters.
                    // Customer.CountryRegion and ShipToAddress.CountryRegion use the same length,
                    // but no foreign key links them to this table.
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
                    // The customer number is the primary key and is supplied by the caller. EF
                    // does not allow changing a key value on a tracked entity, so giving a
                    // customer a new number means removing the row and adding a new one.
                    b.Property<string>("No")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Address")
                        .HasColumnType("TEXT");

                    // BalanceLcy is decimal(18,2): 18 digits, 2 of them after the point. The
                    // largest value the type declares is 9,999,999,999,999,999.99, and a balance
                    // such as 1234.56 keeps both places.
                    b.Property<decimal>("BalanceLcy")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("City")
                        .HasColumnType("TEXT");

                    // CountryRegion keeps the 10-character length of CountryRegion.Code, but no
                    // foreign key is declared, so a code without a CountryRegions row is not
                    // blocked.
                    b.Property<string>("CountryRegion")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    // The posting-group and price-group codes are optional 20-character strings
                    // with no foreign keys, so each may be null or hold any code.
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

                    // IdempotencyKey is optional here and has neither a length limit nor an index.
                    // RetailTransaction's column of the same name is required and uniquely
                    // indexed, but two customers may carry the same key.
                    b.Property<string>("IdempotencyKey")
                        .HasColumnType("TEXT");

                    b.Property<string>("LocationCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Name is the only required string besides the key. The other strings may be
                    // null, while BalanceLcy and SystemModifiedAt, being value types, always hold
                    // a value.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // PendingOperation is a nullable string with no length limit and no index, so
                    // the model puts no restriction on which values it holds.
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

            // CustomerTemplates are keyed by a caller-supplied Code of up to 20 characters.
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

                    // TaxRegistrationIdMandatory is non-nullable, so every template row stores an
                    // explicit true or false, with false for an unset property.
                    b.Property<bool>("TaxRegistrationIdMandatory")
                        .HasColumnType("INTEGER");

                    b.HasKey("Code");

                    b.ToTable("CustomerTemplates");
                });

            // Denominations are listed per store and payment method, and the amount itself
            // completes the key.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Denomination", b =>
                {
                    b.Property<string>("StoreId")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethodCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    // PayValue is a decimal(18,2) column that also forms the last part of the key,
                    // so two rows of one store and method are told apart by amount.
                    b.Property<decimal>("PayValue")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // PayType is a non-nullable int; a row saved without setting it stores 0.
                    b.Property<int>("PayType")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Key (StoreId, PaymentMethodCode, PayValue) allows one row per amount for a
                    // store and method. A store can list 5.00 and 10.00 under one method, but a
                    // second 10.00 row under the same store and method is rejected even if its
                    // Description differs.
                    b.HasKey("StoreId", "PaymentMethodCode", "PayValue");

                    b.ToTable("Denominations");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Discount", b =>
                {
                    // Discount2Type and Name are both non-generated strings and together form the
                    // key, so a discount is identified by the pair, as (T1, N1).
                    b.Property<string>("Discount2Type")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Amounts is decimal(18,2) and non-nullable, so every discount stores an
                    // amount, 0 when unset.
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

                    // DiscountValue is an int and holds whole numbers only: 15 fits, 15.5 does
                    // not. ThresholdTier.DiscountValue, by contrast, is decimal(18,5).
                    b.Property<int>("DiscountValue")
                        .HasColumnType("INTEGER");

                    // Enddate, ExpirationDate, Startdate and StartingDate are nullable DateTimes
                    // in TEXT columns, so each may be unset independently of the others.
                    b.Property<DateTime?>("Enddate")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("TEXT");

                    // ItemName and Itemno are required, so every discount row names an item even
                    // though the key does not include one.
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

                    // PercentageOff is decimal(18,5), five places after the point. A value like
                    // 12.34567 fits the declared scale, while 12.345678 has one place more than
                    // the type declares.
                    b.Property<decimal>("PercentageOff")
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("Percentageooff")
                        .HasColumnType("decimal(18,5)");

                    // PublishStatus, Status and ValidationPeriodCode are required strings of up to
                    // 20 characters; the model does not restrict which values they hold.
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

                    // ValidationPeriodCode has the same 20-character length as
                    // ValidationPeriod.ValidationPeriodId, but no foreign key is declared between
                    // them.
                    b.Property<string>("ValidationPeriodCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Because the key pairs Discount2Type with Name, one name can be used under
                    // two types, as (T1, N1) and (T2, N1).
                    b.HasKey("Discount2Type", "Name");

                    b.ToTable("Discounts");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.DiscountLinespart", b =>
                {
                    // Discount2Type and DiscountName have the same lengths, 50 and 100, as the
                    // Discount key. No foreign key is declared, though, so deleting a Discount
                    // leaves its lines in place.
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

                    // LineType is a required 20-character string; the model sets no list of
                    // allowed values.
                    b.Property<string>("LineType")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // With this four-part key a discount can have many item lines, and one item
                    // can appear under one discount several times with different Codes, as (T1,
                    // N1, I1, C1) and (T1, N1, I1, C2).
                    b.HasKey("Discount2Type", "DiscountName", "Itemno", "Code");

                    // Itemno is third in the key, so the key index cannot serve a lookup by Itemno
                    // alone. This separate index covers a search for all discount lines of one
                    // item.
                    b.HasIndex("Itemno");

                    b.ToTable("DiscountLinesparts");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
                {
                    // Drawer Ids are caller-supplied strings of up to 20 characters.
                    b.Property<string>("Id")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Amount is decimal(18,2) and non-nullable, so a new drawer stores 0.00 when
                    // it is not set.
                    b.Property<decimal>("Amount")
                        .HasColumnType("decimal(18,2)");

                    b.Property<bool>("Blocked")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Store is an optional foreign key to Stores.Id, configured near the end of
                    // this method. It may be null; a non-null value must match an existing store.
                    b.Property<string>("Store")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The Store index speeds up listing one store's drawers and backs the foreign
                    // key configured below.
                    b.HasIndex("Store");

                    b.ToTable("Drawers");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.IncomeExpenseAccount", b =>
                {
                    // StoreId and ReasonCode form the key and carry no length limit here, unlike
                    // most code columns in this model.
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

                    // Type is a non-nullable int, so an account saved without setting it stores 0.
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    // Key (StoreId, ReasonCode): one account row per reason code in a store, with
                    // the same code allowed again in another store.
                    b.HasKey("StoreId", "ReasonCode");

                    b.ToTable("IncomeExpenseAccounts");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Item", b =>
                {
                    // Items are keyed by a caller-supplied item number of up to 20 characters;
                    // ItemBarcodes references this key.
                    b.Property<string>("No")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // BaseUnitOfMeasure is required and up to 10 characters, the same length as
                    // ItemUnitOfMeasure.Code, but no foreign key connects them.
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

                    // ZaldarexQtyByLocation is a decimal mapped to a TEXT column with no declared
                    // precision or scale. Inventory below declares decimal(18,2).
                    b.Property<decimal>("ZaldarexQtyByLocation")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Inventory")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("ItemCategoryCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // PriceIncludesVat, Blocked and SalesBlocked are separate non-nullable bools,
                    // so each item stores all three flags.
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

                    // TaxRate is decimal(5,2): five digits with two after the point, so the
                    // largest value it declares is 999.99. A rate of 12.5 is stored as 12.50.
                    b.Property<decimal>("TaxRate")
                        .HasColumnType("decimal(5,2)");

                    // UnitPriceExclTax sits next to TaxRate and PriceIncludesVat; the model stores
                    // them side by side and derives none of them from the others.
                    b.Property<decimal>("UnitPriceExclTax")
                        .HasColumnType("decimal(18,2)");

                    b.HasKey("No");

                    // The Description index lets searches and ordering by description use an
                    // index. It is not unique, so two items may share a description.
                    b.HasIndex("Description");

                    b.ToTable("Items");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
                {
                    // ValueGeneratedOnAdd on an int key means the database assigns the Id on
                    // insert. A new ItemBarcode is added with Id 0 and has its real Id after
                    // SaveChanges.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Barcode is required and up to 50 characters, so a barcode row cannot exist
                    // without the code itself.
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

                    // UnitOfMeasure is required and VariantCode optional, so each barcode row
                    // names a unit and may also name a variant.
                    b.Property<string>("UnitOfMeasure")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("VariantCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The Barcode index is not unique, so the same barcode string can be stored on
                    // several rows, and a lookup by barcode can return more than one.
                    b.HasIndex("Barcode");

                    // ItemNo is indexed; it is also the required foreign key to Items configured
                    // below, which cascades deletes.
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

                    // QtyPerUnitOfMeasure is decimal(18,5), so a fractional factor keeps five
                    // places, as 0.08333, and a whole factor such as 12 is stored as 12.00000.
                    b.Property<decimal>("QtyPerUnitOfMeasure")
                        .HasColumnType("decimal(18,5)");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Key (ItemNo, Code): an item has at most one row per unit code. ToTable gives
                    // the table the name ItemUnitsOfMeasure, which differs from the entity name.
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

                    // QtyByLocation is decimal(18,2) here, while Item.ZaldarexQtyByLocation is
                    // stored as TEXT.
                    b.Property<decimal>("QtyByLocation")
                        .HasColumnType("decimal(18,2)");

                    b.Property<bool>("SalesBlocked")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Key (ItemNo, Code): a variant code is unique within an item and may repeat
                    // across items, as (I1, V1) and (I2, V1).
                    b.HasKey("ItemNo", "Code");

                    b.ToTable("ItemVariants");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalDrawerEntry", b =>
                {
                    // The Id is assigned by the database on insert and is the entry's only key;
                    // nothing else in the row needs to be unique.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("Amount")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("Comment")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // CreatedAt is a DateTime, while PostingDate and PostingTime below are strings
                    // of up to 20 characters. The model keeps both forms and derives neither from
                    // the other.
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

                    // IdempotencyKey is required but has no index or unique constraint here, so
                    // the database accepts two entries with the same key.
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

                    // StaffId is a plain int with no declared foreign key to Staff, so it can hold
                    // a number that has no Staff row.
                    b.Property<int>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // SyncedToBC is a non-nullable bool, so a new entry left unset is stored as
                    // false. There is no index on it, so a query for entries with false reads the
                    // whole table.
                    b.Property<bool>("SyncedToBC")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("LocalDrawerEntries");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.LocalSetting", b =>
                {
                    // Key is the string primary key of up to 100 characters, so a setting name has
                    // at most one row. Saving a new entity with an existing key fails, so a stored
                    // setting has to be updated in place.
                    b.Property<string>("Key")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // SystemId here is a non-nullable Guid, unlike the nullable SystemId in most
                    // entities, so every row stores a Guid, the type's default if none is set.
                    b.Property<Guid>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    // Value is required and limited to 1000 characters, so each setting is stored
                    // as text, and code reading it converts it to whatever type it needs.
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

                    // CounterType is an int and forms the second key column next to DeviceId.
                    b.Property<int>("CounterType")
                        .HasColumnType("INTEGER");

                    // BlockCeiling and LastValue are long, stored in INTEGER columns, so a counter
                    // can reach 9,223,372,036,854,775,807 before the type overflows.
                    b.Property<long>("BlockCeiling")
                        .HasColumnType("INTEGER");

                    b.Property<long>("LastValue")
                        .HasColumnType("INTEGER");

                    // Prefix is required and up to 50 characters, so every counter row carries a
                    // prefix value.
                    b.Property<string>("Prefix")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnType("TEXT");

                    // Key (DeviceId, CounterType): device D1 can hold one row for type 0 and
                    // another for type 1, but no second row for a type it already has.
                    b.HasKey("DeviceId", "CounterType");

                    b.ToTable("NumberCounters");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
                {
                    // The database generates the Id; the relationship to the transaction goes
                    // through TransactionNo, not through this key.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AmountApplied, AmountTendered and ChangeGiven are separate decimal(18,2)
                    // columns; the model stores each as given and computes none of them from the
                    // others.
                    b.Property<decimal>("AmountApplied")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("AmountTendered")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("ChangeGiven")
                        .HasColumnType("decimal(18,2)");

                    // ExchangeRate is a decimal in a TEXT column with no declared precision or
                    // scale, unlike the decimal(18,2) amounts around it.
                    b.Property<decimal>("ExchangeRate")
                        .HasColumnType("TEXT");

                    // LineNo is an int outside the key, and nothing in the model makes it unique
                    // within a transaction, so two payment lines of one transaction can share a
                    // LineNo.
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

                    // SystemId is a non-nullable Guid in this entity, so every payment line stores
                    // one.
                    b.Property<Guid>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("TenderDiscount")
                        .HasColumnType("decimal(18,2)");

                    // TransactionNo is the required foreign key to RetailTransactions.No and has
                    // the same 50-character length as that key.
                    b.Property<string>("TransactionNo")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // This index lets a transaction's payments be read without scanning the table,
                    // and it backs the cascading relationship configured below.
                    b.HasIndex("TransactionNo");

                    b.ToTable("PaymentLines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentMethod", b =>
                {
                    // Payment methods are keyed by a caller-supplied Code of up to 20 characters;
                    // QuickCash buttons reference this key.
                    b.Property<string>("Code")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // The AllowFor flags are independent non-nullable bools, so a method can be
                    // allowed for starting amounts and not for closing amounts.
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

                    // BalAccNo, BalAccType, ChangeTenderCode, CommentPromptCaption and
                    // DefaultFunction are required strings, so a method row cannot be saved with
                    // any of them null.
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

                    // MaximumOvertender is decimal(18,2) and non-nullable, while Overtender below
                    // is an int; the model declares no link between the two.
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

                    // SurchargePct is decimal(18,2), so a percentage such as 2.5 is stored as
                    // 2.50.
                    b.Property<decimal>("SurchargePct")
                        .HasColumnType("decimal(18,2)");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // QuickCash.PaymentMethodCode references this Code with a restricting delete,
                    // so deleting a payment method fails while quick-cash buttons still point at
                    // it.
                    b.HasKey("Code");

                    b.ToTable("PaymentMethods");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosAdministration", b =>
                {
                    // PosAdministration rows are keyed by a Code of up to 50 characters supplied
                    // by the caller.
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

                    // The behaviour switches here are non-nullable bools, so each row stores every
                    // switch, with false for any left unset.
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

                    // ReasonCodeNegAdjustment, SalesPostingMethod and SelectedCashPayment are
                    // required strings with no foreign keys, so their values are not checked
                    // against other tables.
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
                    // DeviceId is the caller-supplied key of up to 20 characters; NumberCounter
                    // and RetailTransaction hold device ids of the same length without declaring a
                    // foreign key.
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

                    // StoreId is optional. When it is set it must name an existing store, and that
                    // store cannot be deleted while the device points at it, per the Restrict
                    // relationship below.
                    b.Property<string>("StoreId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("DeviceId");

                    // The StoreId index backs that foreign key and speeds up listing one store's
                    // devices.
                    b.HasIndex("StoreId");

                    b.ToTable("PosDevices");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosUser", b =>
                {
                    // PosUsers are keyed by UserName, up to 50 characters.
                    b.Property<string>("UserName")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // AuthenticationEmail and ContactEmail are optional and allow 250 characters
                    // each.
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
                    // PosUserSetups are keyed by UserId, so a user has at most one setup row.
                    b.Property<string>("UserId")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // ZaldarexPosDeviceId keeps the 20-character length of PosDevice.DeviceId, but
                    // no foreign key is declared.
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
                    // PriceListCode is the first of two key columns, so the key index also serves
                    // lookups of a whole price list.
                    b.Property<string>("PriceListCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>("LineNo")
                        .HasColumnType("INTEGER");

                    // AssetNo is required and indexed below, while AssetType, PriceType and
                    // SourceType are required with no length limit.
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

                    // StartingDate and EndingDate are nullable, so a price row may have either
                    // date unset.
                    b.Property<DateTime?>("EndingDate")
                        .HasColumnType("TEXT");

                    // MinimumQuantity is decimal(18,2), so a fractional minimum such as 2.50 can
                    // be stored.
                    b.Property<decimal>("MinimumQuantity")
                        .HasColumnType("decimal(18,2)");

                    b.Property<bool>("PriceIncludesVat")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PriceType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // SourceNo and Status are optional strings with no length limit.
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

                    // AssetNo is not part of the key, so this index serves a lookup of every price
                    // row for one asset.
                    b.HasIndex("AssetNo");

                    b.ToTable("Prices");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PriceGroupDiscount", b =>
                {
                    // PriceGroup and DiscountName make up the key, with lengths 20 and 100.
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

                    // PricingPriority is a non-nullable int stored on each group-discount pair.
                    b.Property<int>("PricingPriority")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Key (PriceGroup, DiscountName): one row per discount name within a price
                    // group, as (G1, N1) and (G1, N2).
                    b.HasKey("PriceGroup", "DiscountName");

                    b.ToTable("PriceGroupDiscounts");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PriceGroupStore", b =>
                {
                    // PriceGroup and StoreId are both key columns here, each up to 100 characters.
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

                    // PricingPriority is stored per group and store. AllPriceGroup and
                    // PriceGroupDiscount carry their own PricingPriority columns, and the model
                    // does not link the three.
                    b.Property<int>("PricingPriority")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Key (PriceGroup, StoreId): a price group appears once per store, and a store
                    // can appear under several groups.
                    b.HasKey("PriceGroup", "StoreId");

                    b.ToTable("PriceGroupStores");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PricingPriorityRow", b =>
                {
                    // PricingPriorityName is the key, up to 20 characters.
                    b.Property<string>("PricingPriorityName")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // PricingPriority is a non-nullable int, so each named row stores a number, 0
                    // when unset.
                    b.Property<int>("PricingPriority")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("PricingPriorityName");

                    // The table name PricingPriorities is set explicitly, and the null second
                    // argument is the schema, so the table uses the default schema.
                    b.ToTable("PricingPriorities", (string)null);
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
                {
                    // The Id is assigned by the database on insert; buttons have no natural key.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Active is a non-nullable bool, so each button row stores whether it is
                    // active, false when unset.
                    b.Property<bool>("Active")
                        .HasColumnType("INTEGER");

                    // Amount is decimal(18,2); the button stores a fixed amount with two places,
                    // as 20.00.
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

                    // SortOrder is a plain int with no unique constraint, so two buttons can share
                    // the same position.
                    b.Property<int>("SortOrder")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The PaymentMethodCode index backs the required, restricting relationship to
                    // PaymentMethods configured below.
                    b.HasIndex("PaymentMethodCode");

                    // The entity is QuickCash, but ToTable maps it to a table named
                    // QuickCashButtons.
                    b.ToTable("QuickCashButtons");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Reason", b =>
                {
                    // Store is a key column that also carries a database default, so EF marks it
                    // ValueGeneratedOnAdd. When a new Reason leaves Store at the CLR default, EF
                    // omits it from the insert and the database default supplies the value.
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

                    // Purpose and Type are non-nullable ints, so a reason saved without setting
                    // them stores 0 in each.
                    b.Property<int>("Purpose")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    // Key (Store, Code): a reason code is unique per store value and may repeat
                    // under another store.
                    b.HasKey("Store", "Code");

                    b.ToTable("Reasons");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ReconciliationConfig", b =>
                {
                    // No is an int key assigned by the database on insert.
                    b.Property<int>("No")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // BlockCloseOnDiscrepancy, DiscrepancyReasonCodeMandatory,
                    // EnableDayEndReconciliation and OverShortTolerance also appear as columns on
                    // Store; the model keeps both copies and links neither to the other.
                    b.Property<bool>("BlockCloseOnDiscrepancy")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DiscrepancyReasonCodeMandatory")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableDayEndReconciliation")
                        .HasColumnType("INTEGER");

                    // OverShortTolerance is a decimal in a TEXT column, the same mapping the Store
                    // column of this name uses.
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
                    // StoreId is the key, so a store is enrolled at most once; enrolling it again
                    // has to update the existing row.
                    b.Property<string>("StoreId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // StoreName is optional with no length limit; no foreign key ties this table
                    // to Stores.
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
                    // No is a caller-supplied key of up to 50 characters. PaymentLines and
                    // RetailTransactionLines reference it through their TransactionNo columns.
                    b.Property<string>("No")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // AmountExclTax, AmountInclTax and TaxAmount are stored side by side as
                    // decimal(18,2); the model computes none of them from the others.
                    b.Property<decimal>("AmountExclTax")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("AmountInclTax")
                        .HasColumnType("decimal(18,2)");

                    // BcPostedStatus is a non-nullable bool, so every transaction stores it, false
                    // when unset.
                    b.Property<bool>("BcPostedStatus")
                        .HasColumnType("INTEGER");

                    b.Property<string>("BcReceiptNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // BcSyncedAt is nullable. The index on it below lets queries filter or order
                    // on this column without reading every row.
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

                    // DocumentType is a non-nullable int here, while LocalDrawerEntry.DocumentType
                    // is a string.
                    b.Property<int>("DocumentType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Drawer")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // IdempotencyKey is required and uniquely indexed below, so the database holds
                    // at most one transaction per key value.
                    b.Property<string>("IdempotencyKey")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<decimal>("LineDiscountTotal")
                        .HasColumnType("decimal(18,2)");

                    // OriginalReceiptNo is optional and indexed below; it stores a receipt number
                    // of up to 50 characters without a declared foreign key.
                    b.Property<string>("OriginalReceiptNo")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // PaymentDiscountPct is decimal(5,2), at most 999.99, and a value such as 7.5
                    // is stored as 7.50.
                    b.Property<decimal>("PaymentDiscountPct")
                        .HasColumnType("decimal(5,2)");

                    b.Property<int>("PosStatus")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("PostingDateTime")
                        .HasColumnType("TEXT");

                    b.Property<string>("ReceiptEmailAddress")
                        .HasMaxLength(80)
                        .HasColumnType("TEXT");

                    // ReceiptNo is required but has no length limit and no index, so a query
                    // filtering on it reads the whole table.
                    b.Property<string>("ReceiptNo")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // RemintedFromReceiptNo is optional and up to 50 characters, with no index or
                    // foreign key.
                    b.Property<string>("RemintedFromReceiptNo")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // RoundedOff is a non-nullable decimal(18,2) stored alongside the totals; the
                    // model does not derive it.
                    b.Property<decimal>("RoundedOff")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("SalesPersonCode")
                        .HasColumnType("TEXT");

                    b.Property<string>("ShiftId")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // StaffId is a non-nullable int with no declared foreign key, so it can hold a
                    // number that has no Staff row.
                    b.Property<int>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // SystemId is a non-nullable Guid in this entity, so every transaction stores
                    // one.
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

                    // TransactionDiscountOverrideStaffId is a nullable int, so a transaction
                    // without an override stores null rather than 0.
                    b.Property<int?>("TransactionDiscountOverrideStaffId")
                        .HasColumnType("INTEGER");

                    // TransactionDiscountReasonCode is optional and up to 20 characters, with no
                    // foreign key to any reason table.
                    b.Property<string>("TransactionDiscountReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("No");

                    // Non-unique index on BcSyncedAt; many transactions can share the same value,
                    // including null.
                    b.HasIndex("BcSyncedAt");

                    // The unique index turns a second insert with an existing IdempotencyKey into
                    // a constraint violation, so saving the same transaction twice fails instead
                    // of adding a second row.
                    b.HasIndex("IdempotencyKey")
                        .IsUnique();

                    // Indexing OriginalReceiptNo lets a lookup of every transaction that names one
                    // original receipt avoid a full scan.
                    b.HasIndex("OriginalReceiptNo");

                    b.ToTable("RetailTransactions");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
                {
                    // The database-generated Id is the line's key, so the line's identity does not
                    // depend on LineNo.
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

                    // LineAmountExclTax, LineAmountInclTax, LineDiscountAmount and TaxAmount are
                    // stored as given in decimal(18,2); the model computes none of them from the
                    // others.
                    b.Property<decimal>("LineAmountExclTax")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("LineAmountInclTax")
                        .HasColumnType("decimal(18,2)");

                    b.Property<decimal>("LineDiscountAmount")
                        .HasColumnType("decimal(18,2)");

                    // LineDiscountOverrideStaffId is a nullable int, null for a line without an
                    // override.
                    b.Property<int?>("LineDiscountOverrideStaffId")
                        .HasColumnType("INTEGER");

                    // LineDiscountPct is decimal(5,2), at most 999.99, stored with two places.
                    b.Property<decimal>("LineDiscountPct")
                        .HasColumnType("decimal(5,2)");

                    b.Property<string>("LineDiscountReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // LineNo is a plain int with no unique constraint, so two lines of one
                    // transaction can share a LineNo.
                    b.Property<int>("LineNo")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LineStatus")
                        .HasColumnType("INTEGER");

                    // OriginalLineNo is a nullable int, so a line can store no original line
                    // number.
                    b.Property<int?>("OriginalLineNo")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PosStatus")
                        .HasColumnType("INTEGER");

                    // Quantity is decimal(18,2), so a quantity such as 1.25 keeps two places; the
                    // model does not exclude negative values.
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

                    // TransactionNo is the required foreign key to RetailTransactions.No, with the
                    // same 50-character length as that key.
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

                    // VoidReasonCode and VoidReasonComment are optional, while Voided is a
                    // non-nullable bool, so a line stores a voided flag whether or not any reason
                    // is given.
                    b.Property<string>("VoidReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("VoidReasonComment")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<bool>("Voided")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // This index lets a transaction's lines be read without a full scan and backs
                    // the cascading relationship configured below.
                    b.HasIndex("TransactionNo");

                    b.ToTable("RetailTransactionLines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesPerson", b =>
                {
                    // Code is the key and has no length limit in this entity.
                    b.Property<string>("Code")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Blocked")
                        .HasColumnType("INTEGER");

                    // CommissionPct is a decimal in a TEXT column with no declared precision or
                    // scale.
                    b.Property<decimal>("CommissionPct")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Store is an optional string without a foreign key, so a salesperson may have
                    // no store.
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
                    // ProfileId is the caller-supplied key of up to 20 characters.
                    b.Property<string>("ProfileId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Drawer is required and up to 20 characters, with no foreign key to Drawers.
                    b.Property<string>("Drawer")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // EmailReceipt and PrintSlipAutomatically are non-nullable bools, stored as
                    // false when unset.
                    b.Property<bool>("EmailReceipt")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PrintSlipAutomatically")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SlipPrintingMethod")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Store is required and is the foreign key to Stores configured below with
                    // Restrict, so a store with sales profiles cannot be deleted.
                    b.Property<string>("Store")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("ProfileId");

                    // The Store index backs that foreign key and speeds up listing one store's
                    // profiles.
                    b.HasIndex("Store");

                    b.ToTable("SalesProfiles");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SecurityRule", b =>
                {
                    // SecurityOperation is the whole key, up to 50 characters.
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

                    // Because SecurityOperation alone is the key, each operation has one row and
                    // so one SecurityRole; a second role for the same operation cannot be added as
                    // another row.
                    b.HasKey("SecurityOperation");

                    b.ToTable("SecurityRules");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SenderLog", b =>
                {
                    // A database-generated Id keys each log row, so repeated attempts for the same
                    // client key are stored as separate rows.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AssignedReceiptNo is optional and up to 20 characters, while LocalReceiptNo
                    // is required and up to 50, so every log row names a local receipt even when
                    // no assigned number exists.
                    b.Property<string>("AssignedReceiptNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // AttemptUtc is a non-nullable DateTime stored as TEXT.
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

                    // ErrorText allows 500 characters and may be null.
                    b.Property<string>("ErrorText")
                        .HasMaxLength(500)
                        .HasColumnType("TEXT");

                    // HttpStatus is a nullable int, so a row can store no status code at all, null
                    // rather than 0.
                    b.Property<int?>("HttpStatus")
                        .HasColumnType("INTEGER");

                    // Lane and Outcome are required 20-character strings; the model does not
                    // restrict which values they hold.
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

                    // RequestPayload has no length limit and may be null, so a whole request body
                    // can be stored in one row.
                    b.Property<string>("RequestPayload")
                        .HasColumnType("TEXT");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The ClientKey index is not unique, so several attempts with one client key
                    // are allowed, and a lookup by key returns all of them.
                    b.HasIndex("ClientKey");

                    b.ToTable("SenderLogs");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
                {
                    // ShiftId is a caller-supplied key of up to 50 characters.
                    b.Property<string>("ShiftId")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // BcShiftCode is optional and up to 20 characters.
                    b.Property<string>("BcShiftCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // ClosingAmount is a nullable decimal(18,2), so a shift can store no closing
                    // amount, null rather than 0.00, while StartingAmount is non-nullable.
                    b.Property<decimal?>("ClosingAmount")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("DeviceId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("DiscrepancyReasonCode")
                        .HasColumnType("TEXT");

                    // EndDateTime is nullable, while StartDateTime is not, so every shift stores a
                    // start and may lack an end.
                    b.Property<DateTime?>("EndDateTime")
                        .HasColumnType("TEXT");

                    // IdempotencyKey is required but has no index here, so the database does not
                    // enforce uniqueness for shifts.
                    b.Property<string>("IdempotencyKey")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("OwnerUserName")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // StaffId is the required foreign key to Staff.Id configured below with
                    // Restrict, so a staff member with shifts cannot be deleted.
                    b.Property<int>("StaffId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("StartDateTime")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("StartingAmount")
                        .HasColumnType("decimal(18,2)");

                    // Status is a non-nullable int, stored as 0 when unset.
                    b.Property<int>("Status")
                        .HasColumnType("INTEGER");

                    // StoreId is required and is the foreign key to Stores, also with Restrict.
                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("ShiftId");

                    // The StoreId index backs the store foreign key and speeds up listing one
                    // store's shifts.
                    b.HasIndex("StoreId");

                    // Composite index with StaffId first, then Status. A query filtering on both,
                    // or on StaffId alone, can use it; one filtering on Status alone cannot.
                    b.HasIndex("StaffId", "Status");

                    b.ToTable("Shifts");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
                {
                    // A Guid key with ValueGeneratedOnAdd: EF creates the Guid when a
                    // ShiftReconciliation is added with an unset Id, so the value exists before
                    // SaveChanges.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // BusinessDate and ClosedDateTime are non-nullable DateTimes stored as TEXT.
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

                    // ShiftId is a required string with no declared foreign key to Shifts, so a
                    // reconciliation can name a shift id that has no Shifts row.
                    b.Property<string>("ShiftId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("StaffId")
                        .HasColumnType("INTEGER");

                    // Status is a required string here, while Shift.Status is an int.
                    b.Property<string>("Status")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("StoreId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // TotalVariance is a decimal in a TEXT column, stored as given rather than
                    // computed from the lines.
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

                    // DeclaredAmount, ExpectedAmount and Variance are each decimals in TEXT
                    // columns; the model stores Variance and does not compute it from the other
                    // two.
                    b.Property<decimal>("DeclaredAmount")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("ExpectedAmount")
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethodCode")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // ShiftReconciliationId is the required foreign key to the parent
                    // reconciliation, with cascading deletes configured below.
                    b.Property<Guid>("ShiftReconciliationId")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Variance")
                        .HasColumnType("TEXT");

                    b.Property<string>("VarianceReasonCode")
                        .HasColumnType("TEXT");

                    // WithinTolerance is a stored bool, not derived by the model from Variance.
                    b.Property<bool>("WithinTolerance")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // This index backs the foreign key and lets a reconciliation's lines be read
                    // without a full scan.
                    b.HasIndex("ShiftReconciliationId");

                    b.ToTable("ShiftReconciliationLines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShipToAddress", b =>
                {
                    // A database-generated Id is the key; the customer and code pair is kept
                    // unique by a separate index below.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Address")
                        .HasColumnType("TEXT");

                    b.Property<string>("City")
                        .HasColumnType("TEXT");

                    // Code is required and up to 10 characters.
                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    b.Property<string>("CountryRegion")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    // CustomerNo is required and up to 20 characters, the length of Customer.No,
                    // but no foreign key is declared.
                    b.Property<string>("CustomerNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // IdempotencyKey and PendingOperation are optional strings with no length
                    // limit or index, the same mapping Customer uses.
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

                    // This entity has SystemId but no SystemModifiedAt column, unlike Customer.
                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Non-unique index on CustomerNo for listing one customer's addresses.
                    b.HasIndex("CustomerNo");

                    // The unique (CustomerNo, Code) index lets a code appear once per customer:
                    // (A1, X) and (A2, X) can both exist, while a second (A1, X) is rejected.
                    b.HasIndex("CustomerNo", "Code")
                        .IsUnique();

                    b.ToTable("ShipToAddresses");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
                {
                    // Staff Id is a database-generated int; Shift.StaffId and
                    // SuspendedSale.StaffNavigationId reference it.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // The CanApprove flags are independent non-nullable bools, so a staff member
                    // can be allowed one approval and not another.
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

                    // Drawer and SalesProfile are required strings with no declared foreign keys,
                    // so they are not checked against Drawers or SalesProfiles.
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

                    // Role and Status are non-nullable ints, stored as 0 when unset.
                    b.Property<int>("Role")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SalesProfile")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>("Status")
                        .HasColumnType("INTEGER");

                    // Store is required and is the foreign key to Stores configured below with
                    // Restrict.
                    b.Property<string>("Store")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The Store index backs that foreign key and speeds up listing one store's
                    // staff.
                    b.HasIndex("Store");

                    b.ToTable("Staff");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Store", b =>
                {
                    // Id is the store's caller-supplied key of up to 20 characters. Drawer,
                    // PosDevice, SalesProfile, Shift, Staff and SuspendedSale reference it through
                    // the relationships at the end of this method.
                    b.Property<string>("Id")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Address")
                        .IsRequired()
                        .HasMaxLength(200)
                        .HasColumnType("TEXT");

                    // BlockCloseOnDiscrepancy, DiscrepancyReasonCodeMandatory and
                    // EnableDayEndReconciliation are per-store non-nullable bools, stored as false
                    // when unset.
                    b.Property<bool>("BlockCloseOnDiscrepancy")
                        .HasColumnType("INTEGER");

                    b.Property<string>("City")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // CountAtCloseOut and CountAtStart are stored per store as non-nullable bools.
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

                    // FooterNote is required with no length limit.
                    b.Property<string>("FooterNote")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("LocationCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // This is the column Up adds. The model declares no default for it; the
                    // default of 0 exists only in the AddColumn call, where it fills rows that
                    // were already present.
                    b.Property<int>("MaxNumberLength")
                        .HasColumnType("INTEGER");

                    // MaxReturnAmount is a nullable decimal(18,2), so a store may store no amount,
                    // null rather than 0.00.
                    b.Property<decimal?>("MaxReturnAmount")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // OverShortTolerance is a decimal in a TEXT column with no declared precision
                    // or scale.
                    b.Property<decimal>("OverShortTolerance")
                        .HasColumnType("TEXT");

                    // PosCashAccount is optional with no length limit.
                    b.Property<string>("PosCashAccount")
                        .HasColumnType("TEXT");

                    b.Property<string>("PosCustomerProfile")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // ReceiptDateFormat and ReceiptTimeFormat are required strings without a
                    // length limit; the model does not check their content.
                    b.Property<string>("ReceiptDateFormat")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // ReceiptNos is required and up to 20 characters, while ReturnReceiptNos and
                    // SuspendedSalesNos are required with no length limit.
                    b.Property<string>("ReceiptNos")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("ReceiptTimeFormat")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // ReturnPeriodDays is a nullable int, so a store can store no period, null
                    // rather than 0.
                    b.Property<int?>("ReturnPeriodDays")
                        .HasColumnType("INTEGER");

                    // ReturnReceiptLastValue, SalesReceiptLastValue and SuspendedSalesLastValue
                    // are long, so each can reach 9,223,372,036,854,775,807; the matching sequence
                    // lengths are separate ints.
                    b.Property<long>("ReturnReceiptLastValue")
                        .HasColumnType("INTEGER");

                    // The NoSequenceLength columns are non-nullable ints, stored as 0 when unset.
                    b.Property<int>("ReturnReceiptNoSequenceLength")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ReturnReceiptNos")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<long>("SalesReceiptLastValue")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SalesReceiptNoSequenceLength")
                        .HasColumnType("INTEGER");

                    // StaffId is a non-nullable int on the store with no declared foreign key.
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

                    // TillReceiptNoFormat, TillShiftNoFormat and TillTransactionNoFormat allow 50
                    // characters, while TillReturnReceiptNoFormat and TillSuspendNoFormat are
                    // required with no length limit.
                    b.Property<string>("TillReceiptNoFormat")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("TillReturnReceiptNoFormat")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // TillSequenceLength is a non-nullable int next to the till format strings.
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

                    // UnitOfMeasure is a bool on Store, stored as INTEGER, though columns of this
                    // name on other entities are strings.
                    b.Property<bool>("UnitOfMeasure")
                        .HasColumnType("INTEGER");

                    // Zip, State, City and Address are required, so a store cannot be saved with
                    // any of them null.
                    b.Property<string>("Zip")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Stores");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreFulfillmentLocation", b =>
                {
                    // StoreId and LocationCode form the key, up to 20 and 10 characters.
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

                    // Key (StoreId, LocationCode): a location is listed once per store and may be
                    // listed for several stores.
                    b.HasKey("StoreId", "LocationCode");

                    b.ToTable("StoreFulfillmentLocations");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.StoreMultiCurrency", b =>
                {
                    // StoreId and ToCurrency form the key and have no length limit here.
                    b.Property<string>("StoreId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ToCurrency")
                        .HasColumnType("TEXT");

                    // ExchangeRate is a decimal in a TEXT column, while ExchangeRateAmount and
                    // ExchangeRateLcy are decimal(18,5).
                    b.Property<decimal>("ExchangeRate")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("ExchangeRateAmount")
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("ExchangeRateLcy")
                        .HasColumnType("decimal(18,5)");

                    // FromCurrency is required but not part of the key.
                    b.Property<string>("FromCurrency")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Key (StoreId, ToCurrency): a store has one row per target currency whatever
                    // its FromCurrency, so (S1, C2) can exist once even if two rows would differ
                    // only in FromCurrency.
                    b.HasKey("StoreId", "ToCurrency");

                    b.ToTable("StoreMultiCurrencies");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.StorePaymentMethod", b =>
                {
                    // StoreId and PaymentMethodCode form the key; no foreign key to Stores or
                    // PaymentMethods is declared for this entity.
                    b.Property<string>("StoreId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("PaymentMethodCode")
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    // The AllowFor flags repeat those on PaymentMethod, and AllowForTenderDiscount
                    // exists only here; each is a non-nullable bool stored per store and method.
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

                    // CountingDiffGLAccount, SurchargeGLAccount and SurchargeItem are required
                    // 20-character strings, so they must be non-null for every store-method row.
                    b.Property<string>("CountingDiffGLAccount")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<bool>("CountingRequired")
                        .HasColumnType("INTEGER");

                    // Currency is optional here and up to 10 characters, while
                    // PaymentMethod.Currency is required with no limit.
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

                    // SurchargePct is decimal(18,2), so a surcharge of 1.5 is stored as 1.50.
                    b.Property<decimal>("SurchargePct")
                        .HasColumnType("decimal(18,2)");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Key (StoreId, PaymentMethodCode): a payment method is configured once per
                    // store, as (S1, M1) and (S2, M1).
                    b.HasKey("StoreId", "PaymentMethodCode");

                    // PaymentMethodCode is second in the key, so this separate index is what
                    // serves lookups of one method across all stores.
                    b.HasIndex("PaymentMethodCode");

                    b.HasIndex("StoreId");

                    // The null second argument to ToTable is the schema, so StorePaymentMethods
                    // uses the default schema.
                    b.ToTable("StorePaymentMethods", (string)null);
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    // SuspendId is a caller-supplied key of up to 50 characters;
                    // SuspendedSaleLines reference it.
                    b.Property<string>("SuspendId")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    // AmountInclTax and LineCount are stored on the header; the model does not
                    // compute them from the lines.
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

                    // ExpiresAt is a non-nullable DateTime, and the index on it below lets a query
                    // for expired sales avoid reading every row.
                    b.Property<DateTime>("ExpiresAt")
                        .HasColumnType("TEXT");

                    // IdempotencyKey is required and has a unique index below, so the database
                    // stores at most one suspended sale per key.
                    b.Property<string>("IdempotencyKey")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<int>("LineCount")
                        .HasColumnType("INTEGER");

                    // OriginalDeviceId and OriginalStaffId are required, with no declared foreign
                    // keys.
                    b.Property<string>("OriginalDeviceId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>("OriginalStaffId")
                        .HasColumnType("INTEGER");

                    // PushedToRemote has a database default of false and is marked
                    // ValueGeneratedOnAdd. A new row left at false and one set explicitly to false
                    // end up with the same stored value.
                    b.Property<bool>("PushedToRemote")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    // RecalledAt and RecalledByStaffId are nullable, so a sale that was never
                    // recalled stores null in both.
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

                    // StaffNavigationId is a nullable int that serves as the optional foreign key
                    // to Staff configured below.
                    b.Property<int?>("StaffNavigationId")
                        .HasColumnType("INTEGER");

                    // Status is a non-nullable int, stored as 0 when unset, and it is the second
                    // column of the composite index below.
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

                    // TransactionDiscountPct is decimal(5,2), at most 999.99, and is stored next
                    // to TransactionDiscountAmount rather than derived from it.
                    b.Property<decimal>("TransactionDiscountPct")
                        .HasColumnType("decimal(5,2)");

                    b.Property<string>("TransactionDiscountReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("SuspendId");

                    // Non-unique index on ExpiresAt; several sales can share an expiry time.
                    b.HasIndex("ExpiresAt");

                    // The unique index rejects a second suspended sale with an existing
                    // IdempotencyKey.
                    b.HasIndex("IdempotencyKey")
                        .IsUnique();

                    // This index backs the optional Staff foreign key.
                    b.HasIndex("StaffNavigationId");

                    // Composite index with StoreId first, then Status, so a query for one store's
                    // sales in one status can use it, and so can one for a store alone.
                    b.HasIndex("StoreId", "Status");

                    b.ToTable("SuspendedSales");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSaleLine", b =>
                {
                    // A database-generated Id keys each line; LineNo is a separate int without a
                    // uniqueness rule.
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

                    // LineDiscountAmount and LineDiscountPct are stored per line, as decimal(18,2)
                    // and decimal(5,2).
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

                    // QtyPerUom is decimal(18,5), so a factor such as 0.5 is stored as 0.50000.
                    b.Property<decimal>("QtyPerUom")
                        .HasColumnType("decimal(18,5)");

                    b.Property<decimal>("Quantity")
                        .HasColumnType("decimal(18,2)");

                    // SuspendId is the required foreign key to SuspendedSales, with cascading
                    // deletes configured below.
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

                    // UomPriceBasis is a nullable decimal(18,2), so a line may store no basis,
                    // null rather than 0.00.
                    b.Property<decimal?>("UomPriceBasis")
                        .HasColumnType("decimal(18,2)");

                    b.Property<string>("VariantCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // This index backs the foreign key and lets a suspended sale's lines be read
                    // without a full scan.
                    b.HasIndex("SuspendId");

                    b.ToTable("SuspendedSaleLines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SyncState", b =>
                {
                    // EntityName is the key, so there is one state row per entity name.
                    b.Property<string>("EntityName")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // LastCursor is optional and up to 100 characters.
                    b.Property<string>("LastCursor")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // LastError is optional and allows 2000 characters.
                    b.Property<string>("LastError")
                        .HasMaxLength(2000)
                        .HasColumnType("TEXT");

                    // LastRunUtc and LastSuccessUtc are nullable, so a row can store neither time
                    // yet.
                    b.Property<DateTime?>("LastRunUtc")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LastSuccessUtc")
                        .HasColumnType("TEXT");

                    // Status is a non-nullable int, stored as 0 when unset.
                    b.Property<int>("Status")
                        .HasColumnType("INTEGER");

                    b.HasKey("EntityName");

                    b.ToTable("SyncStates");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ThresholdTier", b =>
                {
                    // Id is an int in a composite key without ValueGeneratedOnAdd, so the caller
                    // has to supply it; no value is generated on insert.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DiscountName")
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Amount is an int here, while DiscountValue below is decimal(18,5).
                    b.Property<int>("Amount")
                        .HasColumnType("INTEGER");

                    // CalculationType is a required 20-character string.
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

                    // Key (Id, DiscountName): tier numbers restart per discount, so (1, N1) and
                    // (1, N2) can both exist.
                    b.HasKey("Id", "DiscountName");

                    b.ToTable("ThresholdTiers");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.TransferOrder", b =>
                {
                    // No is the caller-supplied key of up to 20 characters.
                    b.Property<string>("No")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // AssignedUserId, ExternalDocumentNo, InTransitCode, LastReceiptNo,
                    // LastShipmentNo and Status are all required, so a transfer order row cannot
                    // be saved with any of them null.
                    b.Property<string>("AssignedUserId")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<bool>("DirectTransfer")
                        .HasColumnType("INTEGER");

                    // ExternalDocumentNo is limited to 35 characters.
                    b.Property<string>("ExternalDocumentNo")
                        .IsRequired()
                        .HasMaxLength(35)
                        .HasColumnType("TEXT");

                    // Id is a non-nullable int outside the key, not generated, so it stores 0
                    // unless set.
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

                    // PostingDate, ReceiptDate and ShipmentDate are nullable and may each be
                    // unset.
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

                    // Non-unique index on TransferFromCode for finding orders that leave one
                    // location.
                    b.HasIndex("TransferFromCode");

                    // Non-unique index on TransferToCode for finding orders that arrive at one
                    // location.
                    b.HasIndex("TransferToCode");

                    b.ToTable("TransferOrders");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.TransferOrderLine", b =>
                {
                    // DocumentNo is up to 20 characters, matching TransferOrder.No, but no foreign
                    // key is declared between them.
                    b.Property<string>("DocumentNo")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<int>("LineNo")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    // Id is a non-nullable int outside the key and is not generated.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ItemNo")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // The quantity columns are decimal(18,5) and stored independently; the model
                    // does not compute OutstandingQuantity from the others.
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

                    // VariantCode is required here, while on ItemBarcode and RetailTransactionLine
                    // it is optional.
                    b.Property<string>("VariantCode")
                        .IsRequired()
                        .HasMaxLength(10)
                        .HasColumnType("TEXT");

                    // Key (DocumentNo, LineNo): line numbers are unique within one transfer
                    // document.
                    b.HasKey("DocumentNo", "LineNo");

                    b.HasIndex("DocumentNo");

                    b.ToTable("TransferOrderLines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.UserStaffLink", b =>
                {
                    // UserId and StaffCode make up the key.
                    b.Property<string>("UserId")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<int>("StaffCode")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("SystemId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("SystemModifiedAt")
                        .HasColumnType("TEXT");

                    // Key (UserId, StaffCode): a user can link to several staff codes and a staff
                    // code to several users, but a given pair is stored once.
                    b.HasKey("UserId", "StaffCode");

                    b.ToTable("UserStaffLinks");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ValidationListEntry", b =>
                {
                    // ValidationPeriodId is the whole key, up to 20 characters.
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
                    // ValidationPeriodId is the key, with the same length as
                    // Discount.ValidationPeriodCode.
                    b.Property<string>("ValidationPeriodId")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("EndDate")
                        .HasColumnType("TEXT");

                    // EndTime and StartTime are required strings of up to 20 characters, while
                    // EndDate and StartDate are nullable DateTimes.
                    b.Property<string>("EndTime")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // Each weekday is a separate non-nullable bool, so a period stores all seven
                    // flags, false for any left unset.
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

                    // ValidityPeriod is a required string of up to 50 characters.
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
                    // VatBusPostingGroup and VatProdPostingGroup form the key, each up to 20
                    // characters.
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

                    // VatCalculationType and VatIdentifier are optional strings.
                    b.Property<string>("VatCalculationType")
                        .HasMaxLength(50)
                        .HasColumnType("TEXT");

                    b.Property<string>("VatIdentifier")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    // VatPct is decimal(5,2), at most 999.99, so a rate of 20 is stored as 20.00.
                    b.Property<decimal>("VatPct")
                        .HasColumnType("decimal(5,2)");

                    // Key (VatBusPostingGroup, VatProdPostingGroup): one VAT row per business and
                    // product group pair.
                    b.HasKey("VatBusPostingGroup", "VatProdPostingGroup");

                    b.ToTable("VatSetups");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.VoidedTransaction", b =>
                {
                    // A database-generated Id keys each voided transaction.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("AmountInclTax")
                        .HasColumnType("decimal(18,2)");

                    // ItemCount and AmountInclTax are stored as given for the voided transaction.
                    b.Property<int>("ItemCount")
                        .HasColumnType("INTEGER");

                    // ReasonCode and ReasonComment are optional, up to 20 and 250 characters.
                    b.Property<string>("ReasonCode")
                        .HasMaxLength(20)
                        .HasColumnType("TEXT");

                    b.Property<string>("ReasonComment")
                        .HasMaxLength(250)
                        .HasColumnType("TEXT");

                    // ShiftId is required with no declared foreign key to Shifts, and it is
                    // indexed below.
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

                    // This index lets the voided transactions of one shift be listed without a
                    // full scan.
                    b.HasIndex("ShiftId");

                    b.ToTable("VoidedTransactions");
                });

            // The relationship blocks come after all property blocks and reopen entities declared
            // above, adding foreign keys and navigations to them.
            modelBuilder.Entity("BRARATIA.App.Data.Entities.Drawer", b =>
                {
                    // Optional many-to-one from Drawer to Store through Drawer.Store. Restrict
                    // means EF does not delete or null out drawers when their store is deleted, so
                    // that delete fails while any drawer still references the store.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ItemBarcode", b =>
                {
                    // Required many-to-one from ItemBarcode to Item through ItemNo. Cascade means
                    // deleting an item also deletes its barcode rows. Other tables that hold item
                    // numbers, such as RetailTransactionLines, declare no foreign key to Items and
                    // are left as they are.
                    b.HasOne("BRARATIA.App.Data.Entities.Item", "ItemNavigation")
                        .WithMany()
                        .HasForeignKey("ItemNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ItemNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PaymentLine", b =>
                {
                    // Required relationship from PaymentLine to RetailTransaction, with Payments
                    // as the collection on the transaction side. Cascade deletes a transaction's
                    // payments with it: a transaction with 2 payments and 3 lines removes 6 rows
                    // in all, counting the lines' own cascade below.
                    b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                        .WithMany("Payments")
                        .HasForeignKey("TransactionNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransactionNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.PosDevice", b =>
                {
                    // Optional relationship from PosDevice to Store through StoreId, with
                    // Restrict. A device with a null StoreId does not hold its store, but any
                    // device naming the store stops the store from being deleted.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("StoreId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.QuickCash", b =>
                {
                    // Required relationship from QuickCash to PaymentMethod through
                    // PaymentMethodCode, with Restrict, so a payment method cannot be deleted
                    // while buttons reference it.
                    b.HasOne("BRARATIA.App.Data.Entities.PaymentMethod", "PaymentMethodNavigation")
                        .WithMany()
                        .HasForeignKey("PaymentMethodCode")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("PaymentMethodNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransactionLine", b =>
                {
                    // Required relationship from RetailTransactionLine to RetailTransaction, with
                    // Lines as the collection on the transaction side; cascade removes the lines
                    // when the transaction is deleted.
                    b.HasOne("BRARATIA.App.Data.Entities.RetailTransaction", "TransactionNavigation")
                        .WithMany("Lines")
                        .HasForeignKey("TransactionNo")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("TransactionNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SalesProfile", b =>
                {
                    // Required relationship from SalesProfile to Store through Store, with
                    // Restrict, so a profile must name an existing store and blocks that store's
                    // deletion.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Shift", b =>
                {
                    // Required relationship from Shift to Staff through StaffId, with Restrict, so
                    // deleting a staff member fails while any shift references them.
                    b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                        .WithMany()
                        .HasForeignKey("StaffId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    // Required relationship from Shift to Store through StoreId, also with
                    // Restrict, so a store with shifts cannot be deleted.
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
                    // Required relationship from ShiftReconciliationLine to ShiftReconciliation,
                    // with Lines as the parent collection; cascade removes the lines with their
                    // reconciliation.
                    b.HasOne("BRARATIA.App.Data.Entities.ShiftReconciliation", "ShiftReconciliation")
                        .WithMany("Lines")
                        .HasForeignKey("ShiftReconciliationId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("ShiftReconciliation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.Staff", b =>
                {
                    // Required relationship from Staff to Store through Store, with Restrict, so a
                    // store with staff cannot be deleted.
                    b.HasOne("BRARATIA.App.Data.Entities.Store", "StoreNavigation")
                        .WithMany()
                        .HasForeignKey("Store")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("StoreNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    // Optional relationship from SuspendedSale to Staff through StaffNavigationId.
                    // No OnDelete is given, so EF's default for optional relationships applies:
                    // deleting a loaded Staff sets StaffNavigationId to null on the suspended
                    // sales it tracks.
                    b.HasOne("BRARATIA.App.Data.Entities.Staff", "StaffNavigation")
                        .WithMany()
                        .HasForeignKey("StaffNavigationId");

                    // Required relationship from SuspendedSale to Store through StoreId, with
                    // Cascade. A store delete that gets past the restricting relationships above
                    // also removes its suspended sales, and through the rule below, their lines.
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
                    // Required relationship from SuspendedSaleLine to SuspendedSale through
                    // SuspendId, with Lines as the parent collection; cascade removes the lines
                    // with their sale.
                    b.HasOne("BRARATIA.App.Data.Entities.SuspendedSale", "SuspendedSaleNavigation")
                        .WithMany("Lines")
                        .HasForeignKey("SuspendId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SuspendedSaleNavigation");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.RetailTransaction", b =>
                {
                    // Declares the Lines and Payments collection navigations on RetailTransaction,
                    // the inverse sides of the two cascading relationships configured above.
                    b.Navigation("Lines");

                    b.Navigation("Payments");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.ShiftReconciliation", b =>
                {
                    // Declares the Lines collection on ShiftReconciliation, the inverse of its
                    // lines' cascading relationship.
                    b.Navigation("Lines");
                });

            modelBuilder.Entity("BRARATIA.App.Data.Entities.SuspendedSale", b =>
                {
                    // Declares the Lines collection on SuspendedSale, the inverse of the
                    // SuspendedSaleLine relationship.
                    b.Navigation("Lines");
                });
#pragma warning restore 612, 618
        }
    }
}
