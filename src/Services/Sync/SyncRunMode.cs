/*
 * How a sync run went: control plane, no run, or skipped.
 */
namespace BRARATIA.App.Services.Sync;

public enum SyncRunMode
{
    ControlPlane,
    NoRun,
    SkippedAlreadyRunning
}
