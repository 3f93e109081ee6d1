/*
 * Pulls transfer orders, their lines, card types and cash denominations from BC into local tables
 * through PullSyncerBase overrides that each supply a business key, a lookup, a key copy and a
 * field copy. Transfer orders are keyed by document number, and lines by document number plus line
 * number. Card types and denominations use three-part keys of store, payment method and a code or
 * value. The order and line syncers override ShouldApply to compare SystemModifiedAt values, and
 * the line syncer pulls the full list and asks the base for full-set reconciliation.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Synchronises transfer orders from BC. Incremental sync via SystemModifiedAt ensures
/// the local DB stays current even as orders are shipped/received between BC operations.
/// </summary>
public sealed class TransferOrdersSyncer : PullSyncerBase<TransferOrderDto, TransferOrder>
{
    public override string EntityName   => "TransferOrders";
    public override string EntitySet    => "posTransferOrders";

    protected override DbSet<TransferOrder> Set(BraratiaDbContext db) => db.TransferOrders;

    /// <summary>
    /// A null No becomes the empty key, matching the "" fallback in the lookup, KeysMatch and
    /// ApplyKeys.
    /// </summary>
    protected override string BusinessKeyOf(TransferOrderDto dto) => dto.No ?? string.Empty;

    protected override Task<TransferOrder?> MatchByBusinessKeyAsync(BraratiaDbContext db, TransferOrderDto dto, CancellationToken ct)
        => db.TransferOrders.FirstOrDefaultAsync(t => t.No == (dto.No ?? ""), ct);

    protected override bool KeysMatch(TransferOrder existing, TransferOrderDto dto) => existing.No == (dto.No ?? "");
    protected override void ApplyKeys(TransferOrder e, TransferOrderDto dto) => e.No = dto.No ?? string.Empty;

    // Incremental: skip if local row is newer (e.g. optimistic local update not yet echoed from BC)
    protected override bool ShouldApply(TransferOrder existing, TransferOrderDto dto)
        => dto.SystemModifiedAt >= existing.SystemModifiedAt;

    /// <summary>
    /// ShouldApply above returns true when the incoming SystemModifiedAt is equal to or later than
    /// the stored one. For example, stored 10:05 and incoming 10:00 gives false, and equal stamps
    /// give true, so a repeat of the same record still overwrites.
    /// </summary>
    protected override void Apply(TransferOrder e, TransferOrderDto dto)
    {
        e.TransferFromCode  = dto.TransferFromCode ?? string.Empty;
        e.TransferToCode    = dto.TransferToCode ?? string.Empty;
        e.InTransitCode     = dto.InTransitCode ?? string.Empty;
        e.DirectTransfer    = dto.DirectTransfer;
        // Status is kept as the text BC sends, not mapped to a number, and the posting, shipment
        // and receipt dates are copied unchanged.
        e.Status            = dto.Status ?? string.Empty;
        e.PostingDate       = dto.PostingDate;
        e.ShipmentDate      = dto.ShipmentDate;
        e.ReceiptDate       = dto.ReceiptDate;
        e.ExternalDocumentNo = dto.ExternalDocumentNo ?? string.Empty;
        e.AssignedUserId    = dto.AssignedUserId ?? string.Empty;
        e.LastShipmentNo    = dto.LastShipmentNo ?? string.Empty;
        e.LastReceiptNo     = dto.LastReceiptNo ?? string.Empty;
    }
}

/// <summary>
/// Synchronises transfer order lines from BC with a full-list reconcile.
/// Business key is (DocumentNo, LineNo).
/// </summary>
public sealed class TransferOrderLinesSyncer : PullSyncerBase<TransferOrderLineDto, TransferOrderLine>
{
    public override string EntityName => "TransferOrderLines";
    public override string EntitySet  => "posTransferOrderLines";

    /// <summary>
    /// Lines are pulled in full each time rather than by delta.
    /// </summary>
    protected override bool UseDeltaSync => false;

    /// <summary>
    /// Full-set reconciliation is enabled to go with the full pull. Its effect is defined in
    /// PullSyncerBase.
    /// </summary>
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<TransferOrderLine> Set(BraratiaDbContext db) => db.TransferOrderLines;

    protected override string BusinessKeyOf(TransferOrderLineDto dto) => $"{dto.DocumentNo}|{dto.LineNo}";

    /// <summary>
    /// The row must match on both DocumentNo (null read as "") and the exact LineNo.
    /// </summary>
    protected override Task<TransferOrderLine?> MatchByBusinessKeyAsync(BraratiaDbContext db, TransferOrderLineDto dto, CancellationToken ct)
        => db.TransferOrderLines.FirstOrDefaultAsync(l => l.DocumentNo == (dto.DocumentNo ?? "") && l.LineNo == dto.LineNo, ct);

    protected override bool KeysMatch(TransferOrderLine existing, TransferOrderLineDto dto)
        => existing.DocumentNo == (dto.DocumentNo ?? "") && existing.LineNo == dto.LineNo;

    protected override void ApplyKeys(TransferOrderLine e, TransferOrderLineDto dto)
    {
        e.DocumentNo = dto.DocumentNo ?? string.Empty;
        e.LineNo = dto.LineNo;
    }

    // Skip if the local row is newer (optimistic local edit not yet echoed from BC)
    protected override bool ShouldApply(TransferOrderLine existing, TransferOrderLineDto dto)
        => dto.SystemModifiedAt >= existing.SystemModifiedAt;

    protected override void Apply(TransferOrderLine e, TransferOrderLineDto dto)
    {
        e.ItemNo              = dto.ItemNo ?? string.Empty;
        e.Description         = dto.Description ?? string.Empty;
        e.VariantCode         = dto.VariantCode ?? string.Empty;
        e.UnitOfMeasureCode   = dto.UnitOfMeasureCode ?? string.Empty;
        // Quantities are copied as sent. Nothing here checks that shipped or received amounts stay
        // within Quantity or agree with OutstandingQuantity.
        e.Quantity            = dto.Quantity;
        e.QuantityShipped     = dto.QuantityShipped;
        e.QuantityReceived    = dto.QuantityReceived;
        e.OutstandingQuantity = dto.OutstandingQuantity;
        e.QtyToShip           = dto.QtyToShip;
        e.QtyToReceive        = dto.QtyToReceive;
        e.TransferFromCode    = dto.TransferFromCode ?? string.Empty;
        e.TransferToCode      = dto.TransferToCode ?? string.Empty;
        e.Status              = dto.Status ?? string.Empty;
    }
}

public sealed class CardTypesSyncer : PullSyncerBase<CardTypeDto, CardType>
{
    public override string EntityName => "CardTypes";
    public override string EntitySet => "posCardTypes";

    protected override DbSet<CardType> Set(BraratiaDbContext db) => db.CardTypes;

    /// <summary>
    /// A null part interpolates as empty, the same value the lookup and KeysMatch use, so the
    /// string key and the column comparison agree.
    /// </summary>
    protected override string BusinessKeyOf(CardTypeDto dto) =>
        $"{dto.StoreId}|{dto.PaymentMethodCode}|{dto.Code}";

    protected override Task<CardType?> MatchByBusinessKeyAsync(BraratiaDbContext db, CardTypeDto dto, CancellationToken ct) =>
        db.CardTypes.FirstOrDefaultAsync(c =>
            c.StoreId == (dto.StoreId ?? string.Empty) &&
            c.PaymentMethodCode == (dto.PaymentMethodCode ?? string.Empty) &&
            c.Code == (dto.Code ?? string.Empty), ct);

    protected override bool KeysMatch(CardType existing, CardTypeDto dto) =>
        existing.StoreId == (dto.StoreId ?? string.Empty) &&
        existing.PaymentMethodCode == (dto.PaymentMethodCode ?? string.Empty) &&
        existing.Code == (dto.Code ?? string.Empty);

    protected override void ApplyKeys(CardType e, CardTypeDto dto)
    {
        e.StoreId = dto.StoreId ?? string.Empty;
        e.PaymentMethodCode = dto.PaymentMethodCode ?? string.Empty;
        e.Code = dto.Code ?? string.Empty;
    }

    protected override void Apply(CardType e, CardTypeDto dto)
    {
        e.Description = dto.Description ?? string.Empty;
        // Only Description and IsActive come across. All three identifying fields are written in
        // ApplyKeys.
        e.IsActive = dto.IsActive;
    }
}

public sealed class DenominationsSyncer : PullSyncerBase<DenominationDto, Denomination>
{
    public override string EntityName => "Denominations";
    public override string EntitySet => "posDenominations";

    protected override DbSet<Denomination> Set(BraratiaDbContext db) => db.Denominations;

    /// <summary>
    /// PayValue is part of the key, so a changed value arrives as a different denomination rather
    /// than an update to an existing one.
    /// </summary>
    protected override string BusinessKeyOf(DenominationDto dto) =>
        $"{dto.StoreId}|{dto.PaymentMethodCode}|{dto.PayValue}";

    /// <summary>
    /// PayValue is compared for exact equality alongside the store and payment-method code, both of
    /// which fall back to "" when null.
    /// </summary>
    protected override Task<Denomination?> MatchByBusinessKeyAsync(BraratiaDbContext db, DenominationDto dto, CancellationToken ct) =>
        db.Denominations.FirstOrDefaultAsync(d =>
            d.StoreId == (dto.StoreId ?? "") &&
            d.PaymentMethodCode == (dto.PaymentMethodCode ?? "") &&
            d.PayValue == dto.PayValue, ct);

    protected override bool KeysMatch(Denomination existing, DenominationDto dto) =>
        existing.StoreId == (dto.StoreId ?? "") &&
        existing.PaymentMethodCode == (dto.PaymentMethodCode ?? "") &&
        existing.PayValue == dto.PayValue;

    protected override void ApplyKeys(Denomination e, DenominationDto dto)
    {
        e.StoreId = dto.StoreId ?? string.Empty;
        e.PaymentMethodCode = dto.PaymentMethodCode ?? string.Empty;
        e.PayValue = dto.PayValue;
    }

    protected override void Apply(Denomination e, DenominationDto dto)
    {
        e.Description = dto.Description ?? string.Empty;
        // PayType is trimmed and upper-cased before mapping, so " note" gives 1 and "Coin" gives
        // 2. Null or any other text gives 0.
        e.PayType = (dto.PayType ?? string.Empty).Trim().ToUpperInvariant() switch
        {
            "NOTE" => 1,
            "COIN" => 2,
            _ => 0
        };
    }
}
