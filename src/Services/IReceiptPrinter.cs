namespace BRARATIA.App.Services
{
    /// <summary>
    /// Composes a receipt payload from the local braratia.db and hands it to
    /// IPosPlugin.PrintReceipt / ErcPrint.dll. Returns the transaction id echoed
    /// back by the plugin — matching the C# sample's
    /// `result = PrintReceipt(String_Value)` pattern.
    /// </summary>
    public interface IReceiptPrinter
    {
        /// <summary>
        /// Prints the receipt for transactionNo and returns the transaction id the plugin echoes
        /// back.
        /// </summary>
        Task<string> PrintAsync(string transactionNo);
        /// <summary>
        /// The drawer, opening and closing slips below take the staffId that is printed on the
        /// slip.
        /// </summary>
        Task PrintClosingAmountAsync(BRARATIA.App.Services.Reports.ClosingAmountReport report, int staffId);
        Task PrintOpeningAmountAsync(OpeningAmountReport report, int staffId);
        Task PrintAddToDrawerAsync(BRARATIA.App.Services.Reports.AddToDrawerReport report, int staffId);
        Task PrintRemoveFromDrawerAsync(BRARATIA.App.Services.Reports.RemoveFromDrawerReport report, int staffId);
        Task PrintIncomeExpenseAsync(BRARATIA.App.Services.Reports.IncomeExpenseReport report, int staffId);
        /// <summary>
        /// Cash-drop and reconciliation slips take no staffId. Everything they print comes from the
        /// report itself.
        /// </summary>
        Task PrintCashDropAsync(BRARATIA.App.Services.Reports.CashDropReport report);
        Task PrintReconciliationSlipAsync(BRARATIA.App.Services.Reports.ReconciliationSlipReport report);
    }
}
