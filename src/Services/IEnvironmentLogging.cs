namespace BRARATIA.App.Services
{
    /// <summary>
    /// Redirects the process-wide Serilog logger into a given environment root
    /// (<c>&lt;root&gt;/Logs</c>) — the live-switch value the <c>WriteTo.Logger</c> sub-logger
    /// indirection was built for. Lets the environment switch move logging without rebuilding the
    /// static logger. Exposed as an interface so the switch flow doesn't reach into a static class.
    /// </summary>
    public interface IEnvironmentLogging
    {
        /// <summary>
        /// Points the process-wide logger at localAppRoot/Logs. Call it on every environment switch
        /// so logs follow the active root.
        /// </summary>
        void UseEnvironmentRoot(string localAppRoot);
    }
}
