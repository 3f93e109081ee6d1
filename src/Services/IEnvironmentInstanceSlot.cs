namespace BRARATIA.App.Services
{
    /// <summary>
    /// The live-switch value of "which instance slot this process claimed" — the <c>&lt;slug&gt;</c> GUID
    /// folder the single-instance mutex is held on. Returned to <see cref="IEnvironmentSwitchService"/>
    /// as most-recently-used history. Exposed (rather than buried in a singleton) so the switch flow
    /// can re-point it from the old folder to the new one — switch-to-instance, not switch-to-app
    /// (see <c>DESIGN.md</c> §16 Q4). <see cref="EnvironmentInstanceGuard.CurrentSlug"/> is the live
    /// source.
    /// </summary>
    public interface IEnvironmentInstanceSlot
    {
        /// <summary>The slug of the slot this process currently holds. Defaults to <see cref="EnvironmentInstanceGuard.DefaultSlug"/> until a switch moves it.</summary>
        string CurrentSlug { get; }

        /// <summary>
        /// Release this process's slot mutex and try to acquire <paramref name="slug"/>'s. Returns
        /// <c>false</c> when another live process already holds <paramref name="slug"/> — the caller
        /// must not move (the value stays on its current slot).
        /// </summary>
        bool TryMoveTo(string slug);
    }
}
