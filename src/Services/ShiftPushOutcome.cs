namespace BRARATIA.App.Services;

/// <summary>
/// Outcome of a shift stock push: <see cref="Pushed"/> true on success, otherwise
/// <see cref="Warning"/> describes the problem. The parameterless <see cref="Ok"/> factory
/// covers the case where there was nothing to push.
/// </summary>
public sealed record ShiftPushOutcome(bool Pushed, string? Warning)
{
    /// <summary>
    /// Also used when nothing was pushed, so Pushed being true does not prove stock was sent.
    /// </summary>
    public static ShiftPushOutcome Ok() => new(Pushed: true, Warning: null);

    /// <summary>
    /// Warning is set only here.
    /// </summary>
    public static ShiftPushOutcome Failed(string warning) => new(Pushed: false, Warning: warning);
}
