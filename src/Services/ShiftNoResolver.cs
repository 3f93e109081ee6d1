/*
 * Returns the shift's BcShiftCode when it is non-empty; otherwise returns the local id, including
 * when shift is null.
 */
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

public static class ShiftNoResolver
{
    public static string Resolve(Shift shift, string localShiftId)
    {
        if (!string.IsNullOrEmpty(shift?.BcShiftCode)) return shift.BcShiftCode!;
        return localShiftId;
    }
}
