/*
 * Contract for pushing one LocalDrawerEntry; unlike IDrawerEntryPushService, it returns no
 * DrawerEntryPushOutcome.
 */
namespace BRARATIA.App.Services
{
    public interface IIncomeExpensePushService
    {
        Task TryPushAsync(Data.Entities.LocalDrawerEntry entry, CancellationToken ct = default);
    }
}
