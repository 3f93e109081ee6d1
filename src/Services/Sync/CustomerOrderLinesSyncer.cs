using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls <c>DataverseOdata.posCustomerOrderLines</c> — the BC Sales Order lines and
/// their shipping / invoicing progress — into CustomerOrderLine cache rows, keyed by
/// <c>SalesOrderNo + LineNo</c>.
///
/// <para>A line whose parent sales-order header isn't in the local cache is skipped
/// for this cycle (<c>Accept()</c> returns false) and is picked up once the header
/// has been synced.</para>
/// </summary>
public sealed class CustomerOrderLinesSyncer : PullSyncerBase<CustomerOrderLineDto, CustomerOrderLine>
{
    public override string EntityName => "CustomerOrderLines";
    public override string EntitySet => "posCustomerOrderLines";
    protected override bool UseDeltaSync => true;

    // The set of sales-order numbers currently in CustomerOrderHeaders,
    // populated in PrepareAsync, used by Accept to drop orphan lines.
    private readonly HashSet<string> _knownOrderNos =
        new(StringComparer.OrdinalIgnoreCase);

    protected override DbSet<CustomerOrderLine> Set(BraratiaDbContext db) => db.CustomerOrderLines;

    /// <summary>
    /// Runs before the pull, so headers synced earlier in the same cycle count as known; run the
    /// headers syncer first or lines wait a cycle.
    /// </summary>
    protected override async Task PrepareAsync(BraratiaDbContext db, CancellationToken ct)
    {
        // Cleared on each run because the syncer instance may be reused, and a stale set would
        // accept lines whose header has since gone.
        _knownOrderNos.Clear();
        foreach (var id in await db.CustomerOrderHeaders
            .Select(h => h.SalesOrderNo)
            .ToListAsync(ct))
            _knownOrderNos.Add(id);
    }

    protected override bool Accept(CustomerOrderLineDto dto)
    {
        // LineNo 0 is treated as no line number and dropped together with a missing order number,
        // since neither can form the key.
        if (string.IsNullOrEmpty(dto.SalesOrderNo) || dto.LineNo == 0) return false;
        // Only cache lines whose parent sales order is in the local cache. An
        // orphan line will reappear on the next cycle once the header lands.
        return _knownOrderNos.Contains(dto.SalesOrderNo);
    }

    /// <summary>
    /// Example key: order "SO100" line 20000 gives "SO100:20000".
    /// </summary>
    protected override string BusinessKeyOf(CustomerOrderLineDto dto) =>
        $"{dto.SalesOrderNo}:{dto.LineNo}";

    protected override Task<CustomerOrderLine?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, CustomerOrderLineDto dto, CancellationToken ct) =>
        db.CustomerOrderLines.FirstOrDefaultAsync(l =>
            l.SalesOrderNo == (dto.SalesOrderNo ?? "") && l.LineNo == dto.LineNo, ct);

    protected override bool KeysMatch(CustomerOrderLine existing, CustomerOrderLineDto dto) =>
        existing.SalesOrderNo == (dto.SalesOrderNo ?? "") && existing.LineNo == dto.LineNo;

    protected override void ApplyKeys(CustomerOrderLine e, CustomerOrderLineDto dto)
    {
        e.SalesOrderNo = dto.SalesOrderNo ?? string.Empty;
        e.LineNo = dto.LineNo;
    }

    protected override void Apply(CustomerOrderLine e, CustomerOrderLineDto dto)
    {
        e.ItemNo = dto.ItemNo ?? string.Empty;
        e.Description = dto.Description ?? string.Empty;
        // UnitOfMeasure, LocationCode and FulfillmentMethod keep the cached value when BC sends
        // null, unlike ItemNo and Description, which become empty.
        e.UnitOfMeasure = dto.UnitOfMeasure ?? e.UnitOfMeasure;
        e.LocationCode = dto.LocationCode ?? e.LocationCode;
        e.Quantity = dto.Quantity;

        e.UnitPrice = dto.UnitPrice;
        e.LineAmount = dto.LineAmount;
        e.UnitPriceInclVat = dto.UnitPriceInclVat;
        e.LineAmountInclVat = dto.AmountIncludingVat;
        e.IsSystemLine = dto.IsSystemLine;
        e.QtyToShip = dto.QtyToShip;
        e.QtyToInvoice = dto.QtyToInvoice;

        // Posted progress reported by BC (quantity shipped / quantity invoiced).
        CustomerOrderLinePending.ApplyPosted(
            e,
            dto.QtyShipped,
            dto.QtyInvoiced,
            shipPending: null,
            invoicePending: null);

        e.FulfillmentMethod = dto.FulfillmentMethod ?? e.FulfillmentMethod;
        e.RequestedDeliveryDate = dto.RequestedDeliveryDate;
    }
}
