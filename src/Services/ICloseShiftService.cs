namespace BRARATIA.App.Services
{
    /// <summary>
    /// Closes the operator's active shift atomically:
    ///   1. Captures cash count on TillCount (Category="ClockOut").
    ///   2. Flips Operator_Log IsOnClocking=false + stamps ClockOut_Time.
    ///   3. Flips Shift.State=Closed + stamps ClockOutUtc.
    /// Either all three writes commit or none do. Caller is responsible for any
    /// post-close navigation (back to Login) — keeping the page out of this
    /// service so unit tests are DB-only.
    /// </summary>
    public interface ICloseShiftService
    {
        /// <summary>
        /// Runs the three close writes in one commit. A failure leaves the shift open with no
        /// partial clock-out.
        /// </summary>
        Task<CloseShiftResult> CloseShiftAsync(CloseShiftRequest request);
    }
}
