using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>What one restore pass rebuilt.</summary>
public sealed record ShiftRestoreResult(int ShiftsRestored, int DrawerRowsRestored, int SalesRestored, int RowsSkipped);

/// <summary>
/// Rebuilds shifts lost in a datastore reset. An open shift of this device that came back only
/// through the shift download (it has no idempotency key of this till) gets its drawer entries
/// from Business Central's drawer history and its sales from Business Central's receipts, and is
/// flagged <see cref="Shift.RestoredAfterReset"/>.
/// </summary>
public static class ShiftRestore
{
    public static async Task<ShiftRestoreResult> RestoreAsync(
        BraratiaDbContext db, IBcApiClient api, string companyId, string deviceId, ILogger logger, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(companyId) || string.IsNullOrWhiteSpace(deviceId))
            return new ShiftRestoreResult(0, 0, 0, 0);

        var lost = await db.Shifts
            .Where(s => s.DeviceId == deviceId
                && s.Status != ShiftStatus.Closed
                && s.IdempotencyKey == string.Empty
                && s.RestoreCompletedAt == null
                && s.BcShiftCode != null)
            .ToListAsync(ct);

        int shifts = 0, rows = 0, sales = 0, skipped = 0;
        foreach (var shift in lost)
        {
            ct.ThrowIfCancellationRequested();

            var history = await api.GetShiftDrawerHistoryAsync(companyId, shift.StoreId, shift.BcShiftCode!, ct);
            var receipts = await api.GetRetailTransactionsAsync(
                companyId, shift.StoreId, deviceId, shift.StartDateTime, DateTime.UtcNow, ct);
            // Without both lists the shift is left unmarked, so the next download tries again.
            if (!history.Success || !receipts.Success)
            {
                logger.LogWarning("Shift {ShiftId} could not be restored yet: {Error}",
                    shift.ShiftId, history.ErrorMessage ?? receipts.ErrorMessage);
                continue;
            }

            foreach (var entry in history.Data ?? Array.Empty<BcDrawerHistoryDto>())
            {
                // Only entries this till sent carry its key; without one a copy could not be
                // told apart from the original on the next upload.
                if (entry.ClientIdempotencyKey is not { } key || key == Guid.Empty)
                {
                    skipped++;
                    continue;
                }

                var keyText = key.ToString();
                if (await db.LocalDrawerEntries.AnyAsync(e => e.IdempotencyKey == keyText, ct))
                    continue;

                db.LocalDrawerEntries.Add(new LocalDrawerEntry
                {
                    ShiftNo = shift.ShiftId,
                    DrawerId = entry.DrawerId,
                    DocumentType = entry.DocumentType,
                    Description = entry.Description,
                    PaymentMethod = entry.PaymentMethod,
                    Amount = entry.Amount,
                    StaffId = entry.StaffId,
                    PostingDate = entry.PostingDate,
                    PostingTime = entry.PostingTime,
                    StoreId = entry.StoreId,
                    ReasonCode = entry.ReasonCode,
                    CurrencyCode = entry.CurrencyCode,
                    SyncedToBC = true,
                    IdempotencyKey = keyText,
                });
                rows++;
            }

            var queued = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var dto in (receipts.Data ?? Array.Empty<RetailTransactionPullDto>())
                .Where(d => string.Equals(d.ShiftId, shift.ShiftId, StringComparison.OrdinalIgnoreCase))
                .Where(ReturnWindowBackfillSyncer.AcceptForBackfill))
            {
                var present = await db.RetailTransactions.AnyAsync(
                    t => t.SystemId == dto.SystemId
                        || (!string.IsNullOrEmpty(t.ReceiptNo) && t.ReceiptNo == dto.ReceiptNo)
                        || t.No == dto.No,
                    ct);
                if (present || !queued.Add(dto.No)) continue;

                db.RetailTransactions.Add(ReturnWindowBackfillSyncer.MapHeader(dto));
                sales++;
            }

            shift.RestoredAfterReset = true;
            shift.RestoreCompletedAt = DateTime.UtcNow;
            await db.SaveChangesAsync(ct);
            shifts++;
        }

        return new ShiftRestoreResult(shifts, rows, sales, skipped);
    }
}
