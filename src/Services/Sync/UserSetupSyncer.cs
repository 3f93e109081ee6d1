/*
 * Maps downloaded user setup rows onto local PosUserSetup records, matched on UserId, with a null
 * UserId treated as an empty string.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posUserSetups into PosUserSetups: the per-user device and
/// salesperson association. The download wins over the local row.
/// </summary>
public sealed class UserSetupSyncer
    : PullSyncerBase<UserSetupDto, PosUserSetup>, IRequiredForSelling, IDeviceBindingSource
{
    public override string EntityName => "UserSetups";
    public override string EntitySet => "posUserSetups";

    protected override DbSet<PosUserSetup> Set(BraratiaDbContext db) => db.PosUserSetups;
    protected override string BusinessKeyOf(UserSetupDto dto) => dto.UserId ?? string.Empty;

    protected override Task<PosUserSetup?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, UserSetupDto dto, CancellationToken ct)
        => db.PosUserSetups.FirstOrDefaultAsync(u => u.UserId == (dto.UserId ?? ""), ct);

    protected override void ApplyKeys(PosUserSetup e, UserSetupDto dto)
    {
        e.UserId = dto.UserId ?? string.Empty;
    }

    protected override void Apply(PosUserSetup e, UserSetupDto dto)
    {
        // Both fields are overwritten unconditionally, so a null in the download clears the local
        // device or salesperson value.
        e.ZaldarexPosDeviceId = dto.ZaldarexPosDeviceId;
        e.SalespersonPurchaserCode = dto.SalespersonPurchaserCode;
    }

    /// <summary>
    /// Case is ignored, so a local "USER1" matches a downloaded "user1", while the database lookup
    /// above uses plain equality.
    /// </summary>
    protected override bool KeysMatch(PosUserSetup e, UserSetupDto dto)
        => string.Equals(e.UserId, dto.UserId ?? string.Empty, StringComparison.OrdinalIgnoreCase);
}
