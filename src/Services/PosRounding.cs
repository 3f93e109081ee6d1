/*
 * Rounds decimal amounts to a configured step size and reads the amount and unit-amount steps from
 * whichever ReconciliationConfigs row the database returns first, since no ordering is applied.
 * With no row, the readers return 0, and Round then leaves values unchanged.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

public static class PosRounding
{
    public static decimal Round(decimal value, decimal precision)
    {
        if (precision <= 0m) return value;
        // Scales to whole steps, rounds, then scales back. With value 1.23 and precision 0.05,
        // 24.6 becomes 25, giving 1.25. A midpoint such as 1.225 (24.5) rounds away from zero, to
        // 1.25.
        return decimal.Round(value / precision, 0, System.MidpointRounding.AwayFromZero) * precision;
    }

    public static Task<decimal> AmountPrecisionAsync(BraratiaDbContext db, CancellationToken ct = default) =>
        db.ReconciliationConfigs.AsNoTracking().Select(c => c.AmountRoundingPrecision).FirstOrDefaultAsync(ct);

    public static Task<decimal> UnitAmountPrecisionAsync(BraratiaDbContext db, CancellationToken ct = default) =>
        db.ReconciliationConfigs.AsNoTracking().Select(c => c.UnitAmountRoundingPrecision).FirstOrDefaultAsync(ct);
}
