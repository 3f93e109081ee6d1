/*
 * Outcome record with Success, Waiting and Undelivered flags plus an optional Reason.
 */
namespace BRARATIA.App.Services;

public sealed record DrawerEntryPushOutcome(
    bool Success,
    bool Waiting,
    string? Reason,
    bool Undelivered = false);
