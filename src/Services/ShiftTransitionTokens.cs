/*
 * Converts between shift transitions, their BC action tokens and the status each one leads to.
 */
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

public static class ShiftTransitionTokens
{
    public const string Open = "openShift";
    public const string Suspend = "suspendShift";
    public const string Resume = "resumeShift";
    public const string Close = "closeShift";

    /// <summary>
    /// Any value not listed, including Open, maps to the openShift token.
    /// </summary>
    public static string For(ShiftTransition transition) => transition switch
    {
        ShiftTransition.Suspend => Suspend,
        ShiftTransition.Resume => Resume,
        ShiftTransition.Close => Close,
        _ => Open,
    };

    /// <summary>
    /// Resume and Open both lead to the Open status through the default branch.
    /// </summary>
    public static ShiftStatus TargetStatus(ShiftTransition transition) => transition switch
    {
        ShiftTransition.Suspend => ShiftStatus.Suspended,
        ShiftTransition.Close => ShiftStatus.Closed,
        _ => ShiftStatus.Open,
    };

    /// <summary>
    /// Used when a stored status is replayed: Closed becomes Close, Suspended becomes Suspend, and
    /// anything else becomes Open.
    /// </summary>
    public static ShiftTransition FromStatus(ShiftStatus status) => status switch
    {
        ShiftStatus.Closed => ShiftTransition.Close,
        ShiftStatus.Suspended => ShiftTransition.Suspend,
        _ => ShiftTransition.Open,
    };
}
