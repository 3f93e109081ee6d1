using BRARATIA.App.Configuration;

namespace BRARATIA.App.Services;

/// <summary>
/// One running instance per environment key. The named mutex
/// (<see cref="AppMutexNames.EnvironmentInstancePrefix"/> + key) is the lock by its existence:
/// the instance that creates it holds the environment until it closes its handle, so the guard
/// can be released from any thread. A later launch finds it already there and hands off.
/// </summary>
public sealed class SingleInstanceGuard : IDisposable
{
    private Mutex? _mutex;

    private SingleInstanceGuard(string envKey, Mutex mutex, bool isFirstInstance)
    {
        EnvKey = envKey;
        _mutex = mutex;
        IsFirstInstance = isFirstInstance;
    }

    public string EnvKey { get; }

    public bool IsFirstInstance { get; }

    /// <summary>Takes no database or logging lock, so it can run before either exists.</summary>
    public static SingleInstanceGuard Acquire(string envKey)
    {
        var mutex = new Mutex(false, AppMutexNames.EnvironmentInstancePrefix + envKey, out var createdNew);
        return new SingleInstanceGuard(envKey, mutex, createdNew);
    }

    /// <summary>Signals the running instance of this environment to bring its window forward.</summary>
    public void NotifyExistingInstance()
    {
        if (EventWaitHandle.TryOpenExisting(AppMutexNames.EnvironmentActivatePrefix + EnvKey, out var activate))
            using (activate)
                activate.Set();
    }

    public void Dispose()
    {
        Interlocked.Exchange(ref _mutex, null)?.Dispose();
    }
}
