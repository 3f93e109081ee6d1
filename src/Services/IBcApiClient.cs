using System.Net.Http.Json;
using BRARATIA.App.Configuration;
using BRARATIA.App.Services.Sync;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// HTTPS client for Business Central API v2.0. Owns token acquisition
    /// and a shared HttpClient instance tuned for the POS hot path.
    /// </summary>
    public interface IBcApiClient
    {
        /// <summary>
        /// Fetch the list of BC companies accessible to the signed-in user.
        /// Used by Settings to populate the company picker.
        /// </summary>
        Task<BcApiResult<IReadOnlyList<BcCompany>>> GetCompaniesAsync();

        /// <summary>
        /// Cheap connectivity probe used by the StatusBar to flip between
        /// connected / sync-pending / offline modes.
        /// Issues a HEAD request against $metadata and returns the observed
        /// latency. On any failure (DNS, TCP, timeout, HTTP error) returns
        /// BcConnectionStatus with IsConnected=false and the reason in Error.
        /// </summary>
        Task<BcConnectionStatus> CheckConnectivityAsync(System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Delta-read a BC entity set scoped to the configured company.
        /// First call passes <paramref name="cursor"/> as null/empty and both
        /// the current page and <c>deltaLink</c> come back set. For follow-ups
        /// use <see cref="GetDeltaNextAsync{T}"/> against the returned
        /// <c>nextLink</c>.
        /// </summary>
        Task<DeltaResult<T>> GetDeltaAsync<T>(
            string companyId, string entitySet, string cursor,
            int batchSize = 0, string? extraFilter = null,
            System.Threading.CancellationToken ct = default)
            where T : IHasSystemMeta;

        /// <summary>
        /// Follow-up page of a delta read. Pass the nextLink returned by the previous call
        /// verbatim; the link already carries company, entity set and filter, so none of them is
        /// repeated here.
        /// </summary>
        Task<DeltaResult<T>> GetDeltaNextAsync<T>(
            string nextLink, int batchSize = 0,
            System.Threading.CancellationToken ct = default)
            where T : IHasSystemMeta;

        /// <summary>
        /// Fetch a single BC store by its Code — used by the Settings check
        /// button to confirm the store code in config.json actually resolves
        /// in the active company.
        /// </summary>
        Task<BcApiResult<StoreDto>> GetStoreAsync(
            string companyId, string storeId,
            System.Threading.CancellationToken ct = default);

        // ─── Returns lookup ─────────────────────────────────────────

        /// <summary>
        /// Lookup BC retail transaction headers whose receipt_Document_No
        /// matches <paramref name="receiptNo"/>. Used by the return-start
        /// dialog when the staff switches to "Lookup via BC" mode — allows
        /// finding receipts that were never synced locally (e.g. because the
        /// POS was offline at the time, or they were rung up elsewhere).
        /// The BC header carries company-wide scope — store-boundary checks
        /// are enforced by the caller once it has the full transaction view.
        /// </summary>
        Task<BcApiResult<IReadOnlyList<RetailTransactionPullDto>>> LookupReceiptAsync(
            string companyId, string receiptNo,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Fetch BC retail transaction headers (POST ADMIN) — Store × POS
        /// Terminal × date window. Drives Transactions, TransactionLines,
        /// and Z-report menus in LIVE mode. Response is paged (100/page);
        /// this method follows nextLink until exhausted.
        ///
        /// <para>BC's v2.0 $filter only supports a narrow subset of literal
        /// types (it rejects Guid and DateTime literals outright), so the
        /// date window and Guid lookups would throw "ungültig". The caller
        /// (HistorySource) pushes the filter into the single
        /// string-typed <c>filter</c> query param and we implement a
        /// minimal <c>key=quoted-value</c> translator for that string.
        /// Supported keys: <c>documentNo</c> (eq), <c>storeNo</c> (eq),
        /// <c>staffId</c> (eq int), <c>createdFromUtc</c> /
        /// <c>createdToUtc</c> (ge / le, ISO 8601 strings).</para>
        /// </summary>
        Task<BcApiResult<IReadOnlyList<RetailTransactionPullDto>>> GetRetailTransactionsAsync(
            string companyId, string storeId, string deviceId,
            DateTime fromUtc, DateTime toUtc,
            System.Threading.CancellationToken ct = default);

        // ─── Manager override ────────────────────────────────────────

        /// <summary>
        /// Verify a Manager PIN for a Manager-Override operation. BC checks
        /// manager role + valrodor POS-perm on Current_POS_Operator, then
        /// compares password_Hash (SHA256) to database.hashMgrPin(staff,
        /// pin). Per-manager proxy queries hide other staff's PIN hashes
        /// from this profile. The hashed bytes never cross the wire — BC
        /// returns only {ok:true, approverId}.
        ///
        /// <para>Operations: "return", "void", "click_collect_cancel",
        /// "discount". Returns ok=false (not an HTTP error) on PIN
        /// mismatch, caller branches on verification.OK.</para>
        /// </summary>
        Task<BcApiResult<ManagerOverrideVerification>> VerifyManagerOverrideAsync(
            string companyId, int approverStaffId, string approverPassword,
            string operation, string storeId,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Name-keyed variant of VerifyManagerOverrideAsync for callers that hold the approver's
        /// name rather than a staff id. A PIN mismatch still comes back as a non-OK verification,
        /// not as an HTTP error.
        /// </summary>
        Task<BcApiResult<ManagerOverrideVerification>> VerifyManagerOverrideByNameAsync(
            string companyId, string approverName, string approverPassword,
            string operation, string storeId,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Check if a manager can self-approve an override (BcRole=Manager only,
        /// not Admin). Returns ok=false if the manager would need someone else
        /// to approve.
        /// </summary>
        Task<BcApiResult<ManagerOverrideVerification>> CanStaffApproveAsync(
            string companyId, int staffId, string operation, string storeId,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Notify BC at shift open with start DateTime, drawer ID, and client key for retry
        /// idempotency. Called after local commit to trigger BC shift tracking and drawer
        /// audit. OpenedAtUtc must match the local Shift.ClockInUtc for reconciliation.
        /// Returns ShiftOpenResult with BC header ID.
        /// </summary>
        Task<BcApiResult<ShiftOpenResult>> OpenShiftAsync(
            string companyId, string storeId, int staffId,
            DateTime startDateTimeUtc, Guid clientKey,
            string? ownerUserName, string? deviceId,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Generic shift lifecycle push. <paramref name="transitionType"/> is one of
        /// "close", "reallocate", "hold", "resume". <paramref name="shiftNo"/>
        /// must be the BC ShiftNo (not a system GUID) for non-open transitions —
        /// callers pass Shift.ShiftNo.
        /// </summary>
        Task<BcApiResult<ShiftOpenResult>> PushShiftTransitionAsync(
            string companyId, string storeCode, string deviceId, string shiftNo,
            string transitionType, string ownerUserName, DateTime transitionAtUtc,
            Guid clientKey, System.Threading.CancellationToken ct = default,
            ShiftReconciliationPayload? reconciliation = null);

        // ─── Cash drop ────────────────────────────────────────────────────

        /// <summary>
        /// POST a cash drop record to BC. Uses the legacy POST action
        /// (no drawer_ID needed — BC resolves via store). The env var
        /// BC_DRAWER_ID scopes the write server-side. Idempotency via
        /// clientKey — BC returns the existing record on retry (§9).
        /// </summary>
        Task<BcApiResult<CashDropPushResult>> PostCashDropAsync(
            string companyId, string storeId, string deviceId, string shiftNo,
            int staffId, string drawerId,
            string dropType, string paymentMethod,
            decimal amount, string reference,
            Guid clientKey,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Post a drawer entry (add or remove). Calls POST ADMIN/AddToDrawer
        /// with type=1 (add), or POST ADMIN/RemoveCash with type=2 (remove).
        /// Idempotency via clientKey — BC returns the existing record on retry
        /// (§9). Returns the server-assigned entryNo.
        /// </summary>
        Task<BcApiResult<DrawerEntryPushResult>> PostDrawerEntryAsync(
            string companyId, string storeId, string deviceId, string shiftNo,
            int staffId, string drawerId,
            string entryType, string paymentMethod,
            decimal amount, string reasonCode,
            string comment, DateTime postedAtUtc,
            Guid clientKey,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Push a completed POS retail transaction to BC via POST ADMIN with
        /// operation 'processTransaction'. BC assigns DocumentNo via the
        /// 'VALRODOR POS Doc No.' NS (prefix 'TR'), independent of the POS
        /// receipt_Document_No. Idempotency via clientKey — BC returns the
        /// existing record on retry (§9).
        /// </summary>
        Task<BcApiResult<TransactionPushResult>> PushTransactionAsync(
            string companyId, Guid clientKey, string storeId, string deviceId,
            string payloadJson,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Push up to 10 transactions in a single batch POST. Each item
        /// gets its own clientKey + idempotency. One HTTP round-trip for
        /// all items. Returns null on network error (whole batch failed);
        /// caller falls back to per-item flush.
        /// </summary>
        Task<TransactionPushBatchResult?> PushTransactionsBatchAsync(
            string companyId,
            IReadOnlyList<TransactionPushRequest> requests,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Push a local return to BC via the ProcessReturn action with
        /// operation 'processReturn'. BC assigns its own DocumentNo via the
        /// POS Return NS (prefix RE). Idempotency via clientKey.
        /// </summary>
        Task<BcApiResult<ReturnPushResult>> PushReturnAsync(
            string companyId,
            string localReturnNo, Guid clientKey,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Pushes a suspended sale as a pre-serialised JSON payload. Only the company id is passed
        /// separately, so store, device and staff must travel inside payloadJson.
        /// </summary>
        Task<BcApiResult<SuspendPushResult>> PushSuspendAsync(
            string companyId, string payloadJson,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Suspended sales held in BC for a store, created at or after createdFromUtc. Lets a
        /// terminal see sales parked on another device, not just its local ones.
        /// </summary>
        Task<BcApiResult<IReadOnlyList<BcSuspendedSaleDto>>> GetStoreSuspendedSalesAsync(
            string companyId, string storeId, DateTime createdFromUtc,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Resumes a sale suspended in BC, addressed by its BC documentNo. staffId names the
        /// operator picking it up.
        /// </summary>
        Task<BcApiResult<BcResumeResultDto>> ResumeRemoteSuspendAsync(
            string companyId, string storeId, string documentNo, int staffId,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Post an Income/Expense transaction from BC to the General Journal.
        /// Withdrawal (IE Posting Type = Debit) debits from account to drawer.
        /// Deposit (IE Posting Type = Credit) credits from account to drawer.
        /// BC DrawerEntryLog records audit trail.
        /// </summary>
        Task<BcApiResult<IncomeExpensePostResult>> PostIncomeExpenseAsync(
            string companyId, string storeId, int staffId, string deviceId,
            Services.IncomeExpenseRequest request,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// GET ADMIN?operation=getShiftDrawerHistory or getDrawerHistory.
        /// Fetches BC-side drawer entry history for a given shift or drawer.
        /// </summary>
        Task<BcApiResult<IReadOnlyList<BcDrawerHistoryDto>>> GetShiftDrawerHistoryAsync(
            string companyId, string storeId, string shiftNo,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Drawer-scoped history, keyed by both drawerId and shiftId, as opposed to
        /// GetShiftDrawerHistoryAsync, which is keyed by shiftNo only.
        /// </summary>
        Task<BcApiResult<IReadOnlyList<BcDrawerHistoryDto>>> GetDrawerHistoryAsync(
            string companyId, string storeId, string drawerId, string shiftId,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// POST ADMIN?operation=createDrawerHistoryEntry.
        /// Records a drawer event in BC-side DrawerEntryLog for audit trail.
        /// </summary>
        Task<BcApiResult<BcDrawerHistoryDto>> CreateDrawerHistoryEntryAsync(
            string companyId, BcDrawerHistoryDto entry,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// GET ADMIN?operation=getCompanyCurrency. Returns the company's
        /// banking currency ISO code, used by POS to label amounts.
        /// </summary>
        Task<BcApiResult<string>> GetCompanyCurrencyAsync(string companyId);

        /// <summary>
        /// GET item-lookup-entries filtered by item + variant. Returns
        /// per-location inventory for locations whose Type = Store.
        /// </summary>
        Task<BcApiResult<IReadOnlyList<InventoryLookupDto>>> GetInventoryLookupAsync(
            string companyId, string storeId, string itemNo, string variantCode,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// Maps each receipt number to whether BC has posted it. storeId optionally narrows the
        /// lookup. Receipt numbers BC does not know may be missing from the dictionary, so callers
        /// should not index it blindly.
        /// </summary>
        Task<BcApiResult<IReadOnlyDictionary<string, bool>>> GetRetailOrderPostedStatusesAsync(
            string companyId, IEnumerable<string> receiptNos,
            string? storeId = null,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// GET ADMIN?operation=getDistributionSchedules. Read-only list of BC·PoS Distribution
        /// Schedule rows for the device's company, ordered by priority asc. The caller
        /// caches the result; runtime consumption (per-item pick) ships later.
        /// </summary>
        Task<BcApiResult<IReadOnlyList<BcDistributionScheduleDto>>> GetDistributionSchedulesAsync(
            string companyId, System.Threading.CancellationToken ct = default);

        /// <summary>
        /// GET ADMIN?operation=checkPosAccess. Drives the decommissioned-device
        /// gate: true keeps running, false hard-locks. The actual role check is server-side;
        /// this just probes.
        /// </summary>
        Task<BcApiResult<bool>> CheckPosAccessAsync(
            string companyId, System.Threading.CancellationToken ct = default);

        /// <summary>
        /// GET ADMIN?operation=getSyncJobs. Every BC·PoS Sync Setup row, DocSetId = Entity.
        /// This is the admin-controlled list a client syncs — add/remove a row in BC and it
        /// appears/disappears here, no app build or DB change needed.
        /// </summary>
        Task<BcApiResult<IReadOnlyList<BcSyncJobDto>>> GetSyncJobsAsync(
            string companyId, System.Threading.CancellationToken ct = default);

        /// <summary>
        /// GET ADMIN?operation=getSyncJobEntities. The BC·PoS Spec Detail pull rows (whole
        /// syncing profile), DocSetId = SpecId. Sync rules only (Flow Type = sendLastVersion).
        /// </summary>
        Task<BcApiResult<IReadOnlyList<BcSyncJobEntityDto>>> GetSyncJobEntitiesAsync(
            string companyId, System.Threading.CancellationToken ct = default);

        /// <summary>
        /// POST ADMIN?operation=reportSyncSession. Records one finished sync run in BC (the
        /// Sync Session Log) and returns its EntryNo — keep it on the local SyncCheckpoint row
        /// so the per-job detail can hang off it later.
        /// </summary>
        Task<BcApiResult<BcSyncSessionResult>> ReportSyncSessionAsync(
            string companyId, BcSyncSessionReport report,
            System.Threading.CancellationToken ct = default);

        /// <summary>
        /// POST ADMIN?operation=reportSyncSessionDetail. Records one job's outcome under the
        /// session ReportSyncSessionAsync created (Sync Session Log Detail).
        /// </summary>
        Task<BcApiResult<bool>> ReportSyncSessionDetailAsync(
            string companyId, BcSyncSessionDetailReport detail,
            System.Threading.CancellationToken ct = default);

        // ─── Device management ────────────────────────────────────────────

        /// <summary>Device myself — single round-trip. Returns null when not found.</summary>
        Task<BcApiResult<BcDeviceRegistrationDto>> GetDeviceRegistrationAsync(string companyId, string deviceId, System.Threading.CancellationToken ct = default);

        /// <summary>
        /// GET POS Device by External_POS_Device_ID. Returns null body when the
        /// device row is missing — distinct from a network failure (Error != null).
        /// </summary>
        Task<BcApiResult<BraraTiaDeviceDto>> GetPosDeviceAsync(
            string companyId, string deviceId,
            System.Threading.CancellationToken ct = default);

        /// <summary>Register or update this device in BC via POST ADMIN. deviceName is required for first-ever registration.</summary>
        Task<BcApiResult<BcDeviceRegistrationDto>> RegisterDeviceAsync(string companyId, string deviceId, string? deviceName, string appVersion, System.Threading.CancellationToken ct = default);

        /// <summary>Update lastSeen + appVersion + pending queue depth on BC POS Device.</summary>
        Task<BcApiResult<bool>> SendDeviceHeartbeatAsync(string companyId, Guid deviceSystemId, int queueDepth, string appVersion, System.Threading.CancellationToken ct = default);

        // ─── Customers ────────────────────────────────────────────────────

        /// <summary>POST a new customer to Business Central.</summary>
        Task<BcApiResult<BcCustomerDto>> CreateCustomerAsync(string companyId, BcCustomerDto customer, System.Threading.CancellationToken ct = default);

        /// <summary>GET customers matching a filter field, e.g. "name", "phoneNo", "email", "paymentTermsCode".</summary>
        Task<BcApiResult<IReadOnlyList<BcCustomerDto>>> SearchCustomersAsync(string companyId, string filterField, string filterValue, System.Threading.CancellationToken ct = default);

        /// <summary>PATCH an existing customer in Business Central using its system ID.</summary>
        Task<BcApiResult<BcCustomerDto>> UpdateCustomerAsync(string companyId, Guid systemId, BcCustomerDto customer, System.Threading.CancellationToken ct = default);

        // ─── Customer ingest (POST new customers via AL background session) ───

        /// <summary>
        /// POST a new customer to BC using the temporary ingest pipeline. Returns
        /// Pending status; poll CheckCustomerIngestAsync until Posted or Failed.
        /// </summary>
        Task<BcApiResult<CustomerCreateIngestResult>> CreateCustomerViaIngestAsync(string companyId, Guid clientKey, string customerTemplateCode, BcCustomerDto customer, System.Threading.CancellationToken ct = default);
        /// <summary>
        /// Staged create: same inputs as CreateCustomerViaIngestAsync, keyed by clientKey so a
        /// retried call lands on the same ingest job.
        /// </summary>
        Task<BcApiResult<CustomerCreateIngestResult>> StageCustomerCreateAsync(string companyId, Guid clientKey, string customerTemplateCode, BcCustomerDto customer, System.Threading.CancellationToken ct = default);
        /// <summary>
        /// Staged update of an existing customer, addressed by its BC customerNo rather than a
        /// system id. Also keyed by clientKey for retries.
        /// </summary>
        Task<BcApiResult<CustomerCreateIngestResult>> StageCustomerUpdateAsync(string companyId, Guid clientKey, string customerNo, BcCustomerDto customer, System.Threading.CancellationToken ct = default);

        /// <summary>POST a new ship-to address to Business Central.</summary>
        Task<BcApiResult<BcShipToAddressDto>> CreateShipToAddressAsync(string companyId, BcShipToAddressDto shipTo, System.Threading.CancellationToken ct = default);

        /// <summary>POST a new ship-to address via BC·PoS Ingest. Returns a job to poll for the Code BC assigns.</summary>
        Task<BcApiResult<Sync.ShipToCreateIngestResult>> CreateShipToViaIngestAsync(
            string companyId, Guid clientKey, BcShipToAddressDto shipTo,
            CancellationToken ct = default);

        // ─── Transfer Orders (§15.A) ──────────────────────────────────────

        /// <summary>Create a new Transfer Order in BC.</summary>
        Task<BcApiResult<Sync.TransferOrderDto>> CreateTransferOrderAsync(string companyId, Sync.CreateTransferOrderDto order, System.Threading.CancellationToken ct = default);

        /// <summary>Add a line to an existing Transfer Order.</summary>
        Task<BcApiResult<Sync.TransferOrderLineDto>> CreateTransferOrderLineAsync(string companyId, Sync.CreateTransferOrderLineDto line, System.Threading.CancellationToken ct = default);

        /// <summary>Ship a Transfer Order and get the posted Transfer Shipment No.</summary>
        Task<BcApiResult<Sync.TransferPostResult>> ShipTransferOrderAsync(string companyId, string documentNo, List<Sync.ShipLineRequest> lines, System.Threading.CancellationToken ct = default);

        /// <summary>Receive a Transfer Order and get the posted Transfer Receipt No.</summary>
        Task<BcApiResult<Sync.TransferPostResult>> ReceiveTransferOrderAsync(string companyId, string documentNo, List<Sync.ReceiveLineRequest> lines, System.Threading.CancellationToken ct = default);

        /// <summary>Get list of all open Transfer Order No. values.</summary>
        Task<BcApiResult<System.Collections.Generic.List<string>>> GetAllTransferOrderNosAsync(string companyId, System.Threading.CancellationToken ct = default);

        /// <summary>Create a new Transfer Order via ADMIN action as fallback.</summary>
        Task<BcApiResult<Sync.TransferOrderDto>> CreateTransferOrderViaActionAsync(string companyId, Sync.CreateTransferOrderDto order, System.Collections.Generic.List<Sync.CreateTransferOrderLineDto> lines, System.Threading.CancellationToken ct = default);

        /// <summary>GET ship-to addresses for a specific customer.</summary>
        Task<BcApiResult<IReadOnlyList<BcShipToAddressDto>>> GetShipToAddressesAsync(string companyId, string customerNo, System.Threading.CancellationToken ct = default);

        /// <summary>PATCH an existing ship-to address using its system ID.</summary>
        Task<BcApiResult<BcShipToAddressDto>> UpdateShipToAddressAsync(string companyId, Guid systemId, BcShipToAddressDto shipTo, System.Threading.CancellationToken ct = default);

        /// <summary>DELETE a ship-to address by its system ID.</summary>
        Task<BcApiResult<bool>> DeleteShipToAddressAsync(string companyId, Guid systemId, System.Threading.CancellationToken ct = default);

        // ─── Customer Orders (orderEndpoint via ADMIN) ────────────────────────

        /// <summary>POST create a new customer order. If no lines are provided, the endpoint creates a mock order.</summary>
        Task<BcApiResult<string>> CreateCustomerOrderAsync(string companyId, string jsonText, System.Threading.CancellationToken ct = default);

        /// <summary>POST the installment JSON array to Query 50050.</summary>
        Task<BcApiResult<string>> PostCustomerOrderInstallmentAsync(string companyId, string orderNo, decimal installmentAmt, string shiftNo = "", string drawerId = "", string paymentMethodCode = "", System.Threading.CancellationToken ct = default);

        /// <summary>POST ship action for the provided sales lines JSON array.
        /// linesJson is expected to be: {"lines":[{"orderNo":"","lineNo":"","qty":0},...]}</summary>
        Task<BcApiResult<string>> ShipCustomerOrderLinesAsync(string companyId, string orderNo, string linesJson, System.Threading.CancellationToken ct = default);

        /// <summary>POST invoice action for the provided sales lines JSON array.
        /// linesJson is expected to be: {"lines":[{"orderNo":"","lineNo":"","qty":0},...]}</summary>
        Task<BcApiResult<string>> InvoiceCustomerOrderLinesAsync(string companyId, string orderNo, string linesJson, System.Threading.CancellationToken ct = default);

        /// <summary>POST ship and invoice action for the provided sales lines JSON array in a single request.
        /// linesJson is expected to be: {"lines":[{"orderNo":"","lineNo":"","qty":0},...]}</summary>
        Task<BcApiResult<string>> ShipAndInvoiceCustomerOrderLinesAsync(string companyId, string orderNo, string linesJson, System.Threading.CancellationToken ct = default);

        /// <summary>POST ADMIN action to search and retrieve list of Customer Orders</summary>
        Task<BcApiResult<string>> GetCustomerOrdersAsync(string companyId, string storeId, int staffId, string searchQuery, System.Threading.CancellationToken ct = default);

        /// <summary>POST ADMIN action to search and retrieve list of Customer Orders (overload without staffId)</summary>
        Task<BcApiResult<string>> GetCustomerOrdersAsync(string companyId, string storeId, string searchQuery, System.Threading.CancellationToken ct = default);

        /// <summary>POST ADMIN action to retrieve inventory per location (getStoreStock)</summary>
        Task<BcApiResult<string>> GetStoreStockAsync(string companyId, string locationCode, System.Threading.CancellationToken ct = default);

        /// <summary>POST ADMIN action to determine which O/R documents are fully redeemed.
        /// Posts a JSON array of retail order IDs (receipt numbers); the BC action
        /// returns { documentStatuses: [{ documentNo, redeemed }] }.
        /// </summary>
        Task<BcApiResult<string>> GetOrderReceiptStatusAsync(string companyId, string storeId, IReadOnlyCollection<string> receiptNos, System.Threading.CancellationToken ct = default);

        /// <summary>
        /// The customer-order calls below return BC's raw response text. Callers parse it
        /// themselves.
        /// </summary>
        Task<BcApiResult<string>> GetCustomerOrderDetailsAsync(string companyId, string orderNo, System.Threading.CancellationToken ct = default);
        Task<BcApiResult<string>> UpdateCustomerOrderAsync(string companyId, string orderNo, string jsonText, System.Threading.CancellationToken ct = default);
        Task<BcApiResult<string>> CancelCustomerOrderAsync(string companyId, string orderNo, System.Threading.CancellationToken ct = default);
        Task<BcApiResult<string>> AcceptCustomerOrderAsync(string companyId, string orderNo, System.Threading.CancellationToken ct = default);

        /// <summary>Post payment on invoice for online orders</summary>
        Task<BcApiResult<string>> PostInvoicePaymentAsync(string companyId, string invoiceNo, decimal amount, string paymentMethodCode, string storeId, int staffId, string shiftNo = "", string drawerId = "", System.Threading.CancellationToken ct = default);
    }
}
