using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Reason Codes (POS_SETUP_SPEC §23) — the admin-editable list of "why" answers per action
    /// (sale / void / return / drawer-entry / income-expense). Thin facade over the Products-tagged
    /// reason cache; consumers read active reasons by purpose + store scope here rather than querying
    /// the local table directly, so the visibility rule (company line = public; store line = scoped)
    /// lives in one place.
    /// </summary>
    public interface IReasonService
    {
        /// <summary>
        /// Active reasons for a purpose, visible at <paramref name="storeId"/>: every company line
        /// (Store_ID empty — any store) plus that store's own lines (visibility, not an
        /// exception path). <paramref name="storeId"/> null/empty → company lines only. Ordered by
        /// Priority then Description. Company rows are tagged from the Valrodor-side pull at the upper
        /// bound, store rows after them — so a store line that shadows a company code of the same Reason
        /// Code wins the cache-by-Id and only that one surfaces here.
        /// </summary>
        Task<IReadOnlyList<Reason>> GetByPurposeAsync(
            ReasonPurpose purpose, string? storeId = null, CancellationToken ct = default);
    }
}
