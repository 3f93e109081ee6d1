/*
 * Maps records pulled from BC entity sets onto local Entity Framework tables, one PullSyncerBase
 * subclass per table. Each subclass names its remote entity set and local DbSet, derives a
 * business key from the DTO, looks up an existing row by that key, and copies key columns in
 * ApplyKeys and the other columns in Apply. PullSyncerBase decides when these hooks run. Null
 * strings from the DTO are stored as empty strings. The payment-method syncers also turn on base
 * flags and map option text to integer codes, and PaymentMethodsSyncer deletes local rows that the
 * latest pull did not return.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

public sealed class CustomerTemplatesSyncer : PullSyncerBase<CustomerTemplateDto, CustomerTemplate>
{
    public override string EntityName => "CustomerTemplates";
    public override string EntitySet => "posCustomerTemplates";

    protected override DbSet<CustomerTemplate> Set(BraratiaDbContext db) => db.CustomerTemplates;

    /// <summary>
    /// A null Code becomes the empty key, the same value the lookup and KeysMatch use for null, so
    /// such a DTO lines up with a stored row whose Code is empty.
    /// </summary>
    protected override string BusinessKeyOf(CustomerTemplateDto dto) => dto.Code ?? string.Empty;

    /// <summary>
    /// The code is passed through as sent, with no trimming or upper-casing, unlike the normalised
    /// keys in StorePaymentMethodsSyncer.
    /// </summary>
    protected override Task<CustomerTemplate?> MatchByBusinessKeyAsync(BraratiaDbContext db, CustomerTemplateDto dto, CancellationToken ct)
        => db.CustomerTemplates.FirstOrDefaultAsync(t => t.Code == (dto.Code ?? ""), ct);

    protected override bool KeysMatch(CustomerTemplate existing, CustomerTemplateDto dto)
        => existing.Code == (dto.Code ?? "");

    protected override void ApplyKeys(CustomerTemplate e, CustomerTemplateDto dto)
        => e.Code = dto.Code ?? string.Empty;

    protected override void Apply(CustomerTemplate e, CustomerTemplateDto dto)
    {
        // Only Description and the tax flag are copied. The key column is written separately in
        // ApplyKeys.
        e.Description = dto.Description ?? string.Empty;
        e.TaxRegistrationIdMandatory = dto.TaxRegistrationIdMandatory;
    }
}

public sealed class CountryRegionsSyncer : PullSyncerBase<CountryRegionDto, CountryRegion>
{
    public override string EntityName => "CountryRegions";
    public override string EntitySet => "posCountryRegions";

    protected override DbSet<CountryRegion> Set(BraratiaDbContext db) => db.CountryRegions;

    /// <summary>
    /// Follows the same Code-keyed pattern as customer templates, with the null-to-empty fallback
    /// repeated in each of the key hooks.
    /// </summary>
    protected override string BusinessKeyOf(CountryRegionDto dto) => dto.Code ?? string.Empty;

    protected override Task<CountryRegion?> MatchByBusinessKeyAsync(BraratiaDbContext db, CountryRegionDto dto, CancellationToken ct)
        => db.CountryRegions.FirstOrDefaultAsync(c => c.Code == (dto.Code ?? ""), ct);

    protected override bool KeysMatch(CountryRegion existing, CountryRegionDto dto)
        => existing.Code == (dto.Code ?? "");

    protected override void ApplyKeys(CountryRegion e, CountryRegionDto dto)
        => e.Code = dto.Code ?? string.Empty;

    protected override void Apply(CountryRegion e, CountryRegionDto dto)
        => e.Name = dto.Name ?? string.Empty;
}

public sealed class CompanyLogoSyncer : PullSyncerBase<CompanyLogoDto, CompanyLogo>
{
    public override string EntityName => "CompanyLogo";
    public override string EntitySet => "posCompanyLogos";
    /// <summary>
    /// This syncer opts out of delta sync, as do the payment-method and transfer-line syncers
    /// below.
    /// </summary>
    protected override bool UseDeltaSync => false;

    protected override DbSet<CompanyLogo> Set(BraratiaDbContext db) => db.CompanyLogos;

    /// <summary>
    /// The Guid's default string form is the business key, the lookup value and the stored Id, so
    /// all three hooks compare the same text.
    /// </summary>
    protected override string BusinessKeyOf(CompanyLogoDto dto) => dto.SystemId.ToString();

    protected override Task<CompanyLogo?> MatchByBusinessKeyAsync(BraratiaDbContext db, CompanyLogoDto dto, CancellationToken ct)
        => db.CompanyLogos.FirstOrDefaultAsync(c => c.Id == dto.SystemId.ToString(), ct);

    protected override bool KeysMatch(CompanyLogo existing, CompanyLogoDto dto) => existing.Id == dto.SystemId.ToString();
    protected override void ApplyKeys(CompanyLogo e, CompanyLogoDto dto) => e.Id = dto.SystemId.ToString();
    /// <summary>
    /// The logo is kept as the Base64 text it arrives in. A null value becomes an empty string, not
    /// a removed row.
    /// </summary>
    protected override void Apply(CompanyLogo e, CompanyLogoDto dto) => e.LogoBase64 = dto.LogoBase64 ?? string.Empty;
}

/// <summary>
/// Payment methods master from BC.
/// </summary>
public sealed class PaymentMethodsSyncer : PullSyncerBase<PaymentMethodDto, PaymentMethod>, IRequiredForSelling
{
    public override string EntityName => "PaymentMethods";
    public override string EntitySet => "posPaymentMethods";

    // Purge previous development-only seed data before applying what BC returns.
    protected override bool PurgesDevSeed => true;
    /// <summary>
    /// Delta sync is off so that every pull returns the full list, which OnSyncCompletedAsync needs
    /// in order to spot codes that are no longer present.
    /// </summary>
    protected override bool UseDeltaSync => false;

    protected override DbSet<PaymentMethod> Set(BraratiaDbContext db) => db.PaymentMethods;

    protected override string BusinessKeyOf(PaymentMethodDto dto) => dto.PaymentMethodCode ?? string.Empty;

    protected override Task<PaymentMethod?> MatchByBusinessKeyAsync(BraratiaDbContext db, PaymentMethodDto dto, CancellationToken ct)
        => db.PaymentMethods.FirstOrDefaultAsync(p => p.Code == (dto.PaymentMethodCode ?? ""), ct);

    protected override bool KeysMatch(PaymentMethod existing, PaymentMethodDto dto)
        => existing.Code == (dto.PaymentMethodCode ?? "");

    protected override void ApplyKeys(PaymentMethod e, PaymentMethodDto dto)
        => e.Code = dto.PaymentMethodCode ?? string.Empty;

    protected override void Apply(PaymentMethod e, PaymentMethodDto dto)
    {
        e.Description      = dto.Description ?? string.Empty;
        // The decoded option is trimmed and upper-cased before matching, so " Limited" gives 1 and
        // "UNLIMITED" gives 2. Empty or any other text gives 0.
        e.Overtender       = BcOption.Decode(dto.Overtender).Trim().ToUpperInvariant() switch { "LIMITED" => 1, "UNLIMITED" => 2, _ => 0 };
        e.MaximumOvertender = dto.MaximumOvertender;
        e.ChangeTenderCode = dto.ChangeTenderCode ?? string.Empty;
        e.Currency         = dto.Currency ?? string.Empty;
        e.OpenCashDrawer   = dto.OpenCashDrawer;
        e.StoreCredit      = dto.StoreCredit;
        e.AllowReturn      = dto.AllowReturn;
        e.RequireComment   = dto.RequireCommentOnPayment;
        e.CommentPromptCaption = dto.CommentPromptCaption ?? string.Empty;
        e.SurchargePct     = dto.SurchargePct;
        // The balance-account type and default function are stored as decoded text, not mapped to
        // numbers like Overtender.
        e.BalAccType       = BcOption.Decode(dto.BalAccType);
        e.BalAccNo         = dto.BalAccNo ?? string.Empty;
        e.DefaultFunction  = BcOption.Decode(dto.DefaultFunction);
        e.AllowForStartingAmount = dto.AllowForStartingAmount;
        e.AllowForAddToDrawer    = dto.AllowForAddToDrawer;
        e.AllowForRemoveFromDrawer = dto.AllowForRemoveFromDrawer;
        e.AllowForClosingAmount  = dto.AllowForClosingAmount;
        e.EnableSafeDrop         = dto.EnableSafeDrop;
        e.EnableBankDrop         = dto.EnableBankDrop;
    }

    /// <summary>
    /// Delete local <see cref="PaymentMethod"/> rows whose Code is not present in the just-synced set.
    /// Codes are compared trimmed and case-insensitively.
    /// </summary>
    protected override async Task OnSyncCompletedAsync(BraratiaDbContext db, List<PaymentMethodDto> syncedDtos, Microsoft.Extensions.Logging.ILogger logger, CancellationToken ct)
    {
        // Builds the set of codes BC still has. Blank codes are skipped, and every kept code is
        // trimmed and upper-cased, so " cash" and "CASH" count as the same entry.
        var validCodes = syncedDtos
            .Where(d => !string.IsNullOrEmpty(d.PaymentMethodCode))
            .Select(d => d.PaymentMethodCode!.Trim().ToUpperInvariant())
            .ToHashSet();

        // Every local row is loaded and compared in memory because the comparison applies Trim and
        // ToUpperInvariant to the stored Code. If the pull returned no usable codes, validCodes is
        // empty and every local row counts as stale.
        var allLocal = await db.PaymentMethods.ToListAsync(ct);
        var staleRows = allLocal
            .Where(p => !validCodes.Contains(p.Code.Trim().ToUpperInvariant()))
            .ToList();
        // SaveChangesAsync and the log entry run only when at least one row is removed. Otherwise
        // this method writes nothing.
        if (staleRows.Count > 0)
        {
            db.PaymentMethods.RemoveRange(staleRows);
            await db.SaveChangesAsync(ct);
            logger.LogInformation("Purged {Count} stale payment method(s) from local database.", staleRows.Count);
        }
    }
}

/// <summary>
/// Per-store payment-method configuration, keyed by store and payment method code.
/// </summary>
public sealed class StorePaymentMethodsSyncer : PullSyncerBase<StorePaymentMethodDto, StorePaymentMethod>,
    IRequiredForSelling
{
    public override string EntityName => "StorePaymentMethods";
    public override string EntitySet => "storePaymentMethods";
    protected override bool PurgesDevSeed => true;
    protected override bool UseDeltaSync => false;
    /// <summary>
    /// Full reconciliation is requested together with non-delta pulls. What reconciling does is
    /// defined in PullSyncerBase.
    /// </summary>
    protected override bool ReconcilesFullSet => true;

    protected override DbSet<StorePaymentMethod> Set(BraratiaDbContext db) => db.StorePaymentMethods;

    /// <summary>
    /// Built from normalised parts, e.g. store " s1 " and code "cash" give "S1|CASH", matching what
    /// ApplyKeys stores.
    /// </summary>
    protected override string BusinessKeyOf(StorePaymentMethodDto dto)
        => BuildBusinessKey(dto.StoreId, dto.PaymentMethodCode);

    protected override Task<StorePaymentMethod?> MatchByBusinessKeyAsync(BraratiaDbContext db, StorePaymentMethodDto dto, CancellationToken ct)
    {
        // Both parts go through the same normalisation as ApplyKeys, so the query compares against
        // the stored upper-case trimmed values.
        var storeId = NormalizeCode(dto.StoreId);
        var paymentMethodCode = NormalizeCode(dto.PaymentMethodCode);
        return db.StorePaymentMethods.FirstOrDefaultAsync(
            paymentMethod => paymentMethod.StoreId == storeId && paymentMethod.PaymentMethodCode == paymentMethodCode,
            ct);
    }

    protected override bool KeysMatch(StorePaymentMethod existing, StorePaymentMethodDto dto)
    {
        var storeId = NormalizeCode(dto.StoreId);
        var paymentMethodCode = NormalizeCode(dto.PaymentMethodCode);
        return existing.StoreId == storeId && existing.PaymentMethodCode == paymentMethodCode;
    }

    protected override void ApplyKeys(StorePaymentMethod entity, StorePaymentMethodDto dto)
    {
        entity.StoreId = NormalizeCode(dto.StoreId);
        entity.PaymentMethodCode = NormalizeCode(dto.PaymentMethodCode);
    }

    protected override void Apply(StorePaymentMethod entity, StorePaymentMethodDto dto)
    {
        entity.Description = dto.Description ?? string.Empty;
        // Same mapping as PaymentMethodsSyncer: LIMITED gives 1, UNLIMITED gives 2, anything else
        // gives 0.
        entity.Overtender = BcOption.Decode(dto.Overtender).Trim().ToUpperInvariant() switch
        {
            "LIMITED" => 1,
            "UNLIMITED" => 2,
            _ => 0,
        };
        entity.MaximumOvertender = dto.MaximumOvertender;
        // Code-like fields (tender, GL accounts, surcharge item, currency) are normalised to
        // trimmed upper case. Descriptions and captions are stored as sent.
        entity.ChangeTenderCode = NormalizeCode(dto.ChangeTenderCode);
        entity.OpenCashDrawer = dto.OpenCashDrawer;
        entity.StoreCredit = dto.StoreCredit;
        entity.CountingDiffGLAccount = NormalizeCode(dto.CountingDiffGLAccount);
        entity.SurchargePct = dto.SurchargePct;
        entity.SurchargeGLAccount = NormalizeCode(dto.SurchargeGLAccount);
        entity.SurchargeItem = NormalizeCode(dto.SurchargeItem);
        entity.BalAccType = BcOption.Decode(dto.BalAccType);
        entity.BalAccNo = NormalizeCode(dto.BalAccNo);
        entity.AllowReturn = dto.AllowReturn;
        entity.DefaultFunction = BcOption.Decode(dto.DefaultFunction);
        entity.RequireComment = dto.RequireCommentOnPayment;
        entity.CommentPromptCaption = dto.CommentPromptCaption ?? string.Empty;
        entity.AllowForTenderDiscount = dto.AllowForTenderDiscount;
        entity.AllowForStartingAmount = dto.AllowForStartingAmount;
        entity.AllowForAddToDrawer = dto.AllowForAddToDrawer;
        entity.AllowForRemoveFromDrawer = dto.AllowForRemoveFromDrawer;
        entity.AllowForClosingAmount = dto.AllowForClosingAmount;
        entity.CountingRequired = dto.CountingRequired;
        entity.Currency = NormalizeCode(dto.Currency);
        entity.EnableSafeDrop = dto.EnableSafeDrop;
        entity.EnableBankDrop = dto.EnableBankDrop;
    }

    private static string BuildBusinessKey(string storeId, string paymentMethodCode)
        => $"{NormalizeCode(storeId)}|{NormalizeCode(paymentMethodCode)}";

    /// <summary>
    /// A null value becomes "", and " eur " becomes "EUR".
    /// </summary>
    private static string NormalizeCode(string value)
        => (value ?? string.Empty).Trim().ToUpperInvariant();
}
