/*
 * Decides whether a gated till operation may go ahead on a manager's or the operator's own
 * approval, and logs each request and self-approval check with the till's device ID. Checks by
 * staff ID go to Business Central when the till is online and a company is configured. They fall
 * back to the locally synced Staff and StoreOverrideRules tables when offline, or when a call
 * fails and connectivity has since dropped. An online manager approval stands only if the local
 * check also authorizes. Operation names are compacted before they are matched against the retired
 * set and the fixed list of gated operations.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class ManagerOverrideService : IManagerOverrideService
{
    private readonly IConnectivityService _connectivity;
    private readonly IBcApiClient _api;
    private readonly IConfigService _config;
    /// <summary>
    /// Used for the offline staff and rule lookups, and to read the till device when a decision is
    /// logged.
    /// </summary>
    private readonly BraratiaDbContext _db;
    private readonly ILogger<ManagerOverrideService> _logger;

    /// <summary>
    /// The mode goes only to the log; retired and store-missing shortcuts record "offline" even
    /// when the till is online.
    /// </summary>
    private const string ModeOnline = "online";
    private const string ModeOffline = "offline";
    /// <summary>
    /// The reason codes double as keys into ReasonMessages, which gives the user-facing text; the
    /// causes appear only in the log.
    /// </summary>
    private const string BadStaffReason = "bad-staff";
    private const string NotAuthorizedReason = "not-authorized";
    private const string NoRuleCause = "no approval required";
    private const string ByNameCause = "approval by staff name is not accepted";
    private const string RetiredCause = "this operation no longer needs approval";
    private const string StoreMissingReason = "store-missing";

    public ManagerOverrideService(IConnectivityService connectivity, IBcApiClient api,
        IConfigService config, BraratiaDbContext db, ILogger<ManagerOverrideService> logger)
    {
        _connectivity = connectivity;
        _api = api;
        _config = config;
        _db = db;
        _logger = logger;
    }

    /// <summary>
    /// Builds the decision, awaits the log write, then returns only the OverrideResult; the staff,
    /// reason and cause fields never leave the service.
    /// </summary>
    public async Task<OverrideResult> RequestAsync(int approverStaffId, string approverPassword,
        string operation, string storeId, CancellationToken ct = default)
    {
        var decision = await DecideByIdAsync(approverStaffId, approverPassword, operation, storeId, ct);
        await LogDecisionAsync("Manager approval", operation, storeId, decision, ct);
        return decision.Result;
    }

    public async Task<OverrideResult> RequestByNameAsync(string approverName, string approverPassword,
        string operation, string storeId, CancellationToken ct = default)
    {
        // Name-based approval never authorizes. A blank or null store gives the store-setup
        // message; any other input maps through BadStaffReason to "Staff not found, inactive, or
        // not assigned to this store". Connectivity only sets the logged mode.
        var decision = string.IsNullOrWhiteSpace(storeId)
            ? Deny(StoreMissingReason, "no store supplied", 0, ModeOffline)
            : Deny(BadStaffReason, ByNameCause, 0, _connectivity.IsOnline ? ModeOnline : ModeOffline);

        await LogDecisionAsync("Manager approval", operation, storeId ?? string.Empty, decision, ct);
        return decision.Result;
    }

    public async Task<bool> CanSelfApproveAsync(int operatorStaffId, string operation,
        string storeId, CancellationToken ct = default)
    {
        var decision = await DecideSelfAsync(operatorStaffId, operation, storeId, ct);
        await LogDecisionAsync("Operator approval", operation, storeId ?? string.Empty, decision, ct);
        // Both Rejected and Unavailable come back as false, so callers cannot tell a refusal from
        // an unreachable service.
        return decision.Result.Status == OverrideStatus.Authorized;
    }

    private async Task<Decision> DecideByIdAsync(int approverStaffId, string approverPassword,
        string operation, string storeId, CancellationToken ct)
    {
        // The retired check runs before the store check, so a retired operation is approved even
        // on a till with no store; the approver's ID becomes ApprovedByStaffId.
        if (IsRetired(operation))
            return Approve(approverStaffId, string.Empty, RetiredCause, ModeOffline);

        if (string.IsNullOrWhiteSpace(storeId))
            return Deny(StoreMissingReason, "no store supplied", approverStaffId, ModeOffline);

        // While offline, password and permission are judged entirely from the synced local data.
        if (!_connectivity.IsOnline)
            return await VerifyOfflineByIdAsync(approverStaffId, approverPassword, operation, storeId, ct);

        var companyId = _config.GetCurrentOrDefault().BusinessCentral.CompanyId;
        // Unavailable carries ApprovedByStaffId 0, like every non-authorized result here.
        if (string.IsNullOrEmpty(companyId))
            return new Decision(new OverrideResult(OverrideStatus.Unavailable, 0, "No Business Central company selected."),
                approverStaffId, string.Empty, string.Empty, "no company selected", ModeOnline);

        var verified = await _api.VerifyManagerOverrideAsync(companyId, approverStaffId,
            approverPassword, operation, storeId, ct);

        // Falls back only if the call failed and connectivity now reads offline; a failure while
        // still online becomes Unavailable through FromVerification.
        if (!verified.Success && !_connectivity.IsOnline)
            return await VerifyOfflineByIdAsync(approverStaffId, approverPassword, operation, storeId, ct);

        var online = FromVerification(verified, approverStaffId);
        // Rejections and Unavailable results from Business Central are returned as they are, with
        // no local check.
        if (online.Result.Status != OverrideStatus.Authorized)
            return online;

        // An online approval must also pass locally. For example, Business Central approves staff
        // 12 for a line void, but the synced row has CanApproveVoidLine false. The result is then
        // Rejected with reason not-authorized, and the cause is prefixed with the disagreement
        // note.
        var offline = await VerifyOfflineByIdAsync(approverStaffId, approverPassword, operation, storeId, ct);
        if (offline.Result.Status == OverrideStatus.Authorized)
            return online;

        // The user sees one generic message whichever local check failed; the specific reason and
        // cause go only to the log.
        return new Decision(
            new OverrideResult(OverrideStatus.Rejected, 0, "Invalid staff ID/username or password."),
            approverStaffId,
            online.ApprovingUser,
            offline.Reason,
            "Business Central approved but the till's synced data disagreed: " + offline.Cause,
            ModeOnline);
    }

    /// <summary>
    /// Follows the same order as DecideByIdAsync, but takes no password and does not cross-check an
    /// online answer against local data.
    /// </summary>
    private async Task<Decision> DecideSelfAsync(int operatorStaffId, string operation, string storeId,
        CancellationToken ct)
    {
        if (IsRetired(operation))
            return Approve(operatorStaffId, string.Empty, RetiredCause, ModeOffline);

        if (string.IsNullOrWhiteSpace(storeId))
            return Deny(StoreMissingReason, "no store supplied", operatorStaffId, ModeOffline);

        if (!_connectivity.IsOnline)
            return await CanSelfApproveOfflineAsync(operatorStaffId, operation, storeId, ct);

        var companyId = _config.GetCurrentOrDefault().BusinessCentral.CompanyId;
        if (string.IsNullOrEmpty(companyId))
            return new Decision(new OverrideResult(OverrideStatus.Unavailable, 0, null),
                operatorStaffId, string.Empty, string.Empty, "no company selected", ModeOnline);

        var decided = await _api.CanStaffApproveAsync(companyId, operatorStaffId, operation, storeId, ct);

        if (!decided.Success && !_connectivity.IsOnline)
            return await CanSelfApproveOfflineAsync(operatorStaffId, operation, storeId, ct);

        return FromVerification(decided, operatorStaffId);
    }

    private static Decision FromVerification(BcApiResult<ManagerOverrideVerification> result, int staffId)
    {
        var mapped = MapVerification(result);
        var data = result.Data;

        // Cause reads "decided by Business Central" on success, otherwise the error text or an
        // empty string.
        return new Decision(
            mapped,
            staffId,
            data?.ApprovingUserId ?? string.Empty,
            data?.Reason ?? string.Empty,
            result.Success ? "decided by Business Central" : result.ErrorMessage ?? string.Empty,
            ModeOnline);
    }

    private static OverrideResult MapVerification(BcApiResult<ManagerOverrideVerification> result)
    {
        // A failed call or missing payload becomes Unavailable and keeps the API error text when
        // there is one.
        if (!result.Success || result.Data is null)
            return new OverrideResult(OverrideStatus.Unavailable,
                0,
                result.ErrorMessage ?? "Manager approval could not be verified against Business Central.");

        var verification = result.Data;

        if (verification.Authorized)
            return new OverrideResult(OverrideStatus.Authorized, verification.ApprovedByStaffId, null);

        var reason = verification.Reason ?? string.Empty;
        // A null or unlisted reason falls back to "Authorization failed"; lookup is case-sensitive
        // with the dictionary's default comparer.
        var message = ReasonMessages.TryGetValue(reason, out var text)
            ? text
            : "Authorization failed";

        return new OverrideResult(OverrideStatus.Rejected, 0, message);
    }

    /// <summary>
    /// Some keys, such as ambiguous-name, are never produced by this class's own checks and can
    /// only arrive in verification results.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> ReasonMessages =
        new Dictionary<string, string>
        {
            ["bad-password"] = "Incorrect password",
            [NotAuthorizedReason] = "Staff does not have permission for this operation",
            [BadStaffReason] = "Staff not found, inactive, or not assigned to this store",
            ["ambiguous-name"] = "More than one staff has that name — enter the numeric Staff ID instead",
            ["unknown-operation"] = "Operation not recognized",
            [StoreMissingReason] = "This till has no store, so manager approval cannot be checked. Finish the till setup and try again.",
        };

    /// <summary>
    /// Entries must already be in compacted form, because Compact runs before lookup; an entry with
    /// spaces, underscores or hyphens could never match.
    /// </summary>
    private static readonly HashSet<string> RetiredOperations = new(StringComparer.Ordinal)
    {
        "RETRYREJECTEDUPLOAD",
        "LINEDISCOUNT",
        "TRANSACTIONDISCOUNT",
        "DISCONNECTTILL",
    };

    /// <summary>
    /// Strips whitespace, underscores and hyphens, then uppercases: " Void-Line " becomes
    /// "VOIDLINE", "line_discount" becomes "LINEDISCOUNT", and null becomes "".
    /// </summary>
    private static string Compact(string operation) =>
        new string((operation ?? string.Empty).Where(c => !char.IsWhiteSpace(c) && c != '_' && c != '-').ToArray()).ToUpperInvariant();

    private static bool IsRetired(string operation) => RetiredOperations.Contains(Compact(operation));

    /// <summary>
    /// Covers drops and sale returns as well as voids; it selects which Staff permission and
    /// approving-user columns apply.
    /// </summary>
    private enum VoidOp { Transaction, Line, Payment, SafeDrop, BankDrop, SaleReturn }

    private static bool TryMapOperation(string operation, out VoidOp op)
    {
        // On failure op is set to Transaction, so callers must check the return value before using
        // it. Many spellings reach SaleReturn, e.g. "Sales Return" compacts to "SALESRETURN".
        switch (Compact(operation))
        {
            case "VOIDTRANSACTION":
                op = VoidOp.Transaction; return true;

            case "VOIDLINE":
                op = VoidOp.Line; return true;

            case "VOIDPAYMENT":
                op = VoidOp.Payment; return true;

            case "SAFEDROP":
                op = VoidOp.SafeDrop; return true;

            case "BANKDROP":
                op = VoidOp.BankDrop; return true;

            case "SALESRETURN":
            case "SALERETURNS":
            case "SALERETURN":
            case "RETURN":
            case "RETURNS":
            case "SALESRETURNS":
            case "RETURNTRANSACTION":
            case "RETURNSTRANSACTION":
            case "SALERETURNTRANSACTION":
            case "SALESRETURNTRANSACTION":
                op = VoidOp.SaleReturn; return true;

            default:
                op = VoidOp.Transaction; return false;
        }
    }

    private static bool StoreMatches(string? ruleStoreId, string storeId)
    {
        var storeRule = (ruleStoreId ?? string.Empty).Trim();
        var store = (storeId ?? string.Empty).Trim();
        // A blank rule store, "*" or "ALL" (any case) matches every store; otherwise both values
        // are trimmed and compared case-insensitively, so rule " s01 " matches store "S01".
        return string.IsNullOrEmpty(storeRule) || storeRule == "*" ||
               string.Equals(storeRule, "ALL", StringComparison.OrdinalIgnoreCase) ||
               string.Equals(storeRule, store, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsApproverAuthorized(Staff s, VoidOp op) => op switch
    {
        VoidOp.Transaction => s.CanApproveVoidTransaction,
        VoidOp.Line => s.CanApproveVoidLine,
        VoidOp.Payment => s.CanApproveVoidPayment,
        VoidOp.SafeDrop => s.CanApproveSafeDrop,
        VoidOp.BankDrop => s.CanApproveBankDrop,
        VoidOp.SaleReturn => s.CanApproveSaleReturn,
        _ => false
    };

    private static string ApprovingUser(Staff s, VoidOp op) => op switch
    {
        VoidOp.Transaction => s.ApprovingUserVoidTransaction,
        VoidOp.Line => s.ApprovingUserVoidLine,
        VoidOp.Payment => s.ApprovingUserVoidPayment,
        VoidOp.SafeDrop => s.ApprovingUserSafeDrop,
        VoidOp.BankDrop => s.ApprovingUserBankDrop,
        VoidOp.SaleReturn => s.ApprovingUserSaleReturn,
        _ => string.Empty
    };

    /// <summary>
    /// Only Result is returned to callers; the other fields feed the log line.
    /// </summary>
    private sealed record Decision(
        OverrideResult Result,
        int StaffId,
        string ApprovingUser,
        string Reason,
        string Cause,
        string Mode);

    /// <summary>
    /// Routing through MapOffline gives local decisions the same status mapping and messages as
    /// Business Central results.
    /// </summary>
    private static Decision Approve(int staffId, string approvingUser, string cause, string mode)
        => new(MapOffline(true, staffId), staffId, approvingUser, string.Empty, cause, mode);

    /// <summary>
    /// ApprovedByStaffId is 0, but the requested staff ID is kept for the log.
    /// </summary>
    private static Decision Deny(string reason, string cause, int staffId, string mode)
        => new(MapOffline(false, 0, reason), staffId, string.Empty, reason, cause, mode);

    /// <summary>
    /// Wraps a local verdict in a successful synthetic API result so MapVerification handles it; an
    /// unknown reason falls back to "Authorization failed".
    /// </summary>
    private static OverrideResult MapOffline(bool authorized, int approvedByStaffId, string? reason = null)
        => MapVerification(new BcApiResult<ManagerOverrideVerification> { Success = true, Data = new ManagerOverrideVerification(authorized, approvedByStaffId, reason, null) });

    private async Task<Decision> VerifyOfflineByIdAsync(int approverStaffId, string approverPassword,
        string operation, string storeId, CancellationToken ct)
    {
        // The operation is mapped before any database read, so an ungated name is denied without
        // touching the Staff table.
        if (!TryMapOperation(operation, out var op))
            return Deny("unknown-operation", "operation '" + operation + "' is not a gated operation", approverStaffId, ModeOffline);

        var staff = await _db.Staff.AsNoTracking().FirstOrDefaultAsync(s => s.Id == approverStaffId, ct);

        // Checks run in order: existence, active status, store assignment, password, permission.
        // The first failure sets the logged reason.
        if (staff is null)
            return Deny(BadStaffReason, "staff not found", approverStaffId, ModeOffline);
        if (staff.Status != StaffStatus.Active)
            return Deny(BadStaffReason, "staff inactive/blocked", approverStaffId, ModeOffline);
        if (!StoreMatches(staff.Store, storeId))
            return Deny(BadStaffReason, "staff not assigned to this store", approverStaffId, ModeOffline);

        if (!StaffPassword.Matches(staff.Password, approverPassword))
            return Deny("bad-password", "password mismatch", approverStaffId, ModeOffline);

        if (!IsApproverAuthorized(staff, op))
            return Deny(NotAuthorizedReason,
                "no linked Business Central user holds the permission set for this operation, or it has not synced yet", approverStaffId, ModeOffline);

        // The synced approving user for that operation is logged alongside the staff ID.
        return Approve(staff.Id, ApprovingUser(staff, op), "linked Business Central user holds the permission set", ModeOffline);
    }

    private async Task<Decision> CanSelfApproveOfflineAsync(int operatorStaffId, string operation,
        string storeId, CancellationToken ct)
    {
        if (!TryMapOperation(operation, out var op))
            return Deny("unknown-operation", "operation '" + operation + "' is not a gated operation", operatorStaffId, ModeOffline);

        // The rule check comes before the staff lookup, so with no rule any operator ID is
        // approved, even one that is unknown or inactive.
        var ruleRequired = await ApprovalRequiredOfflineAsync(op, storeId, ct);
        if (!ruleRequired)
            return Approve(operatorStaffId, string.Empty, NoRuleCause, ModeOffline);

        // Safe drops and bank drops that have a rule are always denied for self-approval.
        if (op is not (VoidOp.Transaction or VoidOp.Line or VoidOp.Payment or VoidOp.SaleReturn))
            return Deny(NotAuthorizedReason, "this operation always asks for approval", operatorStaffId, ModeOffline);

        var s = await _db.Staff.AsNoTracking().FirstOrDefaultAsync(x => x.Id == operatorStaffId, ct);
        if (s is null || s.Status != StaffStatus.Active)
            return Deny(BadStaffReason, "operator not found or inactive", operatorStaffId, ModeOffline);
        if (!StoreMatches(s.Store, storeId))
            return Deny(BadStaffReason, "operator not assigned to this store", operatorStaffId, ModeOffline);

        // Reuses the approver permission flags: an operator may self-approve exactly when they
        // could approve the operation for someone else.
        if (!IsApproverAuthorized(s, op))
            return Deny(NotAuthorizedReason,
                "no linked Business Central user holds the permission set for this operation", operatorStaffId, ModeOffline);

        return Approve(operatorStaffId, ApprovingUser(s, op),
            "linked Business Central user holds the permission set", ModeOffline);
    }

    /// <summary>
    /// Not logged. A retired operation needs no approval; a missing store or an ungated operation
    /// is reported as needing one.
    /// </summary>
    public async Task<OverrideRule> GetRuleAsync(string operation, string storeId, CancellationToken ct = default)
    {
        if (IsRetired(operation))
            return new OverrideRule(false);

        if (string.IsNullOrWhiteSpace(storeId) || !TryMapOperation(operation, out var op))
            return new OverrideRule(true);

        var sid = storeId.Trim();
        // All rules are loaded so that the C# matching helpers can run in memory.
        var rules = await _db.StoreOverrideRules.AsNoTracking().ToListAsync(ct);
        // Takes the first matching rule and only then tests its permission set. If an earlier
        // match has a blank set and a later one does not, this returns false, where
        // ApprovalRequiredOfflineAsync's Any returns true.
        var rule = rules.FirstOrDefault(r =>
            StoreMatches(r.StoreId, sid) &&
            TryMapOperation(r.SecurityOperation, out var ro) && ro == op);

        return new OverrideRule(rule is not null && !string.IsNullOrWhiteSpace(rule.PermissionSet));
    }

    private async Task<bool> ApprovalRequiredOfflineAsync(VoidOp op, string storeId, CancellationToken ct)
    {
        var sid = (storeId ?? string.Empty).Trim();
        var rules = await _db.StoreOverrideRules.AsNoTracking().ToListAsync(ct);
        // Approval is required if any rule for this store and operation names a non-blank
        // permission set.
        return rules.Any(r =>
            StoreMatches(r.StoreId, sid) &&
            TryMapOperation(r.SecurityOperation, out var ro) && ro == op &&
            !string.IsNullOrWhiteSpace(r.PermissionSet));
    }

    private async Task LogDecisionAsync(string kind, string operation, string storeId, Decision decision,
        CancellationToken ct)
    {
        var till = await TillDevice.ReadAsync(_db, ct);
        var approved = decision.Result.Status == OverrideStatus.Authorized;
        // Approvals are logged at Information and denials at Warning; a null store has already
        // been turned into an empty string by the callers.
        _logger.Log(approved ? LogLevel.Information : LogLevel.Warning,
            "{Kind} {Decision}: staffId={StaffId} approvingUser={ApprovingUser} store={StoreId} device={DeviceId} operation={Operation} mode={Mode} reason={Reason} cause={Cause}",
            kind,
            approved ? "APPROVED" : "DENIED",
            decision.StaffId,
            decision.ApprovingUser,
            storeId,
            till.DeviceId,
            operation,
            decision.Mode,
            decision.Reason,
            decision.Cause);
    }
}
