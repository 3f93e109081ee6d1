namespace BRARATIA.App.Services;

/// <summary>
/// Ergebnis eines Sync-Laufs mit SessionNo und Status.
/// </summary>
public sealed record BcSyncSessionResult(
    int? SessionNo,
    string Status
);
