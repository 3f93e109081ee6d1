using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posVatSetups into local VatSetups - the full VAT Bus. Posting Group x VAT Prod. Posting Group
/// setup, including VATCalculationType and VATIdentifier. An item's taxGroupCode joins against the VAT
/// Prod. Posting Group here, resolved against the customer's VAT Bus. Posting Group.
/// </summary>
public sealed class VatSetupsSyncer : PullSyncerBase<VatSetupDto, VatSetup>, IRequiredForSelling
{
    public override string EntityName => "VatSetups";
    public override string EntitySet => "posVatSetups";

    protected override DbSet<VatSetup> Set(BraratiaDbContext db) => db.VatSetups;

    /// <summary>
    /// One row per business/product group pair, keyed as "&lt;bus&gt;|&lt;prod&gt;". A null group
    /// concatenates as empty.
    /// </summary>
    protected override string BusinessKeyOf(VatSetupDto dto)
        => dto.VatBusPostingGroup + "|" + dto.VatProdPostingGroup;

    /// <summary>
    /// Null groups compare as the empty string, the same normalization KeysMatch and ApplyKeys use,
    /// so lookups stay consistent.
    /// </summary>
    protected override Task<VatSetup?> MatchByBusinessKeyAsync(BraratiaDbContext db, VatSetupDto dto, CancellationToken ct)
        => db.VatSetups.FirstOrDefaultAsync(v =>
            v.VatBusPostingGroup == (dto.VatBusPostingGroup ?? "") && v.VatProdPostingGroup == (dto.VatProdPostingGroup ?? ""), ct);

    protected override bool KeysMatch(VatSetup existing, VatSetupDto dto)
        => existing.VatBusPostingGroup == (dto.VatBusPostingGroup ?? "") && existing.VatProdPostingGroup == (dto.VatProdPostingGroup ?? "");

    protected override void ApplyKeys(VatSetup e, VatSetupDto dto)
    {
        e.VatBusPostingGroup = dto.VatBusPostingGroup ?? string.Empty;
        e.VatProdPostingGroup = dto.VatProdPostingGroup ?? string.Empty;
    }

    protected override void Apply(VatSetup e, VatSetupDto dto)
    {
        // The percentage, calculation type and identifier are stored as delivered. How they
        // combine is decided where the sales line reads them.
        e.VatPct = dto.VatPct;
        e.VatCalculationType = dto.VatCalculationType;
        e.VatIdentifier = dto.VatIdentifier;
    }
}
