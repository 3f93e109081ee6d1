namespace BRARATIA.App.Services
{
    /// <summary>
    /// Document-number driver. Two modes:
    ///
    /// Cached counter: when <see cref="BRARATIA.App.Configuration.BraratiaConfig.NumberCheckSync"/>
    /// is false, every write reserves the next number from a per-device
    /// NumberCounters row and composes Prefix + Base36(n) + Suffix. Timezone-
    /// independent and survives NTP clock jumps. First-ever write on a device
    /// backfills its high-water from the local audit tables so migrating
    /// installs never collide.
    ///
    /// Live-check mode: when <see cref="BRARATIA.App.Configuration.BraratiaConfig.NumberCheckSync"/>
    /// is true, reservations are proxied to BC via
    /// <c>getNextNumberForPOS</c>, and the Prefix/Suffix format lives on BC's
    /// NumberSeries + VALRODOR POS Doc No. rather than locally. The local
    /// counter is still consulted as a fallback for per-prefix monotonicity
    /// when BC is unreachable.
    /// </summary>
    public interface INumberSeriesService
    {
        /// <summary>
        /// Returns the next number without consuming it. Another write may take that number first,
        /// so never persist a peeked value.
        /// </summary>
        Task<string> PeekNextAsync(BRARATIA.App.Data.Entities.NumberCounterType type, string storeId, CancellationToken ct = default);
        /// <summary>
        /// Consumes the number. In cached mode it is Prefix + Base36(n) + Suffix; for example, n =
        /// 36 encodes as "10". Each call advances the per-device counter, so numbers stay unique
        /// and increasing per prefix.
        /// </summary>
        Task<string> ReserveNextAsync(BRARATIA.App.Data.Entities.NumberCounterType type, string storeId, CancellationToken ct = default);
    }
}
