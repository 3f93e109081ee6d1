/*
 * Pairs a push outcome with an optional error text, which defaults to null.
 */
namespace BRARATIA.App.Services;

public sealed record PushAttempt(
    PushOutcome Outcome,
    string? Error = null);
