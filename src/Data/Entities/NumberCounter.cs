namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Local cache of BC Number Sequences as exposed by the libC_NumberCounter endpoint.
/// One row per store/device allocation. When a later store-first row is available the
/// POS skips the global gap-risky row automatically. Populated by SyncPayloadApplier.
/// </summary>
public class NumberCounter
{
    /// <summary>Matches BC's libC_NumberCounter.counterType.</summary>
    public NumberCounterType CounterType { get; set; }

    /// <summary>POS device / terminal — relevant for TransactionNo uniqueness.</summary>
    public string DeviceId { get; set; } = string.Empty;

    /// <summary>Prefix: "PRE" for SalesOrderNo; blank for all others.</summary>
    public string Prefix { get; set; } = string.Empty;

    /// <summary>Last issued numeric value.</summary>
    public long LastValue { get; set; }

    /// <summary>Ceiling of the current reserved block. Zero means not yet synced.</summary>
    public long BlockCeiling { get; set; }

    /// <summary>UTC timestamp of the last sync/issue event.</summary>
    public DateTime UpdatedAt { get; set; }
}
