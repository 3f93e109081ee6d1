namespace BRARATIA.App.Services
{
    /// <summary>
    /// BC's standard <c>system.%id</c> + <c>system.%systemModifiedAt</c> pair padded
    /// on every Microsoft-authored v2.0 record. The AL-side delta endpoint emits
    /// both fields on every row and never DST-shifts them, so the client writes
    /// the BC value verbatim into the local <c>SystemModifiedAt</c> column —
    /// that's what makes the next SyncEngine cursor advance correctly instead of
    /// silently dropping records older than the device's wall clock.
    ///
    /// Pre-row-version POS views (PosStore, PosOperators) skip the sub-date
    /// fraction; the property setter zero-pads so the client SystemMetaConverter
    /// is happy either way.
    /// </summary>
    public interface IHasSystemMeta
    {
        /// <summary>
        /// Written verbatim from BC. Local rows are matched on this id across sync passes.
        /// </summary>
        Guid SystemId { get; set; }
        /// <summary>
        /// Stored exactly as BC sends it, never converted to local time; the next delta cursor is
        /// derived from it.
        /// </summary>
        DateTime SystemModifiedAt { get; set; }
    }
}
