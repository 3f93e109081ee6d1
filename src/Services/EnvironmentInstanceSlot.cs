/*
 * Keeps this process's environment slot: the named single-instance guard for CurrentSlug and an
 * auto-reset named event that later launches of that slug signal. ListenForActivation stores a
 * callback that brings the window forward and starts a thread-pool wait on the event. TryMoveTo
 * swaps guards and re-registers the wait under the new name. Every change to the guard and event
 * happens under _gate.
 */
using System.Windows;
using BRARATIA.App.Configuration;

namespace BRARATIA.App.Services;

/// <summary>
/// The environment slot this process holds: it owns the start's <see cref="SingleInstanceGuard"/>
/// (and releases it in its own Dispose) and can move to another environment's slot.
/// </summary>
public sealed class EnvironmentInstanceSlot : IEnvironmentInstanceSlot, IDisposable
{
    private readonly object _gate = new();
    private SingleInstanceGuard _guard;
    private EventWaitHandle? _activate;
    private RegisteredWaitHandle? _activateWait;
    private Action? _bringForward;

    public EnvironmentInstanceSlot(SingleInstanceGuard guard, string envKey)
    {
        _guard = guard;
        CurrentSlug = envKey;
    }

    public string CurrentSlug { get; private set; }

    /// <summary>Brings <paramref name="window"/> forward whenever a later launch of this slot's environment signals.</summary>
    public void ListenForActivation(Window window)
    {
        _bringForward = () => window.Dispatcher.BeginInvoke(() =>
        {
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            window.Show();
            window.Activate();
            // Setting Topmost and then clearing it lifts the window above others without leaving
            // it pinned on top.
            window.Topmost = true;
            window.Topmost = false;
            window.Focus();
        });
        lock (_gate) Listen();
    }

    public bool TryMoveTo(string slug)
    {
        lock (_gate)
        {
            // Asking for the current slug succeeds without touching the guard.
            if (slug == CurrentSlug)
                return true;
            // The new guard is taken before the old one is released, so a refused move leaves the
            // process in its current slot; the unused mutex handle is closed.
            var next = SingleInstanceGuard.Acquire(slug);
            if (!next.IsFirstInstance)
            {
                next.Dispose();
                return false;
            }
            _guard.Dispose();
            _guard = next;
            CurrentSlug = slug;
            // Re-listens only after ListenForActivation has run, so the wait follows the new
            // slug's event name.
            if (_bringForward is not null)
                Listen();
            return true;
        }
    }

    private void Listen()
    {
        StopListening();
        _activate = new EventWaitHandle(false, EventResetMode.AutoReset, AppMutexNames.EnvironmentActivatePrefix + CurrentSlug);
        // With executeOnlyOnce false the wait stays registered, so each signal from a later launch
        // brings the window forward again.
        _activateWait = ThreadPool.RegisterWaitForSingleObject(_activate, (_, _) => _bringForward?.Invoke(), null, Timeout.Infinite, false);
    }

    private void StopListening()
    {
        _activateWait?.Unregister(null);
        _activateWait = null;
        _activate?.Dispose();
        _activate = null;
    }

    public void Dispose()
    {
        lock (_gate)
        {
            StopListening();
            _guard.Dispose();
        }
    }
}
