namespace BRARATIA.App.Services
{
    /// <summary>
    /// Orchestrates a sale-line price + discount resolution. BC's customer-specific
    /// priceListsLineController surfaces everything in one round-trip — salesPrice,
    /// availableStock, and the customer's lineDiscount. (Pre-v1.3.9 this also pulled
    /// the SalesLinePrices page ordinal for per-customer special pricing; that fetch
    /// died with the BC schema flip — see SPEC §22.8 item 5.)
    ///
    /// Fails SILENT per phase: if salesPrice or discount lookup times out, the sale still proceeds
    /// at the Item Card's unit price — never blocks the operator, just logs.
    /// </summary>
    public interface IPosLineResolver
    {
        /// <summary>
        /// Resolves using the store's default currency. Never blocks the sale: on a failed phase
        /// the price falls back to the Item Card unit price.
        /// </summary>
        Task<ResolvedLine> ResolveAsync(
            string itemNo, string? variantToken, string? storeId, string? customerNo,
            decimal quantity,
            CancellationToken ct = default);

        /// <summary>
        /// Same as the overload above, but with an explicit currencyCode. A null currencyCode
        /// behaves like the overload without one.
        /// </summary>
        Task<ResolvedLine> ResolveAsync(
            string itemNo, string? variantToken, string? storeId, string? customerNo,
            decimal quantity, string? currencyCode,
            CancellationToken ct = default);

        /// <summary>
        /// Currency used for this store's transactions. May return null.
        /// </summary>
        Task<string?> ResolveTransactionCurrencyAsync(string? storeId, CancellationToken ct = default);
    }
}
