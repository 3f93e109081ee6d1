using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posUserStaffLinks into UserStaffLinks: the per-user salesperson
/// affiliations. This is a full-set pull.
/// </summary>
public sealed class UserStaffSyncer
    : PullSyncerBase<UserStaffLinkDto, UserStaffLink>, IRequiredForSelling
{
    public override string EntityName => "UserStaffLinks";
    public override string EntitySet => "posUserStaffLinks";

    /// <summary>
    /// Purges the seeded development rows once a pull has downloaded the table.
    /// </summary>
    protected override bool PurgesDevSeed => true;
    protected override bool UseDeltaSync => false;
    protected override bool ReconcilesFullSet => true;
    protected override DbSet<UserStaffLink> Set(BraratiaDbContext db) => db.UserStaffLinks;
    /// <summary>
    /// The key keeps UserId as sent, so the same user in another casing gives a different key here
    /// while KeysMatch treats it as equal.
    /// </summary>
    protected override string BusinessKeyOf(UserStaffLinkDto dto) => $"{dto.UserId}|{dto.StaffCode}";

    protected override Task<UserStaffLink?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, UserStaffLinkDto dto, CancellationToken ct)
        => db.UserStaffLinks.FirstOrDefaultAsync(u => u.UserId == (dto.UserId ?? "")
                                                      && u.StaffCode == dto.StaffCode, ct);

    protected override void ApplyKeys(UserStaffLink e, UserStaffLinkDto dto)
    {
        e.UserId = dto.UserId ?? string.Empty;
        e.StaffCode = dto.StaffCode;
    }

    protected override void Apply(UserStaffLink e, UserStaffLinkDto dto)
    {
        // No payload fields beyond the natural key (UserId, StaffCode).
    }

    /// <summary>
    /// UserId compares ignoring case, while StaffCode must match exactly.
    /// </summary>
    protected override bool KeysMatch(UserStaffLink e, UserStaffLinkDto dto)
        => string.Equals(e.UserId, dto.UserId ?? string.Empty, StringComparison.OrdinalIgnoreCase)
           && e.StaffCode == dto.StaffCode;
}
