using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// A pending-shipment journal: transfer lines that were shipped from a location but are
/// not yet reflected in BC's stock figures.
/// </summary>
public static class PendingTransferShipments
{
    /// <summary>Queue the shipped lines' pending reflection for <paramref name="fromLocation"/>
    /// under <paramref name="documentNo"/>. Only lines with an item and a positive qty are
    /// recorded. No-op when no FROM location is given.</summary>
    public static async Task RecordAsync(BraratiaDbContext db, string documentNo, string? fromLocation,
        Guid clientKey, IEnumerable<TransferShipmentLine> lines, CancellationToken ct = default)
    {
        // Without a FROM location there is nothing to attribute the shipment to, so nothing is
        // queued and SaveChangesAsync is not called either.
        if (string.IsNullOrWhiteSpace(fromLocation)) return;

        // One timestamp for the whole batch, so a later prune with a cutoff removes all lines of a
        // shipment together or none of them.
        var shippedAtUtc = DateTime.UtcNow;
        // Lines with a blank item or a zero or negative quantity are skipped; an empty sequence
        // still reaches SaveChangesAsync and saves nothing new.
        foreach (var l in lines.Where(l => !string.IsNullOrWhiteSpace(l.ItemNo) && l.Quantity > 0))
        {
            db.PendingTransferShipments.Add(new PendingTransferShipment
            {
                DocumentNo = documentNo,
                LineNo = l.LineNo,
                LocationCode = fromLocation,
                ItemNo = l.ItemNo,
                VariantCode = l.VariantCode ?? string.Empty,
                UnitOfMeasureCode = l.UnitOfMeasure ?? string.Empty,
                Quantity = l.Quantity,
                ClientKey = clientKey,
                ShippedAtUtc = shippedAtUtc,
            });
        }
        // Unlike PruneAsync, this method saves its own changes, including anything else already
        // tracked on the context.
        await db.SaveChangesAsync(ct);
    }

    /// <summary>Forget pending shipments at <paramref name="locationCode"/> that were shipped
    /// before <paramref name="reflectedBeforeUtc"/>.</summary>
    public static async Task PruneAsync(BraratiaDbContext db, string locationCode,
        DateTime reflectedBeforeUtc, CancellationToken ct = default)
    {
        // The comparison is strict: a row shipped exactly at the cutoff stays pending.
        var rows = await db.PendingTransferShipments
            .Where(s => s.LocationCode == locationCode && s.ShippedAtUtc < reflectedBeforeUtc)
            .ToListAsync(ct);
        // Rows are only marked for deletion here and vanish from the database when the caller
        // saves.
        db.PendingTransferShipments.RemoveRange(rows);
        // Caller owns the SaveChangesAsync.
    }
}
