using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls OData <c>posUsers</c> into the local <c>PosUsers</c> cache,
/// keyed on the user name. Lets the login screen resolve users that
/// weren't seeded locally.
/// </summary>
public sealed class PosUsersSyncer
    : PullSyncerBase<PosUserDto, PosUser>, IDeviceBindingSource
{
    public const string Entity = "PosUsers";
    private readonly ILogger<PosUsersSyncer> _logger;

    protected override bool UseDeltaSync => false;
    public PosUsersSyncer(ILogger<PosUsersSyncer> logger) { _logger = logger; }

    public override string EntityName => Entity;
    public override string EntitySet => "posUsers";
    protected override DbSet<PosUser> Set(BraratiaDbContext db) => db.PosUsers;
    /// <summary>
    /// Users are keyed on UserName, so a null name maps to the empty key.
    /// </summary>
    protected override string BusinessKeyOf(PosUserDto dto) => dto.UserName ?? string.Empty;

    protected override Task<PosUser?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, PosUserDto dto, CancellationToken ct)
        => db.PosUsers.FirstOrDefaultAsync(u => u.UserName == (dto.UserName ?? ""), ct);

    protected override void ApplyKeys(PosUser e, PosUserDto dto)
    {
        e.UserName = dto.UserName ?? string.Empty;
    }

    protected override void Apply(PosUser e, PosUserDto dto)
    {
        // Both emails are copied as sent, so a null from the pull clears the local value.
        e.AuthenticationEmail = dto.AuthenticationEmail;
        e.ContactEmail = dto.ContactEmail;

        // A cached row without an authentication email cannot be matched by
        // email identity.
        if (string.IsNullOrWhiteSpace(dto.AuthenticationEmail))
        {
            _logger.LogWarning(
                "posUsers: row {SystemId} has no authentication email; identity match will not resolve this user.",
                dto.SystemId);
        }
    }

    /// <summary>
    /// UserName compares ignoring case.
    /// </summary>
    protected override bool KeysMatch(PosUser e, PosUserDto dto)
        => string.Equals(e.UserName, dto.UserName ?? string.Empty, StringComparison.OrdinalIgnoreCase);
}
