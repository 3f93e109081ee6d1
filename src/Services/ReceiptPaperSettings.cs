using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Documents;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>Makes a receipt print follow the configured paper rather than the article
/// page size. The paper is read from the first ReconciliationConfig row.</summary>
public static class ReceiptPaperSettings
{
    /// <summary>Configures <see cref="ThermalPage"/> to the configured paper size if one is set;
    /// otherwise leaves the fixed-80mm legacy behaviour untouched. Returns true when applied.</summary>
    public static async Task<bool> ApplyAsync(BraratiaDbContext db, CancellationToken ct = default)
    {
        // Ordering by No makes the chosen row stable when more than one config row exists.
        ReconciliationConfig? config = await db.ReconciliationConfigs.AsNoTracking()
            .OrderBy(c => c.No)
            .FirstOrDefaultAsync(ct);

        // An incomplete paper setting counts as unset, so a partial size never reaches
        // ThermalPage.
        if (config is null || !config.ReceiptPaper.IsComplete) return false;

        ThermalPage.Configure(config.ReceiptPaper);
        return true;
    }
}
