/*
 * Loads UI preferences synchronously and saves them asynchronously.
 */
using System.Text.Json;
using System.Threading.Tasks;

namespace BRARATIA.App.Services;

public interface IUiPreferencesStore
{
    UiPreferences Load();

    Task SaveAsync(UiPreferences preferences);
}
