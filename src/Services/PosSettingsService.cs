/*
 * Reads POS administration settings from the PosAdministrations row with the lowest Code. Both
 * methods run the same ordered query separately, and an empty table yields null or false.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// Read access to the POS administration singleton: the first row by code.
/// </summary>
public class PosSettingsService : IPosSettingsService
{
    private readonly BraratiaDbContext _db;
    public PosSettingsService(BraratiaDbContext db) => _db = db;

    public async Task<bool> GetRequireVoidReasonAsync(CancellationToken ct = default)
    {
        PosAdministration? posAdmin = await _db.PosAdministrations.OrderBy(a => a.Code).FirstOrDefaultAsync(ct);
        // A missing row gives false, so a void reason is required only when a row exists and its
        // flag is true.
        return posAdmin?.RequireVoidReason == true;
    }

    public async Task<PosAdministration?> GetPosAdministrationAsync(CancellationToken ct = default) =>
        await _db.PosAdministrations.OrderBy(a => a.Code).FirstOrDefaultAsync(ct);
}
