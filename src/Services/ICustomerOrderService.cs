namespace BRARATIA.App.Services
{
    /// <summary>
    /// Customer orders (O/P/I/C prefixes) facade. BC-SERVER /spec/latest through
    /// the valrodor proxy.
    /// </summary>
    public interface ICustomerOrderService
    {
        /// <summary>
        /// Like every method here, returns BC's raw response text rather than a parsed result.
        /// </summary>
        Task<string> CreateCustomerOrderAsync(string jsonPayload, CancellationToken ct = default);
        Task<string> PostInstallmentAsync(string orderNo, decimal amount, CancellationToken ct = default);
        /// <summary>Shift-aware overload — BC writes Smart_ShiftMasterNo + Shift ID on the Confirmed
        /// tender so order-deposit cash shows up in Can Balance / Reconciliation downstream. Pass
        /// <paramref name="shiftId"/> = SessionManager.CurrentShiftNo (Shift ID lookup-bridges through
        /// BC's Shift header) and <paramref name="drawerId"/> = device DrawerId on PaymentPage deposit.
        /// Mirrors the BC sale-completion path's tender payload.</summary>
        Task<string> PostInstallmentAsync(string orderNo, decimal amount, string shiftId, string drawerId, CancellationToken ct = default);
        /// <summary>5-arg shift-aware overload + payment method: the 4-arg overload uses
        /// MethodCode="CASH" for the customer-order deposit path. This overload passes the
        /// operator's chosen tender — forwarded to the BC postInstallment endpoint so the deposit
        /// lands under the right payment method in BC.</summary>
        Task<string> PostInstallmentAsync(string orderNo, decimal amount, string shiftId, string drawerId, string? paymentMethodCode, CancellationToken ct = default);
        /// <summary>
        /// paymentKind picks which kind of payment against documentNo is refused. amount is the
        /// value being refused.
        /// </summary>
        Task<string> RefuseOrderPaymentAsync(string paymentKind, string documentNo, decimal amount, CancellationToken ct = default);
        Task<string> ShipOrderLinesAsync(string orderNo, string linesJson, CancellationToken ct = default);
        Task<string> InvoiceOrderLinesAsync(string orderNo, string linesJson, CancellationToken ct = default);
        Task<string> ShipAndInvoiceOrderLinesAsync(string orderNo, string linesJson, CancellationToken ct = default);
        Task<string> GetCustomerOrdersAsync(string storeId, int staffId, string searchQuery, CancellationToken ct = default);
        Task<string> GetCustomerOrderDetailsAsync(string orderNo, CancellationToken ct = default);
        /// <summary>
        /// Pulls customer orders from BC into local state. staffId 0 and an empty searchQuery are
        /// the unfiltered defaults.
        /// </summary>
        Task<string> SyncCustomerOrdersFromBcAsync(string storeId, int staffId = 0, string searchQuery = "", CancellationToken ct = default);
        Task<string> UpdateCustomerOrderAsync(string orderNo, string jsonPayload, CancellationToken ct = default);
        Task<string> CancelCustomerOrderAsync(string orderNo, CancellationToken ct = default);
        Task<string> AcceptCustomerOrderAsync(string orderNo, CancellationToken ct = default);

        // ─── Online Orders / Invoicing ────────────────────────────────────
        Task<string> GetOpenInvoicesForOrderAsync(string orderNo, CancellationToken ct = default);
        /// <summary>
        /// Pays an order invoice from a pre-built JSON payload. Invoice number, amount and tender
        /// all travel inside the payload.
        /// </summary>
        Task<string> PayCustomerOrderInvoiceAsync(string jsonPayload, CancellationToken ct = default);

        /// <summary>Auto-pushes all waiting (offline deposit) payments to BC when savePayments is called.</summary>
        Task<int> SendWaitingPaymentsAsync(CancellationToken ct = default);
    }
}
