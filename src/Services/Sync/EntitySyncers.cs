using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

// ---------------------------------------------------------------
// ValidationLists — pulled plain master data. Reference data the POS only
// reads. Match by ValidationPeriodId.
// ---------------------------------------------------------------
public sealed class ValidationListsSyncer : PullSyncerBase<ValidationListDto, ValidationListEntry>
{
    public override string EntityName => "ValidationLists";
    public override string EntitySet => "posValidationLists";

    protected override DbSet<ValidationListEntry> Set(BraratiaDbContext db) => db.ValidationListEntries;
    /// <summary>
    /// A missing ValidationPeriodId becomes the empty string, so every keyless record lands on one
    /// shared local row.
    /// </summary>
    protected override string BusinessKeyOf(ValidationListDto dto) => dto.ValidationPeriodId ?? string.Empty;

    /// <summary>
    /// The lookup, the in-memory check and the stored key must all map null to the empty string the
    /// same way, or a keyless record would match in one path and not the other and be inserted
    /// twice.
    /// </summary>
    protected override Task<ValidationListEntry?> MatchByBusinessKeyAsync(BraratiaDbContext db, ValidationListDto dto, CancellationToken ct)
        => db.ValidationListEntries.FirstOrDefaultAsync(v => v.ValidationPeriodId == (dto.ValidationPeriodId ?? ""), ct);
    protected override bool KeysMatch(ValidationListEntry existing, ValidationListDto dto)
        => existing.ValidationPeriodId == (dto.ValidationPeriodId ?? "");
    protected override void ApplyKeys(ValidationListEntry e, ValidationListDto dto) => e.ValidationPeriodId = dto.ValidationPeriodId ?? string.Empty;

    /// <summary>
    /// Only the description is copied; the period id is written through ApplyKeys.
    /// </summary>
    protected override void Apply(ValidationListEntry e, ValidationListDto dto) => e.Description = dto.Description ?? string.Empty;
}

// ---------------------------------------------------------------
// PricingPriority — pulled plain master data whose payload carries the
// identifying PricingPriorityName. Match by PricingPriorityName.
// ---------------------------------------------------------------
public sealed class PricingPrioritiesSyncer : PullSyncerBase<PricingPriorityDto, PricingPriorityRow>
{
    public override string EntityName => "PricingPriorities";
    public override string EntitySet => "posPricingPriorities";

    protected override DbSet<PricingPriorityRow> Set(BraratiaDbContext db) => db.PricingPriorities;
    /// <summary>
    /// As with validation lists, a null name collapses to the empty string, so keyless priorities
    /// share one row.
    /// </summary>
    protected override string BusinessKeyOf(PricingPriorityDto dto) => dto.PricingPriorityName ?? string.Empty;

    protected override Task<PricingPriorityRow?> MatchByBusinessKeyAsync(BraratiaDbContext db, PricingPriorityDto dto, CancellationToken ct)
        => db.PricingPriorities.FirstOrDefaultAsync(p => p.PricingPriorityName == (dto.PricingPriorityName ?? ""), ct);
    protected override bool KeysMatch(PricingPriorityRow existing, PricingPriorityDto dto)
        => existing.PricingPriorityName == (dto.PricingPriorityName ?? "");
    protected override void ApplyKeys(PricingPriorityRow e, PricingPriorityDto dto) => e.PricingPriorityName = dto.PricingPriorityName ?? string.Empty;

    /// <summary>
    /// The priority value is copied as received, with no range check.
    /// </summary>
    protected override void Apply(PricingPriorityRow e, PricingPriorityDto dto) => e.PricingPriority = dto.PricingPriority;
}

// ---------------------------------------------------------------
// posAdministrations — the Administration read the shell uses for the POS
// behaviour flags: close-item-list, stockout warning, sales posting method,
// payment deletion, drawer opening, exact methods, manual unit price,
// void reason and multi-currency payments. Reference data the POS only reads.
//
// It is required for selling, and the behaviour flags must describe the
// remote Administration rather than a seeded copy. Hence PurgesDevSeed:
// clear-then-write whenever the pull completes.
//
// Pulled by whole-entity refresh rather than delta.
// ---------------------------------------------------------------
public sealed class AdministrationsSyncer
    : PullSyncerBase<AdministrationDto, PosAdministration>, IRequiredForSelling
{
    public override string EntityName => "Administrations";
    public override string EntitySet => "posAdministrations";
    /// <summary>
    /// Any seeded settings row is cleared before the pulled rows are written, so selling never runs
    /// on local defaults once a pull has completed.
    /// </summary>
    protected override bool PurgesDevSeed => true;

    // The base query refreshes the whole entity each pull.
    protected override bool UseDeltaSync => false;

    protected override DbSet<PosAdministration> Set(BraratiaDbContext db) => db.PosAdministrations;
    /// <summary>
    /// Settings rows are keyed by Code; a null code is stored as the empty string.
    /// </summary>
    protected override string BusinessKeyOf(AdministrationDto dto) => dto.Code ?? string.Empty;

    protected override Task<PosAdministration?> MatchByBusinessKeyAsync(BraratiaDbContext db, AdministrationDto dto, CancellationToken ct)
        => db.PosAdministrations.FirstOrDefaultAsync(a => a.Code == (dto.Code ?? ""), ct);
    protected override bool KeysMatch(PosAdministration existing, AdministrationDto dto)
        => existing.Code == (dto.Code ?? "");
    protected override void ApplyKeys(PosAdministration e, AdministrationDto dto) => e.Code = dto.Code ?? string.Empty;

    /// <summary>
    /// Every behaviour flag is overwritten on each pull, so a local edit lasts only until the next
    /// refresh.
    /// </summary>
    protected override void Apply(PosAdministration e, AdministrationDto dto)
    {
        e.CloseItemListOnSelect = dto.CloseItemListOnSelect;
        e.StockoutWarningAtPos = dto.StockoutWarningAtPos;
        // The posting method arrives as an option value and is stored in its decoded form; the
        // other flags are copied unchanged.
        e.SalesPostingMethod = BcOption.Decode(dto.SalesPostingMethod);
        e.DeletePayment = dto.DeletePayment;
        e.OpenDrawerWithoutSale = dto.OpenDrawerWithoutSale;
        e.ShowExactMethods = dto.ShowExactMethods;
        e.ManualUnitPrice = dto.ManualUnitPrice;
        e.RequireVoidReason = dto.RequireVoidReason;
        e.MultiCurrencyPayments = dto.MultiCurrencyPayments;
    }
}
