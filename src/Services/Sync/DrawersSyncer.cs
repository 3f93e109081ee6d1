using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls the store cash drawers into Drawers, keyed by the drawer id.
/// </summary>
public sealed class DrawersSyncer : PullSyncerBase<DrawerDto, Drawer>
{
    public override string EntityName => "Drawers";
    public override string EntitySet => "posDrawers";

    protected override DbSet<Drawer> Set(BraratiaDbContext db) => db.Drawers;

    protected override string BusinessKeyOf(DrawerDto dto) => dto.DrawerId ?? string.Empty;

    protected override Task<Drawer?> MatchByBusinessKeyAsync(BraratiaDbContext db, DrawerDto dto, CancellationToken ct)
        => db.Drawers.FirstOrDefaultAsync(d => d.Id == (dto.DrawerId ?? ""), ct);

    protected override bool KeysMatch(Drawer existing, DrawerDto dto) => existing.Id == (dto.DrawerId ?? "");

    protected override void ApplyKeys(Drawer e, DrawerDto dto) => e.Id = dto.DrawerId ?? string.Empty;

    protected override void Apply(Drawer e, DrawerDto dto)
    {
        e.Description = dto.Description ?? string.Empty;
        e.Amount = dto.Amount;
        e.Blocked = dto.Blocked;
        // A drawer with no store is stored without one rather than with a blank store code.
        e.Store = string.IsNullOrWhiteSpace(dto.Store) ? null : dto.Store;
    }
}
