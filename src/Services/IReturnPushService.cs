using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Pushes local return transactions to BC.
    /// </summary>
    public interface IReturnPushService
    {
        /// <summary>
        /// Best-effort POST a return to BC. Idempotency via LocalTransactionNo
        /// (the BC return number is reused as retailTransaction.ClientTxId).
        /// </summary>
        Task TryPushAsync(BRARATIA.App.Data.Entities.RetailTransaction returnTransaction, CancellationToken ct = default);
    }
}
