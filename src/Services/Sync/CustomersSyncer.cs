using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posCustomers into local Customers, including the walk-in row sales use as Bill-to when no
/// customer is selected, together with the posting groups each customer carries.
/// </summary>
public sealed class CustomersSyncer : PullSyncerBase<CustomerDto, Customer>
{
    public override string EntityName => "Customers";
    public override string EntitySet => "posCustomers";

    protected override DbSet<Customer> Set(BraratiaDbContext db) => db.Customers;

    // Local edits not yet mirrored (a pending row, or a staged customer operation not yet posted or
    // failed): applying the pull's copy could clobber an un-pushed local edit until a later pull heals
    // it. Batched, so the per-row guard is a HashSet probe, not a query.
    private HashSet<string> _heldNos = new();

    protected override async Task PrepareAsync(BraratiaDbContext db, CancellationToken ct)
    {
        // A non-null PendingOperation marks a local customer edit that has not been pushed yet, so
        // its number is held back from this pull.
        var pendingLocal = await db.Customers.Where(c => c.PendingOperation != null).Select(c => c.No).ToListAsync(ct);
        // Only customer operations still open count: rows with a Posted or Error outcome no longer
        // hold a customer. Reference is matched against customer No.
        var stagedInFlight = await db.StagedOperations
            .Where(s => s.Kind == "Customer" && s.Outcome != "Posted" && s.Outcome != "Error")
            .Select(s => s.Reference)
            .ToListAsync(ct);
        // Rebuilt on every run, so a number that is no longer pending or staged gets updated
        // again. A number found in both lists counts once.
        _heldNos = pendingLocal.Concat(stagedInFlight).ToHashSet();
    }

    /// <summary>
    /// Held customers keep their local values for this run.
    /// </summary>
    protected override bool ShouldApply(Customer existing, CustomerDto dto) => !_heldNos.Contains(existing.No);

    /// <summary>
    /// A null No becomes the empty key here, in matching and in ApplyKeys alike, so all three stay
    /// consistent.
    /// </summary>
    protected override string BusinessKeyOf(CustomerDto dto) => dto.No ?? string.Empty;

    protected override Task<Customer?> MatchByBusinessKeyAsync(BraratiaDbContext db, CustomerDto dto, CancellationToken ct)
        => db.Customers.FirstOrDefaultAsync(c => c.No == (dto.No ?? ""), ct);

    protected override bool KeysMatch(Customer existing, CustomerDto dto)
        => existing.No == (dto.No ?? "");

    protected override void ApplyKeys(Customer e, CustomerDto dto) => e.No = dto.No ?? string.Empty;

    protected override void Apply(Customer e, CustomerDto dto)
    {
        e.Name = dto.Name ?? string.Empty;
        e.Address = dto.Address;
        e.City = dto.City;
        e.PostCode = dto.PostCode;
        e.CountryRegion = dto.CountryRegionCode;
        e.PhoneNo = dto.PhoneNo;
        e.Email = dto.Email;
        e.VatRegistrationNo = dto.VatRegistrationNo;
        e.GenBusPostingGroup = dto.GenBusPostingGroup;
        e.VatBusPostingGroup = dto.VatBusPostingGroup;
        e.CustomerPostingGroup = dto.CustomerPostingGroup;
        e.CustomerPriceGroup = dto.CustomerPriceGroup;
        e.LocationCode = dto.LocationCode;
        e.BalanceLcy = dto.BalanceLcy;
    }
}
