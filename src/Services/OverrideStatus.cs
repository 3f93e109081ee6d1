/*
 * Outcomes of an override request: authorized, rejected, offline or unavailable.
 */
namespace BRARATIA.App.Services;

public enum OverrideStatus
{
    Authorized,
    Rejected,
    Offline,
    Unavailable
}
