/*
 * Matches each accepted rate to a local row by currency code plus the date part of its starting
 * date, and copies the rate. After the run it deletes local rows whose key is absent from the
 * accepted response.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls the posCurrencyExchangeRates response into the app-owned
/// CurrencyExchangeRates table, keyed by (CurrencyCode, StartingDate). Rows
/// without a currency code or with a non-positive rate are skipped.
/// </summary>
public sealed class CurrencyExchangeRatesSyncer : PullSyncerBase<CurrencyExchangeRateDto, CurrencyExchangeRate>
{
    protected override bool PurgesDevSeed => true;

    public override string EntityName => "CurrencyExchangeRates";
    public override string EntitySet => "posCurrencyExchangeRates";

    // No delta: the full table is returned every sync and reconciled.
    protected override bool UseDeltaSync => false;

    protected override bool ReconcilesFullSet => true;

    protected override DbSet<CurrencyExchangeRate> Set(BraratiaDbContext db) => db.CurrencyExchangeRates;

    /// <summary>
    /// The format drops the time, so two DTOs for "USD" on the same day at different times share
    /// one key.
    /// </summary>
    protected override string BusinessKeyOf(CurrencyExchangeRateDto dto) =>
        $"{dto.CurrencyCode}|{dto.StartingDate:yyyy-MM-dd}";

    protected override bool Accept(CurrencyExchangeRateDto dto) =>
        !string.IsNullOrWhiteSpace(dto.CurrencyCode) && dto.ExchangeRate > 0m;

    protected override Task<CurrencyExchangeRate?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, CurrencyExchangeRateDto dto, CancellationToken ct) =>
        db.CurrencyExchangeRates.FirstOrDefaultAsync(
            r => r.CurrencyCode == (dto.CurrencyCode ?? "") && r.StartingDate == dto.StartingDate.Date, ct);

    /// <summary>
    /// Comparing against StartingDate.Date keeps a time of day in the response from creating a
    /// second row beside the stored one.
    /// </summary>
    protected override bool KeysMatch(CurrencyExchangeRate existing, CurrencyExchangeRateDto dto) =>
        existing.CurrencyCode == (dto.CurrencyCode ?? "") && existing.StartingDate == dto.StartingDate.Date;

    protected override void ApplyKeys(CurrencyExchangeRate e, CurrencyExchangeRateDto dto)
    {
        e.CurrencyCode = dto.CurrencyCode ?? string.Empty;
        // Only the date is stored, matching the day-level key used by BusinessKeyOf and the purge.
        e.StartingDate = dto.StartingDate.Date;
    }

    protected override void Apply(CurrencyExchangeRate e, CurrencyExchangeRateDto dto)
    {
        e.ExchangeRate = dto.ExchangeRate;
    }

    /// <summary>
    /// The purge filter repeats the Accept rule, so rejected DTOs protect no rows. Keys are trimmed
    /// and upper-cased on both sides, so a local "usd" row survives a response carrying "USD ".
    /// </summary>
    protected override async Task OnSyncCompletedAsync(
        BraratiaDbContext db, List<CurrencyExchangeRateDto> syncedDtos, Microsoft.Extensions.Logging.ILogger logger,
        CancellationToken ct)
    {
        // Full-set stale-row purge.
        var validKeys = syncedDtos
            .Where(d => !string.IsNullOrWhiteSpace(d.CurrencyCode) && d.ExchangeRate > 0m)
            .Select(d => d.CurrencyCode.Trim().ToUpperInvariant() + "|" + d.StartingDate.Date.ToString("yyyy-MM-dd"))
            .ToHashSet();
        var existing = await db.CurrencyExchangeRates.ToListAsync(ct);
        var staleRows = existing
            .Where(r => !validKeys.Contains(
                r.CurrencyCode.Trim().ToUpperInvariant() + "|" + r.StartingDate.Date.ToString("yyyy-MM-dd")))
            .ToList();
        // With no accepted DTO the key set is empty and every local rate row is removed; nothing
        // is saved when no row is stale.
        if (staleRows.Count > 0)
        {
            db.CurrencyExchangeRates.RemoveRange(staleRows);
            await db.SaveChangesAsync(ct);
            logger.LogInformation(
                "Purged {Count} stale currency exchange rate row(s) from local database.",
                staleRows.Count);
        }
    }
}
