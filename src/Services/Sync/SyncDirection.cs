/*
 * Whether a sync pulls, pushes or does both; Pull is the default.
 */
namespace BRARATIA.App.Services.Sync;

public enum SyncDirection
{
    Pull,
    Push,
    Bidirectional
}
