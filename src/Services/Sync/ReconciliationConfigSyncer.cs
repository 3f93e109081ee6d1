using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Syncs the day-end reconciliation configuration from Business Central
/// (beta.8). The BC side is the single source of truth: this pull writes every
/// rule and limit locally, and the POS never invents a default.
///
/// Source: the existing posRetailParameters read API (no new BC endpoint).
/// One row per environment.
/// </summary>
public sealed class ReconciliationConfigSyncer
    : PullSyncerBase<ReconciliationConfigDto, ReconciliationConfig>, IRequiredForSelling
{
    public const string Endpoint = "posRetailParameters";
    public override string EntityName => "ReconciliationConfig";
    public override string EntitySet => Endpoint;
    /// <summary>
    /// Always a full pull, because the config is a single small row.
    /// </summary>
    protected override bool UseDeltaSync => false;

    protected override DbSet<ReconciliationConfig> Set(BraratiaDbContext db) => db.ReconciliationConfigs;
    /// <summary>
    /// The config is keyed on No; with one row per environment, a changed No creates a new row
    /// rather than updating the old one.
    /// </summary>
    protected override string BusinessKeyOf(ReconciliationConfigDto dto) => dto.No.ToString();
    protected override Task<ReconciliationConfig?> MatchByBusinessKeyAsync(BraratiaDbContext db, ReconciliationConfigDto dto, CancellationToken ct)
        => db.ReconciliationConfigs.FirstOrDefaultAsync(c => c.No == dto.No, ct);
    protected override bool KeysMatch(ReconciliationConfig existing, ReconciliationConfigDto dto) => existing.No == dto.No;
    protected override void ApplyKeys(ReconciliationConfig e, ReconciliationConfigDto dto) => e.No = dto.No;

    protected override void Apply(ReconciliationConfig e, ReconciliationConfigDto dto)
    {
        e.EnableDayEndReconciliation = dto.EnableDayEndReconciliation;
        e.BlockCloseOnDiscrepancy = dto.BlockCloseOnDiscrepancy;
        e.DiscrepancyReasonCodeMandatory = dto.DiscrepancyReasonCodeMandatory;
        e.OverShortTolerance = dto.OverShortTolerance;
        e.AmountRoundingPrecision = dto.AmountRoundingPrecision;
        e.UnitAmountRoundingPrecision = dto.UnitAmountRoundingPrecision;
        e.SubscriptionValid = dto.SubscriptionValid;
        // Missing text fields are stored as empty strings, so local readers never see null for
        // these columns.
        e.SubscriptionInvalidReason = dto.SubscriptionInvalidReason ?? string.Empty;
        e.LicenceToken = dto.LicenceToken ?? string.Empty;
        // An all-zero GUID from BC is stored as null, so "no subscription" has one local
        // representation rather than two.
        e.SubscriptionGuid = dto.SubscriptionGuid == Guid.Empty
            ? null
            : dto.SubscriptionGuid;
        e.TimeZone = dto.TimeZone ?? string.Empty;

        // Receipt paper contract (beta.8.1 fw-1). Optional from BC: the old
        // default-width behavior is the safe fallback for a BC that has not
        // shipped the fields yet.
        e.ReceiptPaperWidthMm = dto.ReceiptPaperWidthMm;
        // These receipt values are copied as they arrive, with no local substitution;
        // ReceiptPaperSettings decides how absent values are handled.
        e.ReceiptSideMarginMm = dto.ReceiptSideMarginMm;
        e.BarcodeQuietZoneMm = dto.BarcodeQuietZoneMm;
        e.ReceiptPrinterDpi = dto.ReceiptPrinterDpi;
        e.MinBarcodeBarDots = dto.MinBarcodeBarDots;
    }

    // The receipt page geometry is derived in one place (ReceiptPaperSettings).
    // Read back from the SAVED row the receipt printer actually uses (what you
    // save is what prints).
    protected override async Task OnSyncCompletedAsync(
        BraratiaDbContext db, List<ReconciliationConfigDto> syncedDtos,
        ILogger logger, CancellationToken ct)
    {
        // Runs after the save, so the page geometry is rebuilt from the stored row the printer
        // reads. A false result only logs a warning; the sync itself is not failed.
        if (!await ReceiptPaperSettings.ApplyAsync(db, ct))
            logger.LogWarning("{Message}", "The receipt paper settings have not been received from Business Central. Sync the till, then print again.");
    }
}
