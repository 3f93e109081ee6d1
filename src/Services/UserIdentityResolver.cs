using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>BC-synced users + their store assignments.</summary>
public class UserIdentityResolver : IUserIdentityResolver
{
    // #EXT# in a UPN identifies an external/B2B guest. A guest who also has a BC user account resolves like
    // any member cashier: identity comes from the BC User they are admin-linked to. This must not be paired
    // with a "guest → unassigned" suppression — that silently denied cashiers their assigned store.
    private const string GuestMarker = "#EXT#";

    private readonly BraratiaDbContext _db;
    private readonly ILogger<UserIdentityResolver> _logger;

    public UserIdentityResolver(BraratiaDbContext db, ILogger<UserIdentityResolver> logger)
    {
        _db = db;
        _logger = logger;
    }

    /// <summary>
    /// Staff codes explicitly admin-linked to this login's resolved BC User(s), via UserStaffLinks. Empty if
    /// none — callers serve such unlinked users with ALL stores. Union semantics: returns every staff code
    /// linked to ANY resolved User Name (not first-match-wins), so a LOV value of any of those users — or a
    /// login's generic seeded transactions — passes the gate.
    /// </summary>
    public async Task<HashSet<int>> GetStaffCodesForSignedInUserAsync(string? signedInEmail, CancellationToken ct = default)
    {
        var userNames = await ResolveUserNamesAsync(signedInEmail, ct);
        // With no resolved users the database is not queried, and the result is the same as for a
        // user with no links.
        if (userNames.Count == 0) return new HashSet<int>();

        var links = await _db.UserStaffLinks
            .Select(u => new { u.UserId, u.StaffCode })
            .ToListAsync(ct);

        // Filtering happens in memory after loading every link row. The resolved name set compares
        // ignoring case, so a link whose UserId differs only in case from the BC User Name still
        // counts.
        return links.Where(l => userNames.Contains(l.UserId)).Select(l => l.StaffCode).ToHashSet();
    }

    /// <summary>
    /// Device ids the BC user(s) resolved for this login are assigned to via BC Pos User Setup
    /// ("POS Terminal No." = ZALDAREX POS Device Id) — identity authority for store access. Union semantics like
    /// <see cref="GetStaffCodesForSignedInUserAsync"/>; empty if unlinked → caller serves all stores.
    /// </summary>
    public async Task<HashSet<string>> GetDeviceIdsForSignedInUserAsync(string? signedInEmail, CancellationToken ct = default)
    {
        var userNames = await ResolveUserNamesAsync(signedInEmail, ct);
        if (userNames.Count == 0) return new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        var setups = await _db.PosUserSetups
            .Select(u => new { u.UserId, u.ZaldarexPosDeviceId })
            .ToListAsync(ct);

        // Rows with a blank device id are dropped, so a setup row that has no terminal adds
        // nothing. The result also compares ignoring case, so "T1" and "t1" collapse to one id.
        return setups.Where(s => userNames.Contains(s.UserId) && !string.IsNullOrWhiteSpace(s.ZaldarexPosDeviceId))
                     .Select(s => s.ZaldarexPosDeviceId!)
                     .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True once the latest pos-users sync has completed at least once locally. Used to tell "this user has not
    /// been assigned a store" (synced, and still nothing) apart from "we cannot know yet" (nothing has synced) —
    /// a signed-in terminal must not be served 'no store' while it simply has no POS users cached.
    /// </summary>
    public async Task<bool> UsersReceivedAsync(CancellationToken ct = default)
        => await _db.SyncStates.AnyAsync(s => s.EntityName == "PosUsers" && s.LastSuccessUtc != null, ct);

    /// <summary>
    /// Resolves the signed-in M365 email to the user ids it represents via the BC User's Authentication Email and
    /// Contact Email. Resolved User Name is the join key to UserStaffLinks and PosUserSetups.
    /// </summary>
    public async Task<HashSet<string>> ResolveUserNamesAsync(string? signedInEmail, CancellationToken ct = default)
    {
        // Null, empty or whitespace input yields an empty set. Callers treat an empty set as
        // unlinked, which serves all stores.
        if (string.IsNullOrWhiteSpace(signedInEmail))
        {
            _logger.LogWarning("Identity match attempted with no signed-in email; no BC user can be resolved.");
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        // The input is trimmed before comparing, and the stored emails are compared exactly as
        // stored. Surrounding spaces on a BC email field will therefore never match.
        var email = signedInEmail.Trim();
        if (email.Contains(GuestMarker, StringComparison.OrdinalIgnoreCase))
        {
            // Not suppressed here anymore: a guest *with* a linked BC user is a normal member. Purely a diagnostic.
            _logger.LogWarning("B2B guest sign-in detected: {Email}. Guest identity matching is not supported.", email);
        }

        var posUsers = await _db.PosUsers.Select(u => new { u.UserName, u.AuthenticationEmail, u.ContactEmail }).ToListAsync(ct);

        var match = posUsers.Where(u => MatchesSignedInEmail(u.AuthenticationEmail, email));
        var userNames = match.Select(u => u.UserName).ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Contact Email is consulted only when no Authentication Email matched at all. One
        // authentication match therefore hides every contact-email match, and the two sources are
        // never unioned.
        if (userNames.Count == 0)
            userNames = posUsers.Where(u => MatchesSignedInEmail(u.ContactEmail, email)).Select(u => u.UserName).ToHashSet(StringComparer.OrdinalIgnoreCase);

        // The message is logged only once users have synced. Before the first sync an empty result
        // is expected and is not worth reporting.
        if (userNames.Count == 0 && await UsersReceivedAsync(ct))
            _logger.LogInformation("No BC user found for {Email}. Ensure the user is provisioned and 'Update Users from Microsoft 365' has run in BC.", email);

        return userNames;
    }

    private static bool MatchesSignedInEmail(string? storedEmail, string signedInEmail)
        => !string.IsNullOrWhiteSpace(storedEmail)
           && string.Equals(storedEmail, signedInEmail, StringComparison.OrdinalIgnoreCase);
}
