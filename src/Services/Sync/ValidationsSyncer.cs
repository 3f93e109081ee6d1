/*
 * Mirrors BC validation periods into ValidationPeriods, matching each row by ValidationPeriodId
 * with null treated as empty. It copies the date range, time-of-day strings, the seven weekday
 * flags and the decoded ValidityPeriod onto the row. Neither delta sync nor full-set
 * reconciliation is overridden, so both follow the base class defaults.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls <c>DataverseOdata.posValidations</c> (Tier 1 · Reference) — the validation
/// periods (day/time windows) a discount runs in. Keyed by <c>ValidationPeriodId</c>.
/// </summary>
public sealed class ValidationsSyncer : PullSyncerBase<ValidationDto, ValidationPeriod>
{
    public override string EntityName => "Validations";
    public override string EntitySet => "posValidations";

    protected override DbSet<ValidationPeriod> Set(BraratiaDbContext db) => db.ValidationPeriods;

    protected override string BusinessKeyOf(ValidationDto dto) => dto.ValidationPeriodId ?? string.Empty;

    protected override Task<ValidationPeriod?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, ValidationDto dto, CancellationToken ct) =>
        db.ValidationPeriods.FirstOrDefaultAsync(
            v => v.ValidationPeriodId == (dto.ValidationPeriodId ?? ""), ct);

    protected override bool KeysMatch(ValidationPeriod existing, ValidationDto dto) =>
        existing.ValidationPeriodId == (dto.ValidationPeriodId ?? "");

    protected override void ApplyKeys(ValidationPeriod e, ValidationDto dto) =>
        e.ValidationPeriodId = dto.ValidationPeriodId ?? string.Empty;

    protected override void Apply(ValidationPeriod e, ValidationDto dto)
    {
        // Text fields fall back to empty, while StartDate and EndDate are copied unchanged, so a
        // missing date stays exactly as the DTO delivered it.
        e.Description = dto.Description ?? string.Empty;
        e.StartDate = dto.StartDate;
        e.EndDate = dto.EndDate;
        e.StartTime = dto.StartTime ?? string.Empty;
        e.EndTime = dto.EndTime ?? string.Empty;
        e.Monday = dto.Monday;
        e.Tuesday = dto.Tuesday;
        e.Wednesday = dto.Wednesday;
        e.Thursday = dto.Thursday;
        e.Friday = dto.Friday;
        e.Saturday = dto.Saturday;
        e.Sunday = dto.Sunday;
        // ValidityPeriod arrives as a BC option value and is decoded the same way as the discount
        // option fields.
        e.ValidityPeriod = BcOption.Decode(dto.ValidityPeriod);
    }
}
