using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Income/Expense accounts and operations. Read accounts cache-first (never hits BC —
    /// nothing pushed this session yet → empty), push via POST ADMIN?operation=IncomeExpenseTransaction.
    /// The drawer-round-trip guard (DrawerEntryLog) enforces that an IE must be paired with a prior
    /// DrawerEntry for the same shift. No parenthesis balancing — the pair amounts aren't required to match.
    /// </summary>
    public interface IIncomeExpenseService
    {
        /// <summary>Cached Income/Expense accounts for this store (GET guards standard BC tables).</summary>
        Task<IReadOnlyList<IncomeExpenseAccount>> GetAccountsAsync(
            string storeId, CancellationToken ct = default);

        /// <summary>
        /// Post an Income or Expense transaction. Enqueues a LocalDrawerEntry (Category = IncomeExpense)
        /// for the durable push, then inserts an IncomeExpenseTransaction row (Pending/60s) for the
        /// immediate BC push — same split as drawer entries. Accepts optional ShiftId, DrawerId, and Type.
        /// </summary>
        Task<IncomeExpensePostResult> PostTransactionAsync(
            string storeId, int staffId, string deviceId,
            string reasonCode, decimal amount, string notes,
            string? shiftId = null, string? drawerId = null, string? type = null,
            CancellationToken ct = default);
    }
}
