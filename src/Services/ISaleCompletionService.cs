namespace BRARATIA.App.Services
{
    /// <summary>
    /// Persists a sale locally and kicks a background POST to BC. Orchestrates
    /// number reservation → ISalePostingService.CommitAsync → plugin print →
    /// stock decrement → device counter backfill. Returns the composed receipt number.
    /// </summary>
    public interface ISaleCompletionService
    {
        /// <summary>
        /// Runs number reservation, commit, print and stock decrement in that order, because the
        /// reserved number becomes the receipt number.
        /// </summary>
        Task<CompleteSaleResult> CompleteSaleAsync(CompleteSaleRequest request);
        /// <summary>
        /// Returns null when no local transaction has that number.
        /// </summary>
        Task<BRARATIA.App.Data.Entities.RetailTransaction?> GetTransactionAsync(string transactionNo);
    }
}
