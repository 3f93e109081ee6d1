using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>
/// Reason lookup: active reasons for a purpose, ordered by code.
/// </summary>
public class ReasonService : IReasonService
{
    private readonly BraratiaDbContext _db;
    public ReasonService(BraratiaDbContext db) => _db = db;

    /// <summary>
    /// Reasons tied to a store never appear without a store, and reasons with no store never appear
    /// for a store.
    /// </summary>
    public async Task<IReadOnlyList<Reason>> GetByPurposeAsync(ReasonPurpose purpose, string? storeId = null, CancellationToken ct = default)
    {
        // Purpose-matched, plus 'All'. The store filter is a case-insensitive exact
        // match; without a store only reasons with no store are returned.
        var q = _db.Reasons.Where(r => r.Active && (r.Purpose == purpose || r.Purpose == ReasonPurpose.All));
        if (!string.IsNullOrWhiteSpace(storeId))
        {
            // The argument is trimmed and upper-cased, but the stored value is only upper-cased,
            // so stored store codes with spaces around them never match.
            string store = storeId.Trim().ToUpperInvariant();
            // Null and empty stores are excluded before ToUpper so the comparison never runs on a
            // null value.
            return await q.Where(r => r.Store != null && r.Store != "" && r.Store.ToUpper() == store)
                .OrderBy(r => r.Code).ToListAsync(ct);
        }
        return await q.Where(r => r.Store == null || r.Store == "").OrderBy(r => r.Code).ToListAsync(ct);
    }
}
