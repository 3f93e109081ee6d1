/*
 * Keeps one local row per store and target currency. DTOs missing either part are rejected.
 * Accepted ones have their source currency, two exchange-rate figures and rounding precision
 * overwritten. After the run, local rows that are blank or absent from the accepted response are
 * deleted.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls the posStoreMultiCurrencies response into the app-owned
/// StoreMultiCurrencies table, keyed by (StoreId, ToCurrency). Rows missing
/// either key part are skipped.
/// </summary>
public sealed class StoreMultiCurrenciesSyncer : PullSyncerBase<StoreMultiCurrencyDto, StoreMultiCurrency>
{
    protected override bool PurgesDevSeed => true;

    public override string EntityName => "StoreMultiCurrencies";
    public override string EntitySet => "posStoreMultiCurrencies";

    // No delta: the full table is returned every sync and reconciled.
    protected override bool UseDeltaSync => false;

    protected override bool ReconcilesFullSet => true;

    protected override DbSet<StoreMultiCurrency> Set(BraratiaDbContext db) => db.StoreMultiCurrencies;

    /// <summary>
    /// Gives keys like "S1|EUR"; a null part becomes nothing in the concatenation.
    /// </summary>
    protected override string BusinessKeyOf(StoreMultiCurrencyDto dto) =>
        dto.StoreId + "|" + dto.ToCurrency;

    /// <summary>
    /// Whitespace-only parts count as missing, so " " for StoreId is rejected just like null.
    /// </summary>
    protected override bool Accept(StoreMultiCurrencyDto dto) =>
        !string.IsNullOrWhiteSpace(dto.StoreId) && !string.IsNullOrWhiteSpace(dto.ToCurrency);

    protected override Task<StoreMultiCurrency?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, StoreMultiCurrencyDto dto, CancellationToken ct) =>
        db.StoreMultiCurrencies.FirstOrDefaultAsync(
            s => s.StoreId == (dto.StoreId ?? "") && s.ToCurrency == (dto.ToCurrency ?? ""), ct);

    protected override bool KeysMatch(StoreMultiCurrency existing, StoreMultiCurrencyDto dto) =>
        existing.StoreId == (dto.StoreId ?? "") && existing.ToCurrency == (dto.ToCurrency ?? "");

    protected override void ApplyKeys(StoreMultiCurrency e, StoreMultiCurrencyDto dto)
    {
        e.StoreId = dto.StoreId ?? string.Empty;
        e.ToCurrency = dto.ToCurrency ?? string.Empty;
    }

    protected override void Apply(StoreMultiCurrency e, StoreMultiCurrencyDto dto)
    {
        // The rate and precision values are copied without range checks; only a null source
        // currency is replaced, with an empty string.
        e.FromCurrency = dto.FromCurrency ?? string.Empty;
        e.ExchangeRateLcy = dto.ExchangeRateLcy;
        e.ExchangeRateAmount = dto.ExchangeRateAmount;
        e.AmountRoundingPrecision = dto.AmountRoundingPrecision;
    }

    /// <summary>
    /// The filter repeats Accept, so rejected DTOs protect no rows. Both sides are trimmed and
    /// upper-cased, so a local "s1"/"eur" row survives a response carrying "S1 "/"EUR".
    /// </summary>
    protected override async Task OnSyncCompletedAsync(
        BraratiaDbContext db, List<StoreMultiCurrencyDto> syncedDtos, Microsoft.Extensions.Logging.ILogger logger,
        CancellationToken ct)
    {
        // Full-set stale-row purge.
        var validKeys = syncedDtos
            .Where(d => !string.IsNullOrWhiteSpace(d.StoreId) && !string.IsNullOrWhiteSpace(d.ToCurrency))
            .Select(d => d.StoreId.Trim().ToUpperInvariant() + "|" + d.ToCurrency.Trim().ToUpperInvariant())
            .ToHashSet();
        var existing = await db.StoreMultiCurrencies.ToListAsync(ct);
        // The blank checks run first, so Trim is never called on a null key part. Such rows are
        // always removed because no accepted DTO can carry a blank part.
        var staleRows = existing
            .Where(s => string.IsNullOrWhiteSpace(s.ToCurrency) || string.IsNullOrWhiteSpace(s.StoreId) ||
                        !validKeys.Contains(s.StoreId.Trim().ToUpperInvariant() + "|" +
                                            s.ToCurrency.Trim().ToUpperInvariant()))
            .ToList();
        // An empty accepted set deletes every local row; nothing is saved when no row is stale.
        if (staleRows.Count > 0)
        {
            db.StoreMultiCurrencies.RemoveRange(staleRows);
            await db.SaveChangesAsync(ct);
            logger.LogInformation(
                "Purged {Count} stale store multi-currency row(s) from local database.",
                staleRows.Count);
        }
    }
}
