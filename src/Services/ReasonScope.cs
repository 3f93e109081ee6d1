using System.Collections.Generic;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// Which <see cref="ReasonType"/> the reason picker returns, by the caller's REQUESTED
/// type. Pure. A void or return request, line- or transaction-scoped, returns both the line
/// reason and the whole-transaction reason of that action. Every other value is returned unchanged.
/// </summary>
public static class ReasonScope
{
    /// <summary>
    /// A new array is built on every call, so callers may keep or change the result.
    /// </summary>
    public static IReadOnlyList<ReasonType> ForPicker(ReasonType requested) => requested switch
    {
        ReasonType.VoidLine or ReasonType.VoidTransaction =>
            new[] { ReasonType.VoidLine, ReasonType.VoidTransaction },
        ReasonType.ReturnLine or ReasonType.ReturnTransaction =>
            new[] { ReasonType.ReturnLine, ReasonType.ReturnTransaction },
        _ => new[] { requested },
    };
}
