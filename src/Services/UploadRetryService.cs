using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// The manual "Retry Failed Sales" path. Touches only rows rejected by BC
/// (BcUploadFailedAt set) and releases them back to the upload queue.
/// </summary>
public interface IUploadRetryService
{
    /// <summary>Rejected sales that have not yet been uploaded successfully.</summary>
    Task<int> CountRejectedSalesAsync(CancellationToken ct = default);

    /// <summary>
    /// Releases one rejected sale back to the upload queue. Returns 1 if the
    /// sale existed and was released, otherwise 0.
    /// </summary>
    Task<int> RetrySaleAsync(string transactionNo, CancellationToken ct = default);

    /// <summary>Releases every rejected sale. Returns how many were released.</summary>
    Task<int> RetryAllSalesAsync(CancellationToken ct = default);

    /// <summary>
    /// Releases a rejected drawer movement back to the upload queue.
    /// Returns 1 if released, otherwise 0.
    /// </summary>
    Task<int> RetryDropAsync(int entryId, CancellationToken ct = default);
}

public class UploadRetryService : IUploadRetryService
{
    private readonly BraratiaDbContext _db;
    private readonly ILogger<UploadRetryService> _logger;

    public UploadRetryService(BraratiaDbContext db, ILogger<UploadRetryService> logger)
    {
        _db = db;
        _logger = logger;
    }

    /// <summary>
    /// Both conditions must hold. A sale that later synced keeps its failure stamp but is no longer
    /// counted as rejected.
    /// </summary>
    public Task<int> CountRejectedSalesAsync(CancellationToken ct = default) =>
        _db.RetailTransactions.CountAsync(t => t.BcSyncedAt == null && t.BcUploadFailedAt != null, ct);

    public async Task<int> RetrySaleAsync(string transactionNo, CancellationToken ct = default)
    {
        // ToListAsync rather than FirstOrDefault, so if duplicate numbers exist every matching
        // rejected row is released. The return value can then exceed 1.
        var sales = await _db.RetailTransactions
            .Where(t => t.No == transactionNo && t.BcSyncedAt == null && t.BcUploadFailedAt != null)
            .ToListAsync(ct);

        return await ClearSalesAsync(sales, ct);
    }

    public async Task<int> RetryAllSalesAsync(CancellationToken ct = default)
    {
        var sales = await _db.RetailTransactions
            .Where(t => t.BcSyncedAt == null && t.BcUploadFailedAt != null)
            .ToListAsync(ct);

        return await ClearSalesAsync(sales, ct);
    }

    // Release the drawer entry back to the upload queue and clear the
    // rejection note, the same way rejected sales are reset.
    public async Task<int> RetryDropAsync(int entryId, CancellationToken ct = default)
    {
        var entry = await _db.LocalDrawerEntries.FirstOrDefaultAsync(
            e => e.Id == entryId && !e.SyncedToBC && e.UploadFailedAt != null,
            ct);
        if (entry is null)
        {
            return 0;
        }

        // Clearing the failure stamp is what re-queues the entry. SyncedToBC stays false, so the
        // uploader sees it as pending.
        entry.UploadFailedAt = null;
        entry.UploadError = null;
        await _db.SaveChangesAsync(ct);

        _logger.LogInformation("Rejected drawer entry {Id} released for upload again.", entryId);
        return 1;
    }

    private async Task<int> ClearSalesAsync(List<RetailTransaction> sales, CancellationToken ct)
    {
        foreach (var sale in sales)
        {
            sale.BcUploadFailedAt = null;
            sale.BcUploadError = null;
            // The modified time is bumped so change-tracking uploads treat the row as new work.
            sale.SystemModifiedAt = DateTime.UtcNow;
        }
        // Skips the database round trip and the log line when nothing matched. Zero is still
        // returned.
        if (sales.Count > 0)
        {
            await _db.SaveChangesAsync(ct);
            _logger.LogInformation("Rejected sale(s) {Nos} released for upload again.", string.Join(", ", sales.Select(t => t.No)));
        }
        return sales.Count;
    }
}
