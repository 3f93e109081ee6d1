using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

// Cash-only payment rounding: the applied cash amount is rounded to a configured unit
// and the difference is the "rounded off" amount.

public static class CashRounding
{
    // Unit for the cash-tender round-off. Prefers the device setting pos.cashRoundingUnit,
    // then the amount precision (PosRounding.AmountPrecisionAsync); with neither set the
    // unit is 0.
    public static async Task<decimal> UnitAsync(
        BraratiaDbContext db, ILocalSettingsService settings, CancellationToken ct = default)
    {
        // Parsed with the invariant culture so "0.05" reads the same under any locale. A zero,
        // negative or unparsable value falls through.
        if (decimal.TryParse(await settings.GetAsync("pos.cashRoundingUnit"),
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture,
            out var configured) && configured > 0)
            return configured;
        var precision = await PosRounding.AmountPrecisionAsync(db, ct);
        // A unit of 0 is returned when neither source is positive; PosRounding.Round then decides
        // what a zero unit means.
        return precision > 0 ? precision : 0m;
    }

    // The "ROUNDED OFF" amount — rounded minus applied, never clamped. Negative on a
    // half-down tender (0.02 under a 0.05 unit).
    public static decimal RoundedOff(decimal cashApplied, decimal unit) =>
        PosRounding.Round(cashApplied, unit) - cashApplied;
}
