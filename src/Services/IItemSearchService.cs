namespace BRARATIA.App.Services
{
    /// <summary>
    /// Item lookup window service — folds in per-variant price + available stock,
    /// respects the optional customerNo / storeId scopes BC's action accepts.
    /// </summary>
    public interface IItemSearchService
    {
        /// <summary>
        /// Free-text search returning at most limit rows, 20 by default. customerNo and storeId
        /// narrow the price and stock figures.
        /// </summary>
        Task<IReadOnlyList<ItemSearchResult>> SearchAsync(
            string query, int limit = 20, string? customerNo = null, string? storeId = null);

        /// <summary>
        /// Returns null when no item matches the barcode.
        /// </summary>
        Task<ItemSearchResult?> GetByBarcodeAsync(
            string barcode, string? customerNo = null, string? storeId = null);

        /// <summary>
        /// Returns null when the item number is unknown.
        /// </summary>
        Task<ItemSearchResult?> GetByItemNoAsync(
            string itemNo, string? customerNo = null, string? storeId = null);
    }
}
