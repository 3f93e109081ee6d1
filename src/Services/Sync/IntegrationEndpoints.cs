using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services.Sync;

/// <summary>Checks on what the upload endpoints key their records by.</summary>
public static class IntegrationEndpoints
{
    /// <summary>
    /// True when the sale's entity ids are malformed: an empty SystemId or an idempotency key that
    /// is not a GUID. Such a sale still uploads but is counted apart.
    /// </summary>
    public static bool InvalidEntityIdFilter(RetailTransaction txn) =>
        txn.SystemId == Guid.Empty || !Guid.TryParse(txn.IdempotencyKey, out _);
}
