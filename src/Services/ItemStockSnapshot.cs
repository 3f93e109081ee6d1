using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// Henter hele butikkens lagerbeholdning (alle varer på én lokasjon) fra BRARATIA
/// og lagrer den som en lokal snapshot i SQLite, slik at offlinesøk kan filtrere
/// på tilgjengelighet.
/// </summary>
public static class ItemStockSnapshot
{
    /// <summary>
    /// Refresher <c>ItemStock</c> for én lokasjon: henter butikklageret fra BRARATIA
    /// og bytter den lokale snapshoten for den lokasjonen.
    /// Returnerer antall varer hentet, eller -1 om API-kallet feilet.
    /// </summary>
    public static async Task<int> RefreshAsync(
        BraratiaDbContext db,
        IBcApiClient api,
        string companyId,
        string locationCode,
        CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(companyId) || string.IsNullOrWhiteSpace(locationCode))
        {
            return 0;
        }

        // Stemplet settes før API-kallet: hver rad får SnapshotUtc = startedUtc.
        var startedUtc = DateTime.UtcNow;
        // A failed call or empty payload returns -1 before anything is touched, so the old
        // snapshot and sync state stay as they were; blank ids return 0 instead, also without
        // changes.
        var result = await api.GetStoreStockAsync(companyId, locationCode, ct);
        if (!result.Success || string.IsNullOrWhiteSpace(result.Data))
        {
            return -1;
        }

        var rows = Parse(result.Data, locationCode, startedUtc);

        // RemoveRange+AddRange lagres i én SaveChanges.
        var existing = await db.ItemStocks.Where(s => s.LocationCode == locationCode).ToListAsync(ct);
        db.ItemStocks.RemoveRange(existing);
        db.ItemStocks.AddRange(rows);

        // Reservasjonene hentes i samme kall og erstatter lokasjonens
        // snapshot på samme måte som lageret over.
        var existingReservations = await db.ItemStockReservations.Where(s => s.LocationCode == locationCode).ToListAsync(ct);
        db.ItemStockReservations.RemoveRange(existingReservations);
        db.ItemStockReservations.AddRange(ParseReservations(result.Data, locationCode));

        // Runs before SaveChanges so any changes it stages are saved together with the snapshot
        // swap and the sync state.
        await PendingTransferShipments.PruneAsync(db, locationCode, startedUtc, ct);

        var state = await db.SyncStates.FindAsync(new object[] { "ItemStocks" }, ct);
        if (state == null)
        {
            state = new SyncState { EntityName = "ItemStocks" };
            db.SyncStates.Add(state);
        }

        // All three stamps use the start time, not the finish time, matching SnapshotUtc on every
        // row; InitialCompletedUtc is set only on the first successful run.
        state.LastRunUtc = startedUtc;
        state.LastSuccessUtc = startedUtc;
        state.InitialCompletedUtc ??= startedUtc;
        // Counts deduplicated stock rows, not raw payload rows or reservations.
        state.RecordCount = rows.Count;

        // Nothing is written until here: removals, inserts, pruning and sync state are saved in
        // one call, so cancellation or a parse exception earlier leaves the database unchanged.
        await db.SaveChangesAsync(ct);
        return rows.Count;
    }

    /// <summary>
    /// Parser nyttelasten <c>{rows: [{itemNo, variantCode?, available}]}</c>
    /// til <see cref="ItemStock"/>-rader for én lokasjon. Generisk mot manglende
    /// felt: en rad uten <c>itemNo</c> hoppes over, og <c>variantCode</c> default-er
    /// til tom streng så nøkkelen <c>(ItemNo, VariantCode)</c> er entydig.
    /// </summary>
    /// <param name="snapshotUtc">Tidsstempelet som settes på hver rad.</param>
    public static List<ItemStock> Parse(string json, string locationCode, DateTime snapshotUtc)
    {
        using var doc = JsonDocument.Parse(json);
        // A payload without a rows array yields an empty list, which then clears all local stock
        // for this location.
        if (!doc.RootElement.TryGetProperty("rows", out var rowsElement) || rowsElement.ValueKind != JsonValueKind.Array)
        {
            return new List<ItemStock>();
        }

        var byKey = new Dictionary<(string ItemNo, string VariantCode), ItemStock>();
        foreach (var row in rowsElement.EnumerateArray())
        {
            // GetString throws if itemNo is present but not a string or null, which aborts the
            // whole refresh before saving.
            var itemNo = row.TryGetProperty("itemNo", out var itemNoElement) ? itemNoElement.GetString() ?? string.Empty : string.Empty;
            if (string.IsNullOrEmpty(itemNo))
            {
                continue;
            }

            var variantCode = row.TryGetProperty("variantCode", out var variantElement) ? variantElement.GetString() ?? string.Empty : string.Empty;
            // A missing or non-numeric value becomes 0, so the item still appears as out of stock
            // rather than being dropped.
            var available = row.TryGetProperty("available", out var availableElement) && availableElement.ValueKind == JsonValueKind.Number
                ? availableElement.GetDecimal()
                : 0m;
            // Last row wins for a duplicate (ItemNo, VariantCode); e.g. two rows for item A with 5
            // and 3 keep 3, unlike reservations, which are summed.
            byKey[(itemNo, variantCode)] = new ItemStock
            {
                LocationCode = locationCode,
                ItemNo = itemNo,
                VariantCode = variantCode,
                Available = available,
                SnapshotUtc = snapshotUtc,
            };
        }

        return byKey.Values.ToList();
    }

    /// <summary>
    /// Parser nyttelastens <c>reservations</c>-liste til <see cref="ItemStockReservation"/>-rader
    /// for én lokasjon. Samme (documentNo, itemNo, variantCode) kan komme fra flere linjer,
    /// så mengdene summeres.
    /// </summary>
    public static List<ItemStockReservation> ParseReservations(string json, string locationCode)
    {
        using var doc = JsonDocument.Parse(json);
        // No reservations array yields an empty list, clearing the location's local reservations.
        if (!doc.RootElement.TryGetProperty("reservations", out var reservationsElement) || reservationsElement.ValueKind != JsonValueKind.Array)
        {
            return new List<ItemStockReservation>();
        }

        var byKey = new Dictionary<(string DocumentNo, string ItemNo, string VariantCode), ItemStockReservation>();
        foreach (var row in reservationsElement.EnumerateArray())
        {
            var documentNo = row.TryGetProperty("documentNo", out var documentNoElement) ? documentNoElement.GetString() ?? string.Empty : string.Empty;
            var itemNo = row.TryGetProperty("itemNo", out var itemNoElement) ? itemNoElement.GetString() ?? string.Empty : string.Empty;
            // Both documentNo and itemNo are required; a row missing either is skipped.
            if (string.IsNullOrEmpty(documentNo) || string.IsNullOrEmpty(itemNo))
            {
                continue;
            }

            var variantCode = row.TryGetProperty("variantCode", out var variantElement) ? variantElement.GetString() ?? string.Empty : string.Empty;
            var quantity = row.TryGetProperty("quantity", out var quantityElement) && quantityElement.ValueKind == JsonValueKind.Number
                ? quantityElement.GetDecimal()
                : 0m;
            var key = (documentNo, itemNo, variantCode);
            // Quantities for the same key are added; e.g. lines of 2 and 3 on one document give
            // one row with 5.
            if (byKey.TryGetValue(key, out var existing))
            {
                existing.Quantity += quantity;
            }
            else
            {
                byKey[key] = new ItemStockReservation
                {
                    LocationCode = locationCode,
                    DocumentNo = documentNo,
                    ItemNo = itemNo,
                    VariantCode = variantCode,
                    Quantity = quantity,
                };
            }
        }

        return byKey.Values.ToList();
    }
}
