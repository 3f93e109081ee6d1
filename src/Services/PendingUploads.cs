/*
 * Counts locally stored records still waiting for upload to BC. WaitingDocuments selects completed
 * Sale and Return transactions that are neither synced nor marked as failed. CountAsync runs that
 * filter as one grouped query, then separately counts drawer entries and shifts, and packs all
 * four numbers into PendingUploadCounts.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

public sealed record PendingUploadCounts(
    int Sales, int Returns, int DrawerEntries, int Shifts)
{
    /// <summary>
    /// Sum of all four kinds, e.g. 3 sales, 1 return, 2 drawer entries and 0 shifts give 6.
    /// </summary>
    public int Total => Sales + Returns + DrawerEntries + Shifts;
}

public static class PendingUploads
{
    // Vad som väntar är BC-bokföringsdokument: Sale + Return, inget annat.
    public static IQueryable<RetailTransaction> WaitingDocuments(IQueryable<RetailTransaction> transactions)
        => transactions.Where(t =>
            t.BcSyncedAt == null && t.BcUploadFailedAt == null
            && (t.DocumentType == DocumentType.Sale || t.DocumentType == DocumentType.Return)
            && t.PosStatus == PosStatus.Completed);

    // Läser räkningarna direkt från basen utan spårning.
    public static async Task<PendingUploadCounts> CountAsync(
        BraratiaDbContext db, CancellationToken ct = default)
    {
        // The grouping yields at most one row per type, and a type with nothing waiting has no
        // row, so its Sum below is 0.
        var docs = await WaitingDocuments(db.RetailTransactions.AsNoTracking())
            .GroupBy(t => t.DocumentType)
            .Select(g => new { Type = g.Key, Count = g.Count() })
            .ToListAsync(ct);
        // Entries with a recorded upload failure are left out, as failed documents are.
        var drawer = await db.LocalDrawerEntries.AsNoTracking()
            .CountAsync(e => !e.SyncedToBC && e.UploadFailedAt == null, ct);
        // A shift counts as waiting while it has no BC shift code.
        var shifts = await db.Shifts.AsNoTracking()
            .CountAsync(s => s.BcShiftCode == null, ct);
        return new PendingUploadCounts(
            docs.Where(d => d.Type == DocumentType.Sale).Sum(d => d.Count),
            docs.Where(d => d.Type == DocumentType.Return).Sum(d => d.Count),
            drawer, shifts);
    }
}
