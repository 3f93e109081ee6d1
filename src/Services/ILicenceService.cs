namespace BRARATIA.App.Services
{
    /// <summary>
    /// Manages the POS licence (POS_SETUP_SPEC §22). The open licence's headroom is the single
    /// authority. <see cref="EvaluateAsync"/> live-fetches the POS Licences under the POS's
    /// UsageGroup from BC and recomputes headroom → InUse + SoftLocked. Local-control gate:
    /// SoftLocked company → read-only, no POS transactions, BC posting blocked (§22.3). The
    /// sign-in gate (ADR-0006) that ran a silent MSAL token acquisition is dropped — only the
    /// user-readiness part of sign-in remains.
    /// </summary>
    public interface ILicenceService
    {
        /// <summary>Fetch licences for the POS UsageGroup, score open + closed, recompute headroom, return the verdict.</summary>
        Task<LicenceStatus> EvaluateAsync();
    }
}
