using BRARATIA.App.Configuration;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace BRARATIA.App.Services;

/// <summary>
/// The process-wide Serilog logger. It is built once (<see cref="EnsureRoot"/>) and writes
/// through a sub-logger that can be swapped, so moving the log files to another root
/// (<c>&lt;root&gt;/Logs</c>) never rebuilds the static logger.
/// </summary>
public sealed class AppLogging : IEnvironmentLogging
{
    public const string LogsFolderName = "Logs";

    private static readonly object Gate = new();
    private static readonly SwitchableSink Target = new();
    private static bool _built;

    /// <summary>Builds the static logger, writing under the shared root until an environment is chosen.</summary>
    public static void EnsureRoot()
    {
        BuildStaticLogger();
        Target.PointAt(AppDataLayout.SharedRoot);
    }

    /// <summary>File-only logging, rooted under this environment's install root.</summary>
    public static void ConfigureForEnvironment(string appRoot)
    {
        BuildStaticLogger();
        Target.PointAt(appRoot);
    }

    private static void BuildStaticLogger()
    {
        lock (Gate)
        {
            if (_built)
                return;
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Information()
                .MinimumLevel.Override("Microsoft", LogEventLevel.Warning)
                .WriteTo.Sink(Target)
                .CreateLogger();
            _built = true;
        }
    }

    public void UseEnvironmentRoot(string localAppRoot) => ConfigureForEnvironment(localAppRoot);

    private sealed class SwitchableSink : ILogEventSink
    {
        private Logger? _current;

        public void PointAt(string root)
        {
            var next = new LoggerConfiguration()
                .MinimumLevel.Verbose()
                .WriteTo.File(Path.Combine(root, LogsFolderName, "braratia-.log"),
                    rollingInterval: RollingInterval.Day, retainedFileCountLimit: 14, shared: true)
                .CreateLogger();
            Interlocked.Exchange(ref _current, next)?.Dispose();
        }

        public void Emit(LogEvent logEvent) => Volatile.Read(ref _current)?.Write(logEvent);
    }
}
