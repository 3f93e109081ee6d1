using System;
using System.Linq;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Serilog;

namespace BRARATIA.App.Services;

/// <summary>
/// Local ownership of the till's shifts — the decision, the lifecycle and the gate rule, made on the till.
/// Business Central is the ledger: the <see cref="Shift"/> card that lands is what would be posted into
/// <c>retail_shift_card</c>. Nothing here posts to BC; the push path replicates this decision there.
/// </summary>
public interface IShiftService
{
    /// <summary>The cashier's open or suspended shift, or null when they have none.</summary>
    Task<Shift?> GetOpenShiftForStaffAsync(int staffId);

    /// <summary>
    /// Opens a shift locally — the till's side of <c>POSSessionMgmt.StartShift</c> /
    /// <c>POSOpenNewShift.SetCashierDetails</c> (the BC page is the visual reference only):
    /// shift number = the in-process series (highest existing <c>NNNN-NNNN</c> + 1, UTC date),
    /// starting amount from the "Starting Amount" field (else the starting counting document),
    /// <c>shift_has_changes</c> = 1 only when the starting amount is non-zero. Local-first:
    /// always succeeds on a prepared till; the Shift card uploads in the control-plane batch and
    /// posts a deterministic starting receipt into BC. <paramref name="printStartingReceipt"/>
    /// keeps the receipt-printer choice with the caller.
    /// </summary>
    Task<Shift> OpenShiftAsync(int staffId, string storeId, decimal startingAmount,
        bool printStartingReceipt = true);

    /// <summary>The "Starting Amount must be greater than 0." text of the last open, else null.</summary>
    string? LastStartingAmountWarning { get; }

    /// <summary>
    /// Records a closing count locally — the till's side of <c>POSSessionMgmt.SetClosingAmount</c>.
    /// Last count wins while the shift is open or suspended; once closed, a count already recorded
    /// replaces nothing and a different one is credited to the drop video.
    /// </summary>
    Task<RecordClosingAmountResult> RecordClosingAmountAsync(string shiftId, decimal amount);

    /// <summary>
    /// Records an opening count locally — the till's side of <c>SetStartingAmount</c> (labelled
    /// Cash Handout where upstream) and the Resume action's "Set Starting Amount" link. A different
    /// positive first count on an open or suspended shift replaces the amount and re-baselines the
    /// drawer (<c>ShiftClosingBaseline</c>); a closed shift never changes.
    /// </summary>
    Task<RecordClosingAmountResult> RecordStartingAmountAsync(string shiftId, decimal amount);

    /// <summary>
    /// Records cash put into or taken out of the drawer of an open shift — "Add to Drawer",
    /// "Removed from Drawer", "Safe Drop" or "Bank Drop" — as the starting amount is recorded: a
    /// cash drawer entry, pushed at once and otherwise left to the drawer drain, and its slip.
    /// A drop takes its number from the store's till drop series, which is its reference.
    /// </summary>
    Task<LocalDrawerEntry> RecordDrawerEntryAsync(string shiftId, string documentType, decimal amount,
        string reasonCode = "", string comment = "", bool printSlip = true);

    /// <summary>The delivery warning of the last drawer entry, else null.</summary>
    string? LastDrawerEntryWarning { get; }

    /// <summary>
    /// Runs one shift transition locally — the till's side of <c>POSSessionMgmt.OnStatusChanged</c>.
    /// A closing count must be recorded before the shift can move to Closing or Closed. The shift
    /// card uploads in the control-plane batch; the BC guards stop anything the till cannot see.
    /// </summary>
    Task<ShiftTransitionResult> TransitionAsync(
        string shiftId, ShiftTransition transition, CancellationToken ct = default);
}

/// <summary>
/// The four requested lifecycle moves; the transition method requires a recorded closing count
/// before a shift can reach Closing or Closed.
/// </summary>
public enum ShiftTransition
{
    Open,
    Suspend,
    Resume,
    Close
}

/// <summary>Stable reason texts of the shift lifecycle.</summary>
public static class ShiftTransitionReasons
{
    /// <summary>
    /// Stable machine codes, unlike the formatted user texts below; keep their values unchanged so
    /// callers can keep matching on them.
    /// </summary>
    public const string NotFound = "SHIFT_NOT_FOUND";
    public const string AlreadyClosed = "SHIFT_ALREADY_CLOSED";

    /// <summary>
    /// Format slot {0} is the store id.
    /// </summary>
    public const string NoCashMethod =
        "Store {0} has no payment method with Default Function Cash. Set one on Store Payment Methods before opening a shift.";

    /// <summary>
    /// Format slots: {0} the drawer, {1} the shift already open on it, {2} who holds that shift.
    /// </summary>
    public const string DrawerInUse =
        "Drawer {0} already has shift {1} open for {2}. Close that shift before opening a new one on this drawer.";

    /// <summary>
    /// Both slots take the same staff member, so one argument fills the whole message.
    /// </summary>
    public const string DrawerNotSet =
        "Staff member {0} has no Drawer on the Staff card. Fill in Drawer for {0} before opening a shift.";

    /// <summary>
    /// Format slots: {0} the staff member, {1} the open shift, {2} the till it is open on.
    /// </summary>
    public const string StaffShiftOpen =
        "{0} already has shift {1} open on till {2}. Close that shift before opening a new one.";

    /// <summary>
    /// Slot {1} is followed directly by "Its", so the refusal text passed in should end with its
    /// own punctuation.
    /// </summary>
    public const string ShiftOpenRefused =
        "Business Central refused shift {0}: {1} Its sales and drawer entries stay on this till and upload once that shift is closed.";

    public const string SubscriptionNotValid =
        "No active subscription is configured. Please contact us at support@posvendor.example to activate your free one-month trial subscription or to set up your full product subscription before using POS.";
}

/// <summary>
/// Resolves which of a store's payment methods plays the cash role.
/// </summary>
public interface ITenderRoleService
{
    /// <summary>
    /// Resolves every tender role of the store in one read.
    /// </summary>
    Task<TenderRoles> ResolveAsync(string storeId, CancellationToken ct = default);
    /// <summary>
    /// Null when the store has no cash payment method, the case the NoCashMethod text reports.
    /// </summary>
    Task<string?> CashCodeAsync(string storeId, CancellationToken ct = default);
    /// <summary>
    /// A null payment method code is accepted as an argument here.
    /// </summary>
    Task<bool> IsCashAsync(string storeId, string? paymentMethodCode, CancellationToken ct = default);
}

/// <summary>The suspend path of a POS sale.</summary>
public interface ISuspendService
{
    /// <summary>
    /// Suspends the cart as one <c>SuspendedSale</c>, stocking <c>SuspendedSaleLine</c> rows exactly
    /// as the sale card carried them (lookup mode, GTIN, description and tax group are denormalised)
    /// and linking the method/line rows of the cart. Refuses an empty cart and an unset owner field.
    /// Nothing is decremented — stock is read at push; the receipt carries the suspend advisory;
    /// every suspend is a push candidate of its own.
    /// </summary>
    Task<SuspendResult> SuspendAsync(SuspendRequest request);

    /// <summary>
    /// One UI question of the register's suspend button — the counts and whether the staff member may
    /// delete (cashiers may only resume or cancel their own, PS §6). Computed fresh at call time so two
    /// registers reading at the same moment see the same counts.
    /// </summary>
    Task<StoreSuspendsResult> GetStoreSuspendsAsync(string storeId);

    /// <summary>
    /// Every active suspend of the store, oldest suspended first, each with the one lookup line the
    /// resume selection panel shows. Empty rather than throwing on a lookup failure — the panel then
    /// shows the empty message and the caller may ask again.
    /// </summary>
    Task<IReadOnlyList<SuspendedSaleSummary>> GetActiveSuspendsForStoreAsync(string storeId);

    /// <summary>
    /// Rebuilds the cart from a suspend (PS §7.6): the sale lines back in their stored order, the
    /// tender methods, the staff-id and currency suspension notes, and the suspend record closed —
    /// updated locally first, the push then closes it in BC. Two registers recalling the same
    /// suspend: whoever closes first wins, the loser gets a clean "already resumed" message with a
    /// "Start over" offer. The suspend stays recallable until its <c>ExpiresAt</c>, which
    /// is set at suspend time (the next local midnight); <see cref="ExpireOldSuspendsAsync"/> then expires it.
    /// </summary>
    Task<RecalledSale> RecallAsync(string suspendId, int recallingStaffId);

    /// <summary>
    /// Expires every active suspend whose <c>ExpiresAt</c> has passed (active → expired). Returns the count — the isolated startup pass runs it and logs the outcome, and a
    /// unit test calls it directly instead of waiting on the clock.
    /// </summary>
    Task<int> ExpireOldSuspendsAsync();

    /// <summary>
    /// Cancels a suspend outright — the recall picker's destructive action (PS §7.9). Only
    /// while the suspend is still active: once resumed or expired the till never cancels. The
    /// undecremented-stock promise is kept by construction — suspend reserved no stock and stamped no
    /// document number, so cancelling frees nothing — the note goes with the suspend, and a small push
    /// candidate carries the closed status to BC so the document is freed there too.
    /// Returns whether a cancellation actually happened.
    /// </summary>
    Task<bool> CancelSuspendAsync(string suspendId);

    /// <summary>Cancels ALL active suspends of a store as one transaction (PS §7.9). Resumed and
    /// expired suspends are never touched. Idempotent.</summary>
    Task DeleteAllActiveAsync(string storeId, int? staffId = null);

    /// <summary>
    /// Every active suspend of the store as a POS.042 transport DTO — the zero-sale-line
    /// shell rows the recall picker keeps in memory but must also reach the status-write surface, so
    /// the count the delete-all dialog quotes is the count the action actually deletes.
    /// </summary>
    Task<List<SuspendedTransactionDto>> GetActiveTransactionsAsync(string storeId, int? staffId = null);

    /// <summary>
    /// BC-faithful single-suspend delete (POS.042 Suspended Transaction page action "Delete"):
    /// hard-removes the suspend and its held rows locally first (an unmatched local sale upload is
    /// detached with it), then enqueues a small push candidate carrying the deleting marker, and records
    /// server-side tombstones that retire the shell's remaining lines before any line this install
    /// knows about. Idempotent: an already-deleted suspend returns false.
    /// </summary>
    Task<bool> DeleteAsync(string suspendId);
}

/// <summary>Hands a suspend to BC during the control-plane batch (POS.040 Create) and reports what came back.</summary>
public interface ISuspendPushService
{
    /// <summary>
    /// Returns an outcome value, so a refused suspend is reported to the caller rather than raised.
    /// </summary>
    Task<PushSuspendOutcome> TryPushAsync(SuspendedSale suspendedSale, CancellationToken ct = default);
}

/// <summary>Resolves the tender discount of one store's payment method for a payable amount.</summary>
public interface ITenderDiscountResolver
{
    /// <summary>
    /// The payable amount includes tax; the resolved discount is computed from that gross figure.
    /// </summary>
    Task<ResolvedTenderDiscount> ResolveAsync(string storeId, string paymentMethodCode,
        decimal payableInclTax, CancellationToken ct = default);
}

/// <summary>Reads the Business Central users the POS learns of through users.dataset.</summary>
public interface IUserIdentityResolver
{
    /// <summary>The staff codes the signed-in email has been mapped to.</summary>
    Task<HashSet<int>> GetStaffCodesForSignedInUserAsync(string signedInEmail, CancellationToken ct = default);

    /// <summary>The device IDs assigned to the signed-in email.</summary>
    Task<HashSet<string>> GetDeviceIdsForSignedInUserAsync(string signedInEmail, CancellationToken ct = default);

    /// <summary>The user names the signed-in email resolves to, as stored.</summary>
    Task<HashSet<string>> ResolveUserNamesAsync(string signedInEmail, CancellationToken ct = default);

    /// <summary>Whether the till holds any BC user link rows — the readiness gate's second step.</summary>
    Task<bool> UsersReceivedAsync(CancellationToken ct = default);
}

/// <summary>Builds the start-of-shift X report from a till's local copy.</summary>
public interface IXReportService
{
    /// <summary>
    /// Takes a shift id and reads only the till's local copy.
    /// </summary>
    Task<Reports.XReport> BuildAsync(string shiftId);
}

/// <summary>Builds the end-of-shift Z report from a closed till shift's local copy.</summary>
public interface IZReportService
{
    /// <summary>
    /// Takes a shift id; per its summary, the shift is expected to be closed.
    /// </summary>
    Task<Reports.ZReport> BuildAsync(string shiftId);
}

/// <summary>Prints the start-of-shift X report well under BC's retail-supported layout.</summary>
public interface IXReportPrinter
{
    /// <summary>
    /// Prints a report built by the X report service.
    /// </summary>
    Task PrintAsync(Reports.XReport report);
}

/// <summary>Prints the end-of-shift Z report well under BC's retail-supported layout.</summary>
public interface IZReportPrinter
{
    /// <summary>
    /// Prints a report built by the Z report service.
    /// </summary>
    Task PrintAsync(Reports.ZReport report);
}

/// <summary>
/// Answers whether this till may work for the signed-in user, and whether a till series is usable.
/// </summary>
public interface ITillReadinessService
{
    /// <summary>
    /// Produces a full report; the individual findings use the ReadinessCodes values.
    /// </summary>
    Task<TillReadinessReport> EvaluateAsync(string signedInEmail, CancellationToken ct = default);

    /// <summary>
    /// Null means the action is not blocked; otherwise the string is the block text to show.
    /// </summary>
    Task<string?> SeriesBlockAsync(string storeId, TillSeriesAction action,
        CancellationToken ct = default);
}

/// <summary>
/// The till cash actions whose number series SeriesBlockAsync checks.
/// </summary>
public enum TillSeriesAction
{
    SafeDrop,
    BankDrop,
    Income,
    Expense
}

/// <summary>
/// The single place that knows how to hand one transaction to Business Central.
/// </summary>
/// <remarks>
/// Exists so that "dispatch a committed sale" means the same thing from every caller. The background
/// queue drains through it; so do the parked-sale completions, which have no reason to wait for the
/// next drain, and the save path's immediate attempt. Attempting through the queue let the queue's
/// <c>InFlight</c> guard apply to those callers — a transaction already held by one drain was then
/// never sent by another, and a parked sale's completion could flip its rejected entry back to
/// pending and attempt zero without anything ever testing it against BC. The guard belongs to the
/// background drain; it does not belong to a per-transaction operation.
/// </remarks>
public interface ITransactionPushService
{
    /// <summary>
    /// Sends one transaction to Business Central and writes each entry's outcome back: accepted
    /// entries become synced with the BC timestamp recorded, rejected entries carry a short
    /// user-facing reason and stay local, and a transport failure records no outcome at all.
    /// Safe to call for a transaction the queue also drains — these are service-level
    /// transaction values and nothing is being edited.
    /// </summary>
    Task<PushAttempt> TryPushAsync(RetailTransaction tx, CancellationToken ct = default);

    /// <summary>
    /// One request for several transactions, which is how the connected drain uploads a meaningful
    /// batch. The single-transaction form couples the per-record RetailTransactionDtos to a beforeId
    /// cursor that serialises the whole drain; the batch form leaves that path untouched and is what
    /// the throughput benchmark measures.
    /// </summary>
    Task<IReadOnlyList<PushAttempt>> TryPushBatchAsync(
        IReadOnlyList<RetailTransaction> txs, CancellationToken ct = default);
}

/// <summary>
/// NotAttempted and TransportFailed record no BC verdict. Rejected entries can be retried;
/// RejectedPermanently is kept separate from them.
/// </summary>
public enum PushOutcome
{
    NotAttempted,
    Accepted,
    Rejected,
    TransportFailed,
    RejectedPermanently
}
