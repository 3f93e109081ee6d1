namespace BRARATIA.App.Services
{
    /// <summary>
    /// Decides whether this till may sell, from the signed licence token Business Central sent.
    /// </summary>
    public interface ILicenceService
    {
        /// <summary>Verifies the stored licence token and returns the verdict, with the cashier's text when it is refused.</summary>
        Task<LicenceStatus> EvaluateAsync();
    }
}
