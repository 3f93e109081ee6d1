using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// Read access to the cached POS > Administration row. Kept as its own service (rather than
    /// pushed down into ReturnsService) because the XAML screens inject this to decide which input
    /// affordances to show without reaching through the higher-level service.
    /// </summary>
    public interface IPosSettingsService
    {
        /// <summary>True if a void always demands a return/void reason. Gates the void-sale modal.</summary>
        Task<bool> GetRequireVoidReasonAsync(CancellationToken ct = default);

        /// <summary>
        /// The full cached POS > Administration row (BC POS Administration.json). Rarely null — our
        /// saved card is the floor, so a caller gets a usable card even fully offline. Exposes the
        /// admin fields without reaching through the higher-level services.
        /// </summary>
        Task<PosAdministration?> GetPosAdministrationAsync(CancellationToken ct = default);
    }
}
