/*
 * Contract for pushing one local Customer; the returned Task gives callers no success or failure
 * result.
 */
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services
{
    public interface ICustomerPushService
    {
        /// <summary>Best-effort POST.</summary>
        Task TryPushAsync(Customer customer, CancellationToken ct = default);
    }
}
