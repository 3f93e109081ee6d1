/*
 * What started a sync run: schedule, manual request, reconnect or startup.
 */
namespace BRARATIA.App.Services.Sync;

public enum SyncRunTrigger
{
    Scheduled,
    Manual,
    Reconnect,
    Startup
}
