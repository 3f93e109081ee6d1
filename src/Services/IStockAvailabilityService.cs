using System.Collections.Generic;

namespace BRARATIA.App.Services;

/// <summary>
/// Reads the store stock keeping units Business Central shipped for this till and the negative-stock
/// policy stamped on each item. Prefetch and validation on Business Central are a different database
/// than this till — they are the proof on the books, the answer above is safe to act on while the
/// sale is being built and it is what separates offline from blocked (PS §7.2: offline, the POS may
/// warn, never wrongly block).
/// </summary>
public interface IStockAvailabilityService
{
    /// <summary>
    /// Shortages for the cart's stocked lines: for each (location, item, variant) the quantities of
    /// every line this till has committed for that location are summed, input lines are omitted,
    /// unknown stock is not a shortage, a suspend update excludes of its own resumed lines
    /// (<paramref name="excludeTransactionNo"/>), and an item whose
    /// <c>negative_check_setup</c> is not Prevent is not judged at all — policy read from the till's
    /// own copy, no network.
    /// </summary>
    Task<StockCheckResult> CheckAsync(string storeId, IEnumerable<StockRequestLine> lines,
        string? excludeTransactionNo = null, CancellationToken ct = default);

    /// <summary>
    /// Whether this till is holding an item at <paramref name="storeId"/> to the Prevent policy
    /// Business Central stamped on the item. Read from the till's own copy — no network —
    /// because this decides whether Pay waits for a reservation.
    /// </summary>
    Task<bool> PreventsNegativeAsync(string storeId, string itemNo,
        CancellationToken ct = default);
}

/// <summary>
/// These are composed into one message: VariantSuffix fills slot {1} of Insufficient, and
/// OfflineSuffix is appended after it when offline.
/// </summary>
public static class StockAvailabilityReasons
{
    /// <summary>
    /// Slots: {0} item, {1} variant suffix or empty, {2} location, {3} available, {4} requested.
    /// </summary>
    public const string Insufficient =
        "Not enough stock of {0}{1} at location {2}: {3} available, {4} requested. Business Central does not allow negative inventory for this item.";

    public const string VariantSuffix = " (variant {0})";

    public const string OfflineSuffix = " The till is offline; stock was last updated {0}.";

    /// <summary>
    /// Snapshot entity name used to look up the stock data's last update time for the offline
    /// suffix.
    /// </summary>
    public const string SnapshotEntityName = "ItemStocks";

    /// <summary>
    /// Up to five decimals with trailing zeros dropped, so 2.50000 prints as 2.5 and 3 prints as 3.
    /// </summary>
    public const string QuantityFormat = "0.#####";

    /// <summary>
    /// Standard short date and time pattern of the current culture.
    /// </summary>
    public const string TimeFormat = "g";
}
