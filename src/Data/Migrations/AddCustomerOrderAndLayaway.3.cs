/*
 * Creates and removes the schema for customers, their loyalty point ledger, customer orders with
 * line items, item modifiers, payments and a status history, plus per-customer special prices. Up
 * builds eight tables, each keyed by a string Id of at most 36 characters, and then adds lookup
 * and uniqueness indexes. Tables point at each other only through plain id columns such as
 * CustomerId or CustomerOrderId, and no foreign key constraints are declared. Down drops the same
 * eight tables, so applying Up and then Down leaves none of them behind.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations;

[DbContext(typeof(BraratiaDbContext))]
[Migration("20260930055012_AddCustomerOrderAndLayaway")]
public partial class AddCustomerOrderAndLayaway : Migration
{
    /// <summary>
    /// Every table here declares only a primary key, so creation order carries no constraint
    /// dependency. CreatedAt gets a database default of datetime('now') only in Customers,
    /// CustomerLoyaltyLedger and CustomerSpecialPricing. In the order tables CreatedAt is non-null
    /// with no default, so any insert must supply it. Money columns are declared two ways: as
    /// decimal(18,2), or as TEXT with precision 18 and scale 2. Quantity columns use scale 3 to
    /// allow fractional amounts.
    /// </summary>
    protected override void Up(MigrationBuilder mb)
    {
        // Customers
        mb.CreateTable("Customers", c => new
        {
            Id = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            FirstName = c.Column<string>(maxLength: 100, nullable: false),
            LastName = c.Column<string>(maxLength: 100, nullable: false),
            PhoneNumber = c.Column<string>(maxLength: 15, nullable: true),
            Email = c.Column<string>(maxLength: 200, nullable: true),
            Tier = c.Column<string>(maxLength: 20, nullable: false, defaultValue: "Regular"),
            LoyaltyPoints = c.Column<decimal>(type: "decimal(18,2)", nullable: false, defaultValue: 0m),
            TotalSpentLifetime = c.Column<decimal>(type: "decimal(18,2)", nullable: false, defaultValue: 0m),
            TotalVisits = c.Column<int>(nullable: false, defaultValue: 0),
            CreatedAt = c.Column<DateTime>(nullable: false, defaultValueSql: "datetime('now')"),
            LastSeenAt = c.Column<DateTime>(nullable: true),
            IsActive = c.Column<bool>(nullable: false, defaultValue: true)
        }, constraints: tb => tb.PrimaryKey("PK_Customers", x => x.Id));

        // CustomerLoyaltyLedger
        mb.CreateTable("CustomerLoyaltyLedger", c => new
        {
            Id = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            CustomerId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            OrderId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: true),
            EntryType = c.Column<string>(maxLength: 20, nullable: false),
            PointsDelta = c.Column<decimal>(type: "decimal(18,2)", nullable: false),
            BalanceAfter = c.Column<decimal>(type: "decimal(18,2)", nullable: false),
            Note = c.Column<string>(maxLength: 200, nullable: true),
            CreatedAt = c.Column<DateTime>(nullable: false, defaultValueSql: "datetime('now')")
        }, constraints: tb => tb.PrimaryKey("PK_CustomerLoyaltyLedger", x => x.Id));

        // CustomerOrders
        mb.CreateTable("CustomerOrders", c => new
        {
            Id = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            OrderNumber = c.Column<string>(maxLength: 30, nullable: false),
            CustomerId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            OrderType = c.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
            Status = c.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
            TotalAmount = c.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
            DepositAmount = c.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
            BalanceRemaining = c.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
            PickupByDate = c.Column<DateTime>(type: "TEXT", nullable: true),
            FloorClearedByUserId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: true),
            FulfilledByUserId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: true),
            FulfilledAt = c.Column<DateTime>(type: "TEXT", nullable: true),
            Notes = c.Column<string>(type: "TEXT", maxLength: 500, nullable: true),
            CreatedAt = c.Column<DateTime>(type: "TEXT", nullable: false),
            CreatedByUserId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            UpdatedAt = c.Column<DateTime>(type: "TEXT", nullable: true),
            RowVersion = c.Column<byte[]>(type: "BLOB", rowVersion: true, nullable: false)
        }, constraints: tb => tb.PrimaryKey("PK_CustomerOrders", x => x.Id));

        // CustomerOrderItems
        mb.CreateTable("CustomerOrderItems", c => new
        {
            Id = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            CustomerOrderId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            ProductId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            Quantity = c.Column<decimal>(type: "TEXT", precision: 18, scale: 3, nullable: false),
            UnitPrice = c.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
            LineDiscount = c.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
            LineTotal = c.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
            Notes = c.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
            CreatedAt = c.Column<DateTime>(type: "TEXT", nullable: false)
        }, constraints: tb => tb.PrimaryKey("PK_CustomerOrderItems", x => x.Id));

        // CustomerOrderItemModifications
        mb.CreateTable("CustomerOrderItemModifications", c => new
        {
            Id = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            CustomerOrderItemId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            ModifierTemplateId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: true),
            ModifierName = c.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
            PriceDelta = c.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
            Quantity = c.Column<decimal>(type: "TEXT", precision: 18, scale: 3, nullable: false)
        }, constraints: tb => tb.PrimaryKey("PK_CustomerOrderItemModifications", x => x.Id));

        // CustomerOrderPayments
        mb.CreateTable("CustomerOrderPayments", c => new
        {
            Id = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            CustomerOrderId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            Amount = c.Column<decimal>(type: "TEXT", precision: 18, scale: 2, nullable: false),
            PaymentMethod = c.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
            ReferenceNumber = c.Column<string>(type: "TEXT", maxLength: 50, nullable: true),
            PaidAt = c.Column<DateTime>(type: "TEXT", nullable: false),
            CollectedByUserId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            Notes = c.Column<string>(type: "TEXT", maxLength: 200, nullable: true)
        }, constraints: tb => tb.PrimaryKey("PK_CustomerOrderPayments", x => x.Id));

        // CustomerOrderStatusLog
        mb.CreateTable("CustomerOrderStatusLog", c => new
        {
            Id = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            CustomerOrderId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            FromStatus = c.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
            ToStatus = c.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
            ChangedAt = c.Column<DateTime>(type: "TEXT", nullable: false),
            ChangedByUserId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            Notes = c.Column<string>(type: "TEXT", maxLength: 200, nullable: true)
        }, constraints: tb => tb.PrimaryKey("PK_CustomerOrderStatusLog", x => x.Id));

        // CustomerSpecialPricing
        mb.CreateTable("CustomerSpecialPricing", c => new
        {
            Id = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            CustomerId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: false),
            ProductId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: true),
            CategoryId = c.Column<string>(type: "TEXT", maxLength: 36, nullable: true),
            SpecialPrice = c.Column<decimal>(type: "decimal(18,2)", nullable: false),
            Notes = c.Column<string>(maxLength: 200, nullable: true),
            CreatedAt = c.Column<DateTime>(nullable: false, defaultValueSql: "datetime('now')"),
            CreatedByUserId = c.Column<string>(maxLength: 36, nullable: false),
            IsActive = c.Column<bool>(nullable: false, defaultValue: true)
        }, constraints: tb => tb.PrimaryKey("PK_CustomerSpecialPricing", x => x.Id));

        // Indexes
        mb.CreateIndex("IX_Customers_PhoneNumber", "Customers", "PhoneNumber", unique: true);
        // Leading with CustomerId lets one customer's ledger be read in time order from the index
        // alone. A query on CreatedAt without CustomerId cannot use this index's leading column.
        mb.CreateIndex("IX_CustomerLoyaltyLedger_CustomerId_CreatedAt", "CustomerLoyaltyLedger", new[] { "CustomerId", "CreatedAt" });
        // No two orders may share an OrderNumber. An insert that repeats an existing number fails,
        // so whatever assigns numbers must produce distinct values.
        mb.CreateIndex("IX_CustomerOrders_OrderNumber", "CustomerOrders", "OrderNumber", unique: true);
        // Serves lookups by customer alone or by customer plus status, for example one customer's
        // orders in a given status. A search on Status alone cannot seek on this index because
        // Status is the second key.
        mb.CreateIndex("IX_CustomerOrders_CustomerId_Status", "CustomerOrders", new[] { "CustomerId", "Status" });
        // Status comes first, so a query for one status with a range on PickupByDate can scan a
        // single contiguous slice. Rows whose PickupByDate is NULL are still indexed and sort
        // before dated rows within the same status.
        mb.CreateIndex("IX_CustomerOrders_Status_PickupByDate", "CustomerOrders", new[] { "Status", "PickupByDate" });
        // Supports loading all items of one order by CustomerOrderId, since no foreign key creates
        // this index on its own.
        mb.CreateIndex("IX_CustomerOrderItems_CustomerOrderId", "CustomerOrderItems", "CustomerOrderId");
        // Lets all modifiers attached to one order item be fetched by CustomerOrderItemId.
        mb.CreateIndex("IX_CustomerOrderItemModifications_CustomerOrderItemId", "CustomerOrderItemModifications", "CustomerOrderItemId");
        // Lets all payments for one order be gathered by CustomerOrderId, for example to total the
        // amount collected so far.
        mb.CreateIndex("IX_CustomerOrderPayments_CustomerOrderId", "CustomerOrderPayments", "CustomerOrderId");
        // Returns one order's status changes in ChangedAt order, so the history can be replayed
        // from the first entry to the last.
        mb.CreateIndex("IX_CustomerOrderStatusLog_CustomerOrderId_ChangedAt", "CustomerOrderStatusLog", new[] { "CustomerOrderId", "ChangedAt" });
        // The filter lets each customer hold at most one active price per product. A customer with
        // an active row for product P cannot get a second active row for P. Setting the first
        // row's IsActive to 0 frees the slot, and inactive rows never collide. Rows with a NULL
        // ProductId are outside this index.
        mb.CreateIndex("IX_CustomerSpecialPricing_Unique_ActiveProduct", "CustomerSpecialPricing", new[] { "CustomerId", "ProductId" }, unique: true, filter: "ProductId IS NOT NULL AND IsActive = 1");
        // This index does the same for categories, allowing one active price per customer and
        // CategoryId. A row with both ProductId and CategoryId NULL falls under neither filter, so
        // nothing limits how many such rows exist.
        mb.CreateIndex("IX_CustomerSpecialPricing_Unique_ActiveCategory", "CustomerSpecialPricing", new[] { "CustomerId", "CategoryId" }, unique: true, filter: "CategoryId IS NOT NULL AND IsActive = 1");
    }

    /// <summary>
    /// Dropping a table in SQLite also removes its indexes, so no index is dropped separately.
    /// Tables that carry another table's id go first: modifiers go before items and items before
    /// orders. Customers goes last.
    /// </summary>
    protected override void Down(MigrationBuilder mb)
    {
        // Status history references CustomerOrders through CustomerOrderId, so it is removed ahead
        // of the orders table.
        mb.DropTable("CustomerOrderStatusLog");
        // Payment rows for orders go next. Any record of deposits collected is lost once this
        // runs.
        mb.DropTable("CustomerOrderPayments");
        // Modifiers reference items, so they are dropped before CustomerOrderItems.
        mb.DropTable("CustomerOrderItemModifications");
        // Order lines are removed once nothing that points at them remains.
        mb.DropTable("CustomerOrderItems");
        // The orders table goes after every table that stores a CustomerOrderId. Its unique
        // OrderNumber index and its two composite indexes go with it.
        mb.DropTable("CustomerOrders");
        // The ledger holds CustomerId and an optional OrderId, so it is dropped only after orders
        // and before customers.
        mb.DropTable("CustomerLoyaltyLedger");
        // Special pricing rows refer to customers, and the two filtered unique indexes disappear
        // along with this table.
        mb.DropTable("CustomerSpecialPricing");
        // Customers is dropped last, because every other table in this migration stores a customer
        // or order id that traces back here.
        mb.DropTable("Customers");
    }
}
