using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Parses a Business Central reason-code Purpose member name to the POS
/// ReasonPurpose. BC member names carry no spaces or dots, so they are
/// normalized to those. A member this POS version does not recognize falls to
/// All (applies everywhere), so a reason code added for a later BC release
/// still applies wherever it can.
/// </summary>
public static class ReasonPurposeParser
{
    /// <summary>
    /// Null becomes an empty string, which matches no case and so yields All. Spaces and dots are
    /// stripped and case is folded, so "Neg. Adjustment" and "negadjustment" both map to
    /// NegAdjustment.
    /// </summary>
    public static ReasonPurpose Parse(string? bcMemberName) =>
        (bcMemberName ?? string.Empty).Replace(" ", "").Replace(".", "").ToUpperInvariant() switch
        {
            "VOID" => ReasonPurpose.Void,
            "DRAWER" => ReasonPurpose.Drawer,
            "RETURN" => ReasonPurpose.Return,
            "NEGADJUSTMENT" => ReasonPurpose.NegAdjustment,
            "INCOME" => ReasonPurpose.Income,
            "EXPENSE" => ReasonPurpose.Expense,
            _ => ReasonPurpose.All
        };
}
