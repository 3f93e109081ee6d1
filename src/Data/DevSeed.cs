/*
 * Fills a development database with two stores and the data a till needs to run against them:
 * drawers, sales profiles, staff, payment methods, a bound POS device, users, items with barcodes,
 * variants and units, reasons, administration and reconciliation rows, and currency rates. A
 * single async method runs the sections in a fixed order on one context and saves after each
 * section. Rows that refer to a store, item or staff code are therefore written after the rows
 * they name. Most sections run only while their table is empty. The number formats, return reasons
 * and store-specific reasons fill in only what is missing, so a second call on a seeded database
 * adds nothing.
 */
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Data;

/// <summary>
/// Holds no state of its own; everything it does goes through the context passed in.
/// </summary>
public static class DevSeed
{
    /// <summary>
    /// Each query and save is awaited before the next one starts, because one EF Core context
    /// cannot run two operations at the same time. Each section commits on its own, so a failure
    /// part way leaves the earlier sections in place, and a later call picks up at the first table
    /// that is still empty. A table holding even one row is skipped as a whole, so a partly filled
    /// table is never topped up.
    /// </summary>
    public static async Task SeedAsync(BraratiaDbContext db, ILogger logger)
    {
        // Read once, so every row written in this run carries the same UTC modification time.
        var now = DateTime.UtcNow;

        // The store codes BWP and KHI are the keys that drawers, profiles, staff, devices, payment
        // methods, store reasons and currencies point at, so this section runs first.
        if (!await db.Stores.AnyAsync())
        {
            // StaffId 1 and 4 are Ids of staff seeded further down, one from each store. The two
            // stores differ in UnitOfMeasure.
            db.Stores.AddRange(
                new Store { Id = "BWP", Name = "Bahawalpur store", Address = "Bahawalpur", City = "Bahawalpur", State = "Punjab", Zip = "63100", LocationCode = "BWP", StaffId = 1, TaxLiable = true, UnitOfMeasure = true, SystemModifiedAt = now },
                new Store { Id = "KHI", Name = "Karachi Store", Address = "Karachi", City = "Karachi", State = "Sindh", Zip = "75500", LocationCode = "KHI", StaffId = 4, TaxLiable = true, UnitOfMeasure = false, SystemModifiedAt = now }
            );
            // Saved before the number-format query below, which reads stores back from the
            // database and would not see additions that are still unsaved.
            await db.SaveChangesAsync();
            // The count is written as a literal that matches the rows above; it is not counted
            // from them.
            logger.LogInformation("Seeded {Count} stores", 2);
        }

        // ---------- Store number formats (idempotent — fills stores seeded before they existed) ----------
        // Numbers read like T-DEV01-00001: the {DEVICE} token keeps two tills of one store apart.
        // The server series codes only have to be set for the drawer documents to be allowed.
        var storesWithoutFormats = await db.Stores.Where(s => s.TillTransactionNoFormat == "").ToListAsync();
        // Only an empty TillTransactionNoFormat marks a store as unformatted. Every store found
        // this way has all its format and series fields overwritten, including any that were
        // already filled.
        foreach (var store in storesWithoutFormats)
        {
            // Receipt, return receipt, transaction, shift, suspend, safe-drop and bank-drop
            // numbers each get a different prefix. Their numbers therefore differ even when their
            // counters hold the same value.
            store.TillReceiptNoFormat = "R-{DEVICE}-";
            store.TillReturnReceiptNoFormat = "RR-{DEVICE}-";
            store.TillTransactionNoFormat = "T-{DEVICE}-";
            store.TillShiftNoFormat = "S-{DEVICE}-";
            store.TillSuspendNoFormat = "H-{DEVICE}-";
            store.TillSafeDropNoFormat = "SD-{DEVICE}-";
            store.TillBankDropNoFormat = "BD-{DEVICE}-";
            // With five digits a series runs from 00001 to 99999. The longest prefixes here (RR,
            // SD, BD) expand with DEV01 to 9 characters, which gives 14 in all and stays within
            // the 20 set below.
            store.TillSequenceLength = 5;
            store.MaxNumberLength = 20;
            // Safe drop, bank drop, income and expense get fixed series codes rather than {DEVICE}
            // formats.
            store.SafeDropNo = "SAFEDROP";
            store.BankDropNo = "BANKDROP";
            store.IncomeNo = "INCOME";
            store.ExpenseNo = "EXPENSE";
        }

        // Saves only when some store was changed, so a rerun with every format already set writes
        // nothing and logs nothing.
        if (storesWithoutFormats.Count > 0)
        {
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded number formats for {Count} stores", storesWithoutFormats.Count);
        }

        // Drawer Ids reuse the store codes, and each drawer points at its own store. The sales
        // profiles and staff below name these drawer Ids.
        if (!await db.Drawers.AnyAsync())
        {
            db.Drawers.AddRange(
                new Drawer { Id = "BWP", Description = "Bahawalpur Store", Amount = 21993.66m, Store = "BWP", SystemModifiedAt = now },
                new Drawer { Id = "KHI", Description = "Karachi Store", Amount = 0m, Store = "KHI", SystemModifiedAt = now }
            );
            // Saved before the profiles and staff that name these drawers.
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} drawers", 2);
        }

        // One profile per store. The BWP profile Id carries a -SP suffix, while the KHI profile Id
        // equals the store code; the staff rows below use exactly these two Ids.
        if (!await db.SalesProfiles.AnyAsync())
        {
            db.SalesProfiles.AddRange(
                new SalesProfile { ProfileId = "BWP-SP", Description = "Bhawalpur Sales Profile", Store = "BWP", PrintSlipAutomatically = true, SlipPrintingMethod = "PDF", Drawer = "BWP", SystemModifiedAt = now },
                new SalesProfile { ProfileId = "KHI", Description = "Karachi SP", Store = "KHI", PrintSlipAutomatically = true, SlipPrintingMethod = "PDF", Drawer = "KHI", SystemModifiedAt = now }
            );
            // Saved before the staff rows, whose SalesProfile values name these Ids.
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} sales profiles", 2);
        }

        if (!await db.Staff.AnyAsync())
        {
            // Hashed once, and the same value is given to all nine rows.
            var pin = StaffPassword.Hash("1234"); // every seeded staff member signs in with 1234
            // Ids 1 to 9 are set explicitly because the stores' StaffId values and the user-staff
            // links below refer to them. Six staff (1, 2, 3, 7, 8, 9) belong to BWP and three (4,
            // 5, 6) to KHI, and each is paired with the profile and drawer of their own store.
            db.Staff.AddRange(
                new Staff { Id = 1, Name = "Bilal", Password = pin, Status = StaffStatus.Active, Store = "BWP", SalesProfile = "BWP-SP", Drawer = "BWP", SystemModifiedAt = now },
                new Staff { Id = 2, Name = "Hamza", Password = pin, Status = StaffStatus.Active, Store = "BWP", SalesProfile = "BWP-SP", Drawer = "BWP", SystemModifiedAt = now },
                new Staff { Id = 3, Name = "Ravi", Password = pin, Status = StaffStatus.Active, Store = "BWP", SalesProfile = "BWP-SP", Drawer = "BWP", SystemModifiedAt = now },
                new Staff { Id = 4, Name = "Hamza Qureshi", Password = pin, Status = StaffStatus.Active, Store = "KHI", SalesProfile = "KHI", Drawer = "KHI", SystemModifiedAt = now },
                new Staff { Id = 5, Name = "Bilal Rana", Password = pin, Status = StaffStatus.Active, Store = "KHI", SalesProfile = "KHI", Drawer = "KHI", SystemModifiedAt = now },
                new Staff { Id = 6, Name = "Ravi Mehta", Password = pin, Status = StaffStatus.Active, Store = "KHI", SalesProfile = "KHI", Drawer = "KHI", SystemModifiedAt = now },
                new Staff { Id = 7, Name = "Hamza 01", Password = pin, Status = StaffStatus.Active, Store = "BWP", SalesProfile = "BWP-SP", Drawer = "BWP", SystemModifiedAt = now },
                new Staff { Id = 8, Name = "Tariq", Password = pin, Status = StaffStatus.Active, Store = "BWP", SalesProfile = "BWP-SP", Drawer = "BWP", SystemModifiedAt = now },
                new Staff { Id = 9, Name = "Bilal 2", Password = pin, Status = StaffStatus.Active, Store = "BWP", SalesProfile = "BWP-SP", Drawer = "BWP", SystemModifiedAt = now }
            );
            // Saved before the user-staff links, whose StaffCode values point at these Ids.
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} staff", 9);
        }

        // Global payment methods; the per-store rows further down repeat the same switches.
        if (!await db.PaymentMethods.AnyAsync())
        {
            // CASH and MULTI CURRENCY allow all four drawer operations and have Overtender 2. CARD
            // has Overtender 0 and, of the drawer operations, allows only the closing amount. All
            // three allow returns.
            db.PaymentMethods.AddRange(
                new PaymentMethod { Code = "CASH", Description = "Cash", Overtender = 2, AllowReturn = true, DefaultFunction = "Cash", AllowForStartingAmount = true, AllowForAddToDrawer = true, AllowForRemoveFromDrawer = true, AllowForClosingAmount = true, SystemModifiedAt = now },
                new PaymentMethod { Code = "CARD", Description = "Card", Overtender = 0, AllowReturn = true, DefaultFunction = "Card", AllowForStartingAmount = false, AllowForAddToDrawer = false, AllowForRemoveFromDrawer = false, AllowForClosingAmount = true, SystemModifiedAt = now },
                new PaymentMethod { Code = "MULTI CURRENCY", Description = "Multi Currency", Overtender = 2, AllowReturn = true, DefaultFunction = "Currency", AllowForStartingAmount = true, AllowForAddToDrawer = true, AllowForRemoveFromDrawer = true, AllowForClosingAmount = true, SystemModifiedAt = now }
            );
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} payment methods", 3);
        }

        // The guard is on the whole table being empty, not on each store, so a store added later
        // gets no payment methods from this section.
        if (!await db.StorePaymentMethods.AnyAsync())
        {
            // Each store takes the three payment methods above with the same switches; CASH is the
            // store's cash tender (Default Function Cash), which opening a shift needs.
            foreach (var storeId in new[] { "BWP", "KHI" })
            {
                // Three rows for each of the two stores make the six logged below, and the StoreId
                // and PaymentMethodCode pair ties each row to a store and a global method. Only
                // CASH switches on counting, opening the cash drawer and safe and bank drops.
                // Flags left out on CARD take the entity's default values.
                db.StorePaymentMethods.AddRange(
                    new StorePaymentMethod { StoreId = storeId, PaymentMethodCode = "CASH", Description = "Cash", Overtender = 2, AllowReturn = true, DefaultFunction = "Cash", AllowForStartingAmount = true, AllowForAddToDrawer = true, AllowForRemoveFromDrawer = true, AllowForClosingAmount = true, CountingRequired = true, OpenCashDrawer = true, EnableSafeDrop = true, EnableBankDrop = true, SystemModifiedAt = now },
                    new StorePaymentMethod { StoreId = storeId, PaymentMethodCode = "CARD", Description = "Card", Overtender = 0, AllowReturn = true, DefaultFunction = "Card", AllowForClosingAmount = true, SystemModifiedAt = now },
                    new StorePaymentMethod { StoreId = storeId, PaymentMethodCode = "MULTI CURRENCY", Description = "Multi Currency", Overtender = 2, AllowReturn = true, DefaultFunction = "Currency", AllowForStartingAmount = true, AllowForAddToDrawer = true, AllowForRemoveFromDrawer = true, AllowForClosingAmount = true, SystemModifiedAt = now });
            }
            // One save writes all six rows queued by the loop.
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} store payment methods", 6);
        }

        // DEV01 belongs to BWP and DEV02 to KHI, so the DEV01 binding below puts this till on a
        // BWP device.
        if (!await db.PosDevices.AnyAsync())
        {
            // One till per store; this till is bound to DEV01 below.
            db.PosDevices.AddRange(
                new PosDevice { DeviceId = "DEV01", DeviceName = "Bahawalpur till 1", StoreId = "BWP", SystemModifiedAt = now },
                new PosDevice { DeviceId = "DEV02", DeviceName = "Karachi till 1", StoreId = "KHI", SystemModifiedAt = now }
            );
            // Saved before the binding that names DEV01.
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} POS devices", 2);
        }

        // FindAsync looks the key up first among entities the context already tracks and then in
        // the database. A missing row means no binding yet; an existing row is left as it is,
        // whatever device it names.
        if (await db.LocalSettings.FindAsync(LocalSettingsKeys.PosDeviceId) is null)
        {
            // The device binding that setup makes on a Live till; a device chosen later is kept.
            db.LocalSettings.Add(new LocalSetting { Key = LocalSettingsKeys.PosDeviceId, Value = "DEV01", UpdatedAt = now, SystemId = Guid.NewGuid(), SystemModifiedAt = now });
            // SystemId gets a fresh GUID, and this row is written only when the key was absent.
            await db.SaveChangesAsync();
            logger.LogInformation("Bound this till to POS device {DeviceId}", "DEV01");
        }

        // StaffCode 4, 5 and 6 are KHI staff and 8 is a BWP staff Id from above. Each UserId
        // equals the UserName of a POS user seeded next.
        if (!await db.UserStaffLinks.AnyAsync())
        {
            db.UserStaffLinks.AddRange(
                new UserStaffLink { UserId = "RAVIMEHTA@POSVENDOR.EXAMPLE", StaffCode = 6, SystemModifiedAt = now },
                new UserStaffLink { UserId = "HAMZAQURESHI@PARTNERCONSULTING.EXAMPLE", StaffCode = 4, SystemModifiedAt = now },
                new UserStaffLink { UserId = "BILALRANA@PARTNERCONSULTING.EXAMPLE", StaffCode = 5, SystemModifiedAt = now },
                new UserStaffLink { UserId = "TARIQJAVED@POSVENDOR.EXAMPLE", StaffCode = 8, SystemModifiedAt = now }
            );
            // Saved as its own step; the users seeded next share these keys but are written
            // separately.
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} user-staff links", 4);
        }

        // Four users, one for each link above, with UserName equal to the link's UserId. Two of
        // them have an AuthenticationEmail that differs from their ContactEmail; the other two use
        // one address for both.
        if (!await db.PosUsers.AnyAsync())
        {
            db.PosUsers.AddRange(
                new PosUser { UserName = "RAVIMEHTA@POSVENDOR.EXAMPLE", AuthenticationEmail = "ravimehta@posvendor.example", ContactEmail = "ravimehta@posvendor.example", SystemModifiedAt = now },
                new PosUser { UserName = "HAMZAQURESHI@PARTNERCONSULTING.EXAMPLE", AuthenticationEmail = "hamzaqureshi_partnerconsulting.example#EXT#@posvendor.onmicrosoft.example", ContactEmail = "hamzaqureshi@partnerconsulting.example", SystemModifiedAt = now },
                new PosUser { UserName = "BILALRANA@PARTNERCONSULTING.EXAMPLE", AuthenticationEmail = "bilalrana_partnerconsulting.example#EXT#@posvendor.onmicrosoft.example", ContactEmail = "bilalrana@partnerconsulting.example", SystemModifiedAt = now },
                new PosUser { UserName = "TARIQJAVED@POSVENDOR.EXAMPLE", AuthenticationEmail = "tariqjaved@posvendor.example", ContactEmail = "tariqjaved@posvendor.example", SystemModifiedAt = now }
            );
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} pos users", 4);
        }

        // Items come before barcodes, variants and units of measure, all of which name items by
        // No.
        if (!await db.Items.AnyAsync())
        {
            // Each item's TaxGroupCode goes with the matching TaxRate (17, 5 or 0). The list
            // includes edge cases: DRY-001 is Blocked, ELC-001 is SalesBlocked and OIL-001 has
            // zero Inventory. Base units are PCS except for GRC-001 and GRC-002 (KG) and OIL-001
            // (L), and OIL-001 is filed under category GRC.
            db.Items.AddRange(
                // ---------- Beverages ----------
                new Item { No = "ITM-0001", Description = "Coca Cola 1.5L", BaseUnitOfMeasure = "PCS", UnitPrice = 220.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "BEV", Inventory = 120m, SystemModifiedAt = now },
                new Item { No = "ITM-0002", Description = "Coca Cola 250ml", BaseUnitOfMeasure = "PCS", UnitPrice = 60.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "BEV", Inventory = 250m, SystemModifiedAt = now },
                new Item { No = "BEV-010", Description = "Nestle Pure Life 1.5L", BaseUnitOfMeasure = "PCS", UnitPrice = 80.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "BEV", Inventory = 180m, SystemModifiedAt = now },
                new Item { No = "BEV-011", Description = "Pepsi 1L", BaseUnitOfMeasure = "PCS", UnitPrice = 160.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "BEV", Inventory = 90m, SystemModifiedAt = now },
                new Item { No = "BEV-012", Description = "Fanta Orange 500ml", BaseUnitOfMeasure = "PCS", UnitPrice = 100.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "BEV", Inventory = 65m, SystemModifiedAt = now },

                // ---------- Snacks ----------
                new Item { No = "SNK-001", Description = "Lays Classic Salted", BaseUnitOfMeasure = "PCS", UnitPrice = 100.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "SNK", Inventory = 200m, SystemModifiedAt = now },
                new Item { No = "SNK-002", Description = "Kurkure Chutney", BaseUnitOfMeasure = "PCS", UnitPrice = 50.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "SNK", Inventory = 150m, SystemModifiedAt = now },
                new Item { No = "SNK-003", Description = "Pringles Original 165g", BaseUnitOfMeasure = "PCS", UnitPrice = 550.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "SNK", Inventory = 40m, SystemModifiedAt = now },

                // ---------- Grocery ----------
                new Item { No = "GRC-001", Description = "Basmati Rice Premium", BaseUnitOfMeasure = "KG", UnitPrice = 320.00m, TaxGroupCode = "GST5", TaxRate = 5m, ItemCategoryCode = "GRC", Inventory = 500m, SystemModifiedAt = now },
                new Item { No = "GRC-002", Description = "Sugar Refined", BaseUnitOfMeasure = "KG", UnitPrice = 180.00m, TaxGroupCode = "GST0", TaxRate = 0m, ItemCategoryCode = "GRC", Inventory = 300m, SystemModifiedAt = now },
                new Item { No = "GRC-003", Description = "Atta Whole Wheat 10kg", BaseUnitOfMeasure = "PCS", UnitPrice = 850.00m, TaxGroupCode = "GST0", TaxRate = 0m, ItemCategoryCode = "GRC", Inventory = 80m, SystemModifiedAt = now },

                // ---------- Household ----------
                new Item { No = "HSL-005", Description = "Surf Excel 1kg", BaseUnitOfMeasure = "PCS", UnitPrice = 690.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "HSL", Inventory = 55m, SystemModifiedAt = now },
                new Item { No = "HSL-006", Description = "Vim Dishwash Bar", BaseUnitOfMeasure = "PCS", UnitPrice = 65.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "HSL", Inventory = 100m, SystemModifiedAt = now },

                // ---------- Dairy/Eggs/Bakery ----------
                new Item { No = "DRY-001", Description = "Bread White Loaf", BaseUnitOfMeasure = "PCS", UnitPrice = 140.00m, TaxGroupCode = "GST0", TaxRate = 0m, ItemCategoryCode = "DRY", Blocked = true, Inventory = 25m, SystemModifiedAt = now },
                new Item { No = "DRY-002", Description = "Milk Pack 1L", BaseUnitOfMeasure = "PCS", UnitPrice = 240.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "DRY", Inventory = 60m, SystemModifiedAt = now },

                // ---------- Electrical ----------
                new Item { No = "ELC-001", Description = "Energizer AA Battery 4-Pack", BaseUnitOfMeasure = "PCS", UnitPrice = 450.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "ELC", SalesBlocked = true, Inventory = 30m, SystemModifiedAt = now },
                new Item { No = "ELC-002", Description = "LED Bulb 12W", BaseUnitOfMeasure = "PCS", UnitPrice = 350.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "ELC", Inventory = 45m, SystemModifiedAt = now },

                new Item { No = "OIL-001", Description = "Dalda Cooking Oil 5L", BaseUnitOfMeasure = "L", UnitPrice = 2200.00m, TaxGroupCode = "GST17", TaxRate = 17m, ItemCategoryCode = "GRC", Inventory = 0m, SystemModifiedAt = now }
            );
            await db.SaveChangesAsync();
            // 18 is 5 beverages, 3 snacks, 3 grocery, 2 household, 2 dairy, 2 electrical and 1
            // oil.
            logger.LogInformation("Seeded {Count} items", 18);
        }

        if (!await db.ItemBarcodes.AnyAsync())
        {
            // One barcode per item (18) plus two variant barcodes, for HSL-005 variant 500G and
            // ITM-0001 variant PROMO, make the 20 logged below. Each barcode's UnitOfMeasure
            // repeats its item's base unit, and its VariantCode matches a variant seeded further
            // down.
            db.ItemBarcodes.AddRange(
                new ItemBarcode { ItemNo = "ITM-0001", Barcode = "5449000054227", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "ITM-0002", Barcode = "5449000000996", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "BEV-010", Barcode = "6291041500213", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "BEV-011", Barcode = "8964001501010", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "BEV-012", Barcode = "5449000011527", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "SNK-001", Barcode = "6281007020107", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "SNK-002", Barcode = "8964000501017", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "SNK-003", Barcode = "5053990127726", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "GRC-001", Barcode = "8964000123456", UnitOfMeasure = "KG", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "GRC-002", Barcode = "8964000234567", UnitOfMeasure = "KG", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "GRC-003", Barcode = "8964000345001", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "HSL-005", Barcode = "8901030712345", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "HSL-005", Barcode = "8901030756789", VariantCode = "500G", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "HSL-006", Barcode = "8901030823456", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "DRY-001", Barcode = "8964000345678", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "DRY-002", Barcode = "8964000456789", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "ELC-001", Barcode = "3930968450011", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "ELC-002", Barcode = "8964000567890", UnitOfMeasure = "PCS", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "OIL-001", Barcode = "8964000678901", UnitOfMeasure = "L", SystemModifiedAt = now },
                new ItemBarcode { ItemNo = "ITM-0001", Barcode = "5449000054234", VariantCode = "PROMO", UnitOfMeasure = "PCS", SystemModifiedAt = now }
            );
            // Saved before the variants that the two variant barcodes name.
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} item barcodes", 20);
        }

        // These reasons have no Store. Three codes for each of the types VoidLine,
        // VoidTransaction, DiscountLine and DiscountTransaction give the 12 logged.
        if (!await db.Reasons.AnyAsync())
        {
            db.Reasons.AddRange(
                new Reason { Code = "WRONG_ITEM", Description = "Wrong item scanned", Type = ReasonType.VoidLine, Active = true, SystemModifiedAt = now },
                new Reason { Code = "CUST_CHANGED", Description = "Customer changed mind", Type = ReasonType.VoidLine, Active = true, SystemModifiedAt = now },
                new Reason { Code = "PRICE_DISPUTE", Description = "Price disputed", Type = ReasonType.VoidLine, Active = true, SystemModifiedAt = now },
                new Reason { Code = "CUST_CANCELLED", Description = "Customer cancelled", Type = ReasonType.VoidTransaction, Active = true, SystemModifiedAt = now },
                new Reason { Code = "OPERATOR_ERROR", Description = "Operator error", Type = ReasonType.VoidTransaction, Active = true, SystemModifiedAt = now },
                new Reason { Code = "SYSTEM_ERROR", Description = "System error", Type = ReasonType.VoidTransaction, Active = true, SystemModifiedAt = now },
                new Reason { Code = "DAMAGED", Description = "Damaged item", Type = ReasonType.DiscountLine, Active = true, SystemModifiedAt = now },
                new Reason { Code = "LOYALTY", Description = "Loyalty discount", Type = ReasonType.DiscountLine, Active = true, SystemModifiedAt = now },
                new Reason { Code = "MGR_DISCRETION", Description = "Manager discretion", Type = ReasonType.DiscountLine, Active = true, SystemModifiedAt = now },
                new Reason { Code = "BULK_PURCHASE", Description = "Bulk purchase discount", Type = ReasonType.DiscountTransaction, Active = true, SystemModifiedAt = now },
                new Reason { Code = "STAFF_PURCHASE", Description = "Staff purchase", Type = ReasonType.DiscountTransaction, Active = true, SystemModifiedAt = now },
                new Reason { Code = "MGR_DISCRETION_TXN", Description = "Manager discretion (transaction)", Type = ReasonType.DiscountTransaction, Active = true, SystemModifiedAt = now }
            );
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} reasons", 12);
        }

        // ---------- Return reasons (idempotent — safe to re-run on existing dev installs) ----------
        var returnReasons = new[]
        {
            new Reason { Code = "DEFECTIVE",          Description = "Item defective",              Type = ReasonType.ReturnLine,  Active = true, SystemModifiedAt = now },
            new Reason { Code = "WRONG_SIZE",          Description = "Wrong size/variant",          Type = ReasonType.ReturnLine,  Active = true, SystemModifiedAt = now },
            new Reason { Code = "CUSTOMER_DISLIKE",    Description = "Customer didn't like",        Type = ReasonType.ReturnLine,  Active = true, SystemModifiedAt = now },
            new Reason { Code = "WRONG_ORDER",         Description = "Entire order wrong",          Type = ReasonType.ReturnTransaction, Active = true, SystemModifiedAt = now },
            new Reason { Code = "CUSTOMER_REQUEST",    Description = "Customer requested full refund", Type = ReasonType.ReturnTransaction, Active = true, SystemModifiedAt = now },
            new Reason { Code = "MGR_DISCRETION_RTN",  Description = "Manager discretion (return)", Type = ReasonType.ReturnTransaction, Active = true, SystemModifiedAt = now }
        };

        // Query once outside the loop (avoids N+1 queries)
        var existingReasonCodes = await db.Reasons.Select(r => r.Code).ToListAsync();
        // Matches on Code alone and ignores Store, so a return reason is skipped when any reason,
        // global or store-specific, already uses its code. On a first run this section has to come
        // before the store-specific block, which adds rows coded DEFECTIVE; if it ran after, the
        // global DEFECTIVE row would be skipped. Contains runs in memory on the list already
        // fetched.
        var newReasons = returnReasons.Where(r => !existingReasonCodes.Contains(r.Code)).ToArray();

        // When all six codes already exist, nothing is saved or logged.
        if (newReasons.Length > 0)
        {
            db.Reasons.AddRange(newReasons);
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} return reasons", newReasons.Length);
        }

        // ---------- Store-specific reasons (BWP and KHI) ----------
        var storeReasons = new[]
        {
            // Bahawalpur
            new Reason { Code = "WRONG_ITEM", Store = "BWP", Description = "BWP - Wrong item scanned", Type = ReasonType.VoidLine, Purpose = ReasonPurpose.Void, Active = true, SystemModifiedAt = now },
            new Reason { Code = "DAMAGED", Store = "BWP", Description = "BWP - Damaged item", Type = ReasonType.DiscountLine, Purpose = ReasonPurpose.Void, Active = true, SystemModifiedAt = now },
            new Reason { Code = "BWP_FLOAT", Store = "BWP", Description = "BWP - Safe float addition", Type = ReasonType.VoidLine, Purpose = ReasonPurpose.Drawer, Active = true, SystemModifiedAt = now },
            new Reason { Code = "DEFECTIVE", Store = "BWP", Description = "BWP - Defective return", Type = ReasonType.ReturnLine, Purpose = ReasonPurpose.Return, Active = true, SystemModifiedAt = now },
            
            // Karachi
            new Reason { Code = "WRONG_ITEM", Store = "KHI", Description = "KHI - Wrong item scanned", Type = ReasonType.VoidLine, Purpose = ReasonPurpose.Void, Active = true, SystemModifiedAt = now },
            new Reason { Code = "DAMAGED", Store = "KHI", Description = "KHI - Damaged item", Type = ReasonType.DiscountLine, Purpose = ReasonPurpose.Void, Active = true, SystemModifiedAt = now },
            new Reason { Code = "KHI_FLOAT", Store = "KHI", Description = "KHI - Safe float addition", Type = ReasonType.VoidLine, Purpose = ReasonPurpose.Drawer, Active = true, SystemModifiedAt = now },
            new Reason { Code = "DEFECTIVE", Store = "KHI", Description = "KHI - Defective return", Type = ReasonType.ReturnLine, Purpose = ReasonPurpose.Return, Active = true, SystemModifiedAt = now }
        };

        // Counts only rows actually queued, so the log reports what this run added rather than the
        // array length.
        var addedStoreReasons = 0;
        foreach (var r in storeReasons)
        {
            // This check pairs Store with Code, unlike the return reasons, so a BWP WRONG_ITEM row
            // is added even though a global WRONG_ITEM exists. Each check queries the database,
            // while rows queued by earlier passes stay unsaved until after the loop. No two
            // entries in the array share a Store and Code, so this gap cannot queue a duplicate.
            if (!await db.Reasons.AnyAsync(existing => existing.Store == r.Store && existing.Code == r.Code))
            {
                // Queued, not saved; the single save after the loop writes all queued rows
                // together.
                db.Reasons.Add(r);
                addedStoreReasons++;
            }
        }

        // A rerun where all eight pairs already exist skips the save and the log.
        if (addedStoreReasons > 0)
        {
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} store-specific reasons for BWP and KHI", addedStoreReasons);
        }

        // HSL-005 gets variants 500G and 1KG, and ITM-0001 gets PROMO; the 1KG variant holds a
        // negative QtyByLocation of -2.
        if (!await db.ItemVariants.AnyAsync())
        {
            db.ItemVariants.AddRange(
                new ItemVariant { ItemNo = "HSL-005", Code = "500G", Description = "Surf Excel 500g", QtyByLocation = 12m, SystemModifiedAt = now },
                new ItemVariant { ItemNo = "HSL-005", Code = "1KG", Description = "Surf Excel 1kg", QtyByLocation = -2m, SystemModifiedAt = now },
                new ItemVariant { ItemNo = "ITM-0001", Code = "PROMO", Description = "Coca Cola 1.5L (Promo)", QtyByLocation = 5m, SystemModifiedAt = now }
            );
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} item variants", 3);
        }

        if (!await db.ItemUnitsOfMeasure.AnyAsync())
        {
            // Each base unit row carries 1, and the other rows give the number of base units one
            // of that unit holds. For example, 2 CTN of ITM-0001 come to 2 × 12 = 24 PCS, and one
            // BAG of GRC-001 is 25 KG.
            db.ItemUnitsOfMeasure.AddRange(
                new ItemUnitOfMeasure { ItemNo = "ITM-0001", Code = "PCS", QtyPerUnitOfMeasure = 1m, SystemModifiedAt = now },
                new ItemUnitOfMeasure { ItemNo = "ITM-0001", Code = "CTN", QtyPerUnitOfMeasure = 12m, SystemModifiedAt = now },
                new ItemUnitOfMeasure { ItemNo = "GRC-001", Code = "KG", QtyPerUnitOfMeasure = 1m, SystemModifiedAt = now },
                new ItemUnitOfMeasure { ItemNo = "GRC-001", Code = "BAG", QtyPerUnitOfMeasure = 25m, SystemModifiedAt = now }
            );
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} item units of measure", 4);
        }

        // A single row under a fixed Code.
        if (!await db.PosAdministrations.AnyAsync())
        {
            db.PosAdministrations.Add(new PosAdministration
            {
                Code = "POS ADMINISTRATION SETUP",
                StockoutWarningAtPos = false,
                SalesPostingMethod = "Current Date and Time",
                ShowExactMethods = true,
                MultiCurrencyPayments = true,
                SystemModifiedAt = now
            });
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded POS administration row");
        }

        // At 203 dots per inch one dot is 25.4 / 203 ≈ 0.125 mm, so MinBarcodeBarDots 2 gives bars
        // of about 0.25 mm. The side margin and the barcode quiet zone are given in millimetres,
        // like the paper width.
        if (!await db.ReconciliationConfigs.AnyAsync())
        {
            // The receipt paper (80 mm roll, 203 dpi printer) that Live tills receive with this row.
            // The subscription reads as valid as the Dev start gate has it; no licence token is
            // seeded, so the licence check still refuses wherever it runs.
            db.ReconciliationConfigs.Add(new ReconciliationConfig
            {
                No = 1,
                SubscriptionValid = true,
                ReceiptPaperWidthMm = 80m,
                ReceiptSideMarginMm = 4m,
                BarcodeQuietZoneMm = 3m,
                ReceiptPrinterDpi = 203,
                MinBarcodeBarDots = 2,
                SystemModifiedAt = now
            });
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded the reconciliation config with the receipt paper settings");
        }

        // ---------- StoreMultiCurrency ----------
        if (!await db.StoreMultiCurrencies.AnyAsync())
        {
            // Both stores get the same two rows, from USD to PKR and from USD to EUR, each with
            // ExchangeRateLcy 1 and its own ExchangeRateAmount. All four rows round amounts to
            // 0.01.
            db.StoreMultiCurrencies.AddRange(
                new StoreMultiCurrency { StoreId = "BWP", FromCurrency = "USD", ToCurrency = "PKR", ExchangeRateLcy = 1.0m, ExchangeRateAmount = 280.0m, AmountRoundingPrecision = 0.01m, SystemModifiedAt = now },
                new StoreMultiCurrency { StoreId = "BWP", FromCurrency = "USD", ToCurrency = "EUR", ExchangeRateLcy = 1.0m, ExchangeRateAmount = 0.92m, AmountRoundingPrecision = 0.01m, SystemModifiedAt = now },
                new StoreMultiCurrency { StoreId = "KHI", FromCurrency = "USD", ToCurrency = "PKR", ExchangeRateLcy = 1.0m, ExchangeRateAmount = 280.0m, AmountRoundingPrecision = 0.01m, SystemModifiedAt = now },
                new StoreMultiCurrency { StoreId = "KHI", FromCurrency = "USD", ToCurrency = "EUR", ExchangeRateLcy = 1.0m, ExchangeRateAmount = 0.92m, AmountRoundingPrecision = 0.01m, SystemModifiedAt = now }
            );
            // Four rows, two per store, saved in one call.
            await db.SaveChangesAsync();
            logger.LogInformation("Seeded {Count} store multi-currency entries", 4);
        }

        // ---------- CurrencyExchangeRate ----------
        if (!await db.CurrencyExchangeRates.AnyAsync())
        {
            // StartingDate is the current UTC date at midnight moved back one year, so it has
            // already passed when seeding runs. The rates repeat the store rows above: 280 for PKR
            // and 0.92 for EUR.
            db.CurrencyExchangeRates.AddRange(
                new CurrencyExchangeRate { CurrencyCode = "PKR", StartingDate = now.Date.AddYears(-1), ExchangeRate = 280.0m, SystemModifiedAt = now },
                new CurrencyExchangeRate { CurrencyCode = "EUR", StartingDate = now.Date.AddYears(-1), ExchangeRate = 0.92m, SystemModifiedAt = now }
            );
            await db.SaveChangesAsync();
            // This is the last section, so once it has saved, every table this method fills holds
            // its data.
            logger.LogInformation("Seeded {Count} currency exchange rates", 2);
        }
    }
}
