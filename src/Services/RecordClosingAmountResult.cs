using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>Outcome of recording the closing amount on a shift.</summary>
/// <param name="Success">True when the closing amount was recorded.</param>
/// <param name="ErrorReason">Message for the failure path; <c>null</c> on success.</param>
/// <param name="Shift">Updated shift on success; <c>null</c> on failure.</param>
public sealed record RecordClosingAmountResult(bool Success, string? ErrorReason, Shift? Shift)
{
    /// <summary>Builds the success outcome.</summary>
    public static RecordClosingAmountResult Ok(Shift shift) => new(true, null, shift);

    /// <summary>Builds the failure outcome with a message.</summary>
    public static RecordClosingAmountResult Failed(string reason) => new(false, reason, null);
}
