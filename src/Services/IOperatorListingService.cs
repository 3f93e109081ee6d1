using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Home for the staff-picker list logic used by every operator surface
    /// (shift-open dropdown, verify-password-by-me dialog, switch-sales-person
    /// CDU). Encapsulates the device → store → role → POS-access pipeline so the
    /// caller doesn't repeat the 4-step flow inline. If an email-keyed override table is later
    /// introduced on the BC side, its call lives inside this service and every consumer picks
    /// it up automatically.
    /// </summary>
    public interface IOperatorListingService
    {
        /// <summary>
        /// Returns the staff list visible on this POS device for
        /// <paramref name="signedInEmail"/> — the NAVUserPassword.authenticationEmail of the
        /// operator signed into the outer dev shell. That email IS the operator's userID; it is
        /// the anchor for every device/store/operator query. Empty/null → no valid anchor →
        /// <see cref="OperatorListResult.NoUserEmail"/>. Fails SOFT — on any BC error the result
        /// carries <see cref="OperatorListResult.LookupError"/> instead of throwing, because every
        /// caller (shift-open, CDU, login) must never crash the POST-AUTH flow on a visible-staff
        /// lookup failure (unlike the label-lookup <c>StaffCache</c>, which MUST fail LOUD if
        /// BRARATIA would as a result cache an empty staff set that later poisons the switch-sales-person
        /// dialog's name join). <paramref name="devMode"/> mirrors <c>convert-to-455-auth</c>:
        /// dev → <c>?auth</c> + password-derived secret; prod → bearer + <c>getStaffSecret</c>.
        ///
        /// <para>v1.4.2: <see cref="OperatorListResult.Operators"/> rows now also carry
        /// <c>PasswordHash</c> (Zalrano-SHA1 hex), <c>Email</c>, and the 5 MS scope flags. The first
        /// three feed the per-PIN auth path (<see cref="IOperatorAuthService.LoginAsync"/> and
        /// <see cref="IManagerOverrideService.RequestByNameAsync"/>) so the typed PIN never leaves the
        /// POS. Scope flags drive the operator-management UI gates. The mgr PIN equivalent
        /// (<c>PasswordHashMgr</c>) is intentionally not surfaced here — Manager Override verifies via
        /// <c>verifyMgrPin</c> which hashes server-side.</para>
        /// </summary>
        Task<OperatorListResult> GetStaffForCurrentDeviceAsync(string? signedInEmail, bool devMode, CancellationToken ct = default);
    }
}
