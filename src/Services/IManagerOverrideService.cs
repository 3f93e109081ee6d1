namespace BRARATIA.App.Services
{
    /// <summary>
    /// Manager Override flow — BC's doManagerPinVerify() funnels here when the
    /// current user lacks the required RBAC permission for a guarded operation
    /// (Return, Void, C&amp;C-cancel, …). Wraps BcApiClient.VerifyManagerOverrideAsync
    /// in the existing ConnectivityGuard pattern.
    ///
    /// Fail-closed: offline / 5xx / transport error → OverrideResult.Failure(...)
    /// and the caller (ReturnPage, HomeView C&amp;C) opens a manager's PIN dialog instead.
    /// Network-level retry is NOT attempted — the manager PIN dialog already
    /// acts as the outer retry loop. Audit: alcoholDataCheckStatus column on
    /// retailTransaction + return_Data_Check_Status on returnTransactionData +
    /// Void_Reason Std-Code (all server-side per SPEC §5).
    /// </summary>
    public interface IManagerOverrideService
    {
        /// <summary>
        /// Verify a manager's PIN for <paramref name="operation"/>. Under the hood
        /// this hits BC's wk_mgrPinVerify — BC resolves approverStaffId → Current_POS_Operator
        /// → manager-role + valrodor POS-perm → password_HashMgr compare. The raw hash
        /// never leaves BC.
        /// </summary>
        Task<OverrideResult> RequestAsync(int approverStaffId, string? approverPassword,
            string operation, string storeId, CancellationToken ct = default);

        /// <summary>
        /// Verify a Manager PIN for <paramref name="operation"/> by name lookup.
        /// Compares against Current_POS_Operator.password_HashMgr — vendor v1.4.2
        /// pin-source fix. BC resolves approver name → staffId via the per-profile
        /// query proxy, then runs the standard role + permission gate.
        /// </summary>
        Task<OverrideResult> RequestByNameAsync(string approverName, string? approverPassword,
            string operation, string storeId, CancellationToken ct = default);

        /// <summary>Check if a manager can self-approve (BcRole=Manager only, not Admin).</summary>
        Task<bool> CanSelfApproveAsync(int operatorStaffId, string operation, string storeId, CancellationToken ct = default);

        /// <summary>Cached-per-operation reason-required rule for the given store.</summary>
        Task<OverrideRule> GetRuleAsync(string operation, string storeId, CancellationToken ct = default);
    }
}
