/*
 * Upserts stores by Id from a full read of posStores. It copies the address, till number formats,
 * receipt and return rules, customer-order and settlement settings, and receipt and document
 * number fields onto the local row. Text fields that arrive null are stored as empty strings, and
 * a few numeric and flag fields get explicit defaults.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls the posStores response into the app-owned Stores table, upserting
/// by Store.Id.
/// </summary>
public sealed class StoresSyncer : PullSyncerBase<StoreDto, Store>, IRequiredForSelling
{
    protected override bool PurgesDevSeed => true;

    public override string EntityName => "Stores";
    public override string EntitySet => "posStores";

    // posStores exposes no delta; every sync reads the full set.
    protected override bool UseDeltaSync => false;

    protected override DbSet<Store> Set(BraratiaDbContext db) => db.Stores;

    /// <summary>
    /// A null Id becomes an empty key, matching what ApplyKeys writes.
    /// </summary>
    protected override string BusinessKeyOf(StoreDto dto) => dto.Id ?? string.Empty;

    protected override Task<Store?> MatchByBusinessKeyAsync(BraratiaDbContext db, StoreDto dto, CancellationToken ct) =>
        db.Stores.FirstOrDefaultAsync(s => s.Id == (dto.Id ?? ""), ct);
    protected override bool KeysMatch(Store existing, StoreDto dto) => existing.Id == (dto.Id ?? "");
    // Id is the stable key: a renamed LocationCode updates in place.
    protected override void ApplyKeys(Store e, StoreDto dto) => e.Id = dto.Id ?? string.Empty;

    /// <summary>
    /// Apply overwrites every listed field from the DTO, so a value changed locally is replaced
    /// whenever this runs for a matched store.
    /// </summary>
    protected override void Apply(Store e, StoreDto dto)
    {
        e.Name = dto.Name ?? string.Empty;
        e.Address = dto.Address ?? string.Empty;
        e.City = dto.City ?? string.Empty;
        e.State = dto.State ?? string.Empty;
        // Zip takes the DTO's ZipCode field.
        e.Zip = dto.ZipCode ?? string.Empty;
        e.LocationCode = dto.LocationCode ?? string.Empty;
        // StaffId, TaxLiable and the other fields without a fallback are copied exactly as
        // received.
        e.StaffId = dto.StaffId;
        e.TaxLiable = dto.TaxLiable;
        e.TillReceiptNoFormat = dto.TillReceiptNoFormat ?? string.Empty;
        e.TillTransactionNoFormat = dto.TillTransactionNoFormat ?? string.Empty;
        e.TillShiftNoFormat = dto.TillShiftNoFormat ?? string.Empty;
        e.TillSequenceLength = dto.TillSequenceLength;
        e.MaxNumberLength = dto.MaxNumberLength;
        e.HideDrawerInsights = dto.HideDrawerInsights;
        e.AllowZeroPriceItems = dto.AllowZeroPriceItems;
        e.TillReturnReceiptNoFormat = dto.TillReturnReceiptNoFormat ?? string.Empty;
        e.PosCustomerProfile = dto.PosCustomerProfile ?? string.Empty;
        e.UnitOfMeasure = dto.UnitOfMeasure;
        // FooterNote takes the DTO's SlipFootnoteText field.
        e.FooterNote = dto.SlipFootnoteText ?? string.Empty;
        // A zero from the response is stored as null, so 30 stays 30 while 0 and an absent value
        // both end up null; the same rule applies to MaxReturnAmount.
        e.ReturnPeriodDays = dto.ReturnPeriodDays == 0 ? null : dto.ReturnPeriodDays;
        e.MaxReturnAmount = dto.MaxReturnAmount == 0 ? null : dto.MaxReturnAmount;
        e.CountAtCloseOut = dto.CountAtCloseOut;
        e.CountAtStart = dto.CountAtStart;
        e.EmailTemplateCode = dto.EmailTemplateCode;

        e.PosCashAccount = dto.PosCashAccount ?? string.Empty;
        // Missing deposit percentages become 0.
        e.CustomerOrderDepositPct = dto.CustomerOrderDepositPct ?? 0m;
        e.LayawayMinDepositPct = dto.LayawayMinDepositPct ?? 0m;
        // Only "Pickup" in any letter case selects pickup; null, empty or any other text, such as
        // "Delivery", falls back to Ship.
        e.CustomerOrderDefaultDelivery =
            string.Equals(dto.CustomerOrderDeliveryMethod, "Pickup", StringComparison.OrdinalIgnoreCase)
                ? CustomerOrderDelivery.Pickup
                : CustomerOrderDelivery.Ship;
        e.CustomerOrderPickupLocation = dto.CustomerOrderPickupLocation ?? string.Empty;
        e.CustomerOrderNoSeries = dto.CustomerOrderNoSeries ?? string.Empty;
        e.CustomerTemplateCode = dto.CustomerTemplateCode ?? string.Empty;
        e.DepositSettlingBatch = dto.DepositSettlingBatch ?? string.Empty;
        e.DepositSettlingTemplate = dto.DepositSettlingTemplate ?? string.Empty;
        e.InvoiceSettlingBatch = dto.InvoiceSettlingBatch ?? string.Empty;
        e.InvoiceSettlingTemplate = dto.InvoiceSettlingTemplate ?? string.Empty;
        e.ShipShipmentMethod = dto.ShipShipmentMethod ?? string.Empty;
        e.PickupShipmentMethod = dto.PickupShipmentMethod ?? string.Empty;
        // A missing flag is read as false.
        e.SuspendedSalesInvoice = dto.SuspendedSalesInvoice ?? false;

        // Suspend, safe-drop and bank-drop number formats follow the same null-to-empty rule as
        // the other till formats.
        e.TillSuspendNoFormat = dto.TillSuspendNoFormat ?? string.Empty;
        e.TillSafeDropNoFormat = dto.TillSafeDropNoFormat ?? string.Empty;
        e.TillBankDropNoFormat = dto.TillBankDropNoFormat ?? string.Empty;

        // The number fields and the receipt date and time formats are likewise stored as empty
        // strings when missing.
        e.SalesReceiptNo = dto.SalesReceiptNo ?? string.Empty;
        e.ReturnReceiptNo = dto.ReturnReceiptNo ?? string.Empty;
        e.ShiftNo = dto.ShiftNo ?? string.Empty;
        e.SuspendedSalesNo = dto.SuspendedSalesNo ?? string.Empty;
        e.SafeDropNo = dto.SafeDropNo ?? string.Empty;
        e.BankDropNo = dto.BankDropNo ?? string.Empty;
        e.IncomeNo = dto.IncomeNo ?? string.Empty;
        e.ExpenseNo = dto.ExpenseNo ?? string.Empty;
        e.ReceiptDateFormat = dto.ReceiptDateFormat ?? string.Empty;
        e.ReceiptTimeFormat = dto.ReceiptTimeFormat ?? string.Empty;
    }
}
