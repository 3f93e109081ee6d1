using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using Microsoft.Extensions.Hosting;
using Serilog;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// The whole first-run sync.
/// </summary>
public interface IInitialSyncService
{
    /// <summary>
    /// Whether the first-run sync has already finished.
    /// </summary>
    Task<bool> IsCompleteAsync(CancellationToken ct = default);

    /// <summary>
    /// The outcome includes the three InitialSyncState values.
    /// </summary>
    Task<InitialSyncOutcome> RunAsync(CancellationToken ct = default);

    /// <summary>
    /// Returns whether a reset was actually carried out.
    /// </summary>
    Task<bool> ResetForNewSignInAsync(CancellationToken ct = default);

    /// <summary>
    /// Returns the number of rows back-filled.
    /// </summary>
    Task<int> BackfillOpenGateAsync(CancellationToken ct = default);
}

/// <summary>The three states of the first-run answer.</summary>
public enum InitialSyncState
{
    /// <summary>The first-run sync succeeded for the selected device.</summary>
    Complete,

    /// <summary>No device record was found for this device id; the pick-another screen runs.</summary>
    NeedsDevicePick,

    /// <summary>Any other failure.</summary>
    Failed
}
