/*
 * Mirrors BC discount headers into the Discounts table through the hooks PullSyncerBase calls.
 * BusinessKeyOf, MatchByBusinessKeyAsync, KeysMatch and ApplyKeys all reduce a DTO to the same
 * decoded Discount2Type plus Name, with a null Name treated as empty, so a row inserted in one
 * cycle is recognised again in the next.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls <c>DataverseOdata.posDiscounts</c> (Tier 1 · Reference). Keyed by the
/// composite <c>(Discount2Type, Name)</c>.
/// </summary>
public sealed class DiscountsSyncer : PullSyncerBase<DiscountDto, Discount>
{
    public override string EntityName => "Discounts";
    public override string EntitySet => "posDiscounts";

    // Full set in every cycle.
    protected override bool UseDeltaSync => false;

    // The full GET returns the complete live set, so local rows absent from it
    // are removed and a remote hard-delete becomes visible.
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<Discount> Set(BraratiaDbContext db) => db.Discounts;

    /// <summary>
    /// A null Name adds nothing to the string, so the key ends in "|", which lines up with the
    /// empty Name that ApplyKeys stores.
    /// </summary>
    protected override string BusinessKeyOf(DiscountDto dto) =>
        BcOption.Decode(dto.Discount2Type) + "|" + dto.Name;

    protected override Task<Discount?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, DiscountDto dto, CancellationToken ct)
    {
        // The option is decoded before the query, so the EF Core predicate compares against a
        // captured value rather than calling a method inside the expression.
        var type = BcOption.Decode(dto.Discount2Type);
        return db.Discounts.FirstOrDefaultAsync(
            d => d.Discount2Type == type && d.Name == (dto.Name ?? ""), ct);
    }

    protected override bool KeysMatch(Discount existing, DiscountDto dto)
    {
        var t = BcOption.Decode(dto.Discount2Type);
        return existing.Discount2Type == t && existing.Name == (dto.Name ?? "");
    }

    /// <summary>
    /// These assignments must produce the same values the lookup compares against; otherwise the
    /// next cycle would not find the row.
    /// </summary>
    protected override void ApplyKeys(Discount e, DiscountDto dto)
    {
        e.Name = dto.Name ?? string.Empty;
        e.Discount2Type = BcOption.Decode(dto.Discount2Type);
    }

    protected override void Apply(Discount e, DiscountDto dto)
    {
        // Option-typed fields go through BcOption.Decode and nullable strings fall back to empty,
        // so none of these text columns is stored as null.
        e.PublishStatus = BcOption.Decode(dto.PublishStatus);
        e.Status = BcOption.Decode(dto.Status);
        e.Currency = dto.Currency ?? string.Empty;
        e.DiscountAccount = dto.DiscountAccount ?? string.Empty;
        e.Percentageooff = dto.Percentageooff;
        e.PercentageOff = dto.PercentageOff;
        e.DateValidationType = BcOption.Decode(dto.DateValidationType);
        e.Startdate = dto.Startdate;
        e.Enddate = dto.Enddate;
        e.ValidationPeriodCode = dto.ValidationPeriod ?? string.Empty;
        e.Itemno = dto.Itemno ?? string.Empty;
        e.ItemName = dto.ItemName ?? string.Empty;
        e.StartingDate = dto.StartingDate;
        e.ExpirationDate = dto.ExpirationDate;
        e.DiscountValue = dto.DiscountValue;
        e.CalculationTypeQuantity = BcOption.Decode(dto.CalculationTypeQuantity);
        e.MinimumQuantity = dto.MinimumQuantity;
        e.Amounts = dto.Amounts;
        e.PaymentMethod = dto.PaymentMethod ?? string.Empty;
        // DiscountFunding is decoded first and then passed through TenderDiscountFunding.Normalize
        // before it is stored.
        e.DiscountFunding = TenderDiscountFunding.Normalize(BcOption.Decode(dto.DiscountFunding));
    }
}
