/*
 * Maps downloaded shift rows onto local Shift records, keyed on the shift number, which is written
 * to both ShiftId and BcShiftCode. PrepareAsync caches the known store and staff ids, and Accept
 * drops any row whose trimmed store code or staff id is not among them. Apply copies the row but
 * never moves a locally closed shift to another status. After the download, shift restore and then
 * starting-amount fill run, and a failure in either is only logged.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posShifts into the local Shifts table.
/// DTO carries ShiftNo, StoreCode, DeviceId, OwnerUserName, StaffId, Status, OpenedAt, ClosedAt.
/// </summary>
public sealed class PosShiftsSyncer : PullSyncerBase<PosShiftDto, Shift>
{
    /// <summary>
    /// PrepareAsync fills these sets; until it runs both are empty and Accept rejects every row.
    /// Store ids compare ignoring case, staff ids exactly.
    /// </summary>
    private HashSet<string> _validStoreIds = new(StringComparer.OrdinalIgnoreCase);
    private HashSet<int> _validStaffIds = new();

    public override string EntityName => "PosShifts";
    public override string EntitySet => "posShifts";
    protected override DbSet<Shift> Set(BraratiaDbContext db) => db.Shifts;
    protected override string BusinessKeyOf(PosShiftDto dto) => dto.ShiftNo ?? string.Empty;

    protected override Task<Shift?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, PosShiftDto dto, CancellationToken ct)
        => db.Shifts.FirstOrDefaultAsync(s => s.BcShiftCode == (dto.ShiftNo ?? ""), ct);

    protected override async Task PrepareAsync(BraratiaDbContext db, CancellationToken ct)
    {
        _validStoreIds = (await db.Stores.Select(s => s.Id).ToListAsync(ct))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        _validStaffIds = (await db.Staff.Select(s => s.Id).ToListAsync(ct)).ToHashSet();
    }

    protected override bool Accept(PosShiftDto dto)
    {
        if (string.IsNullOrWhiteSpace(dto.ShiftNo)) return false;
        // The store code is trimmed only for this check; Apply stores the untrimmed value.
        var storeId = dto.StoreCode?.Trim();
        if (string.IsNullOrEmpty(storeId) || !_validStoreIds.Contains(storeId)) return false;
        if (dto.StaffId <= 0 || !_validStaffIds.Contains(dto.StaffId)) return false;
        return true;
    }

    protected override void ApplyKeys(Shift e, PosShiftDto dto)
    {
        e.ShiftId = dto.ShiftNo ?? string.Empty;
        e.BcShiftCode = dto.ShiftNo;             // The BC business key
    }

    protected override void Apply(Shift e, PosShiftDto dto)
    {
        e.BcShiftCode = dto.ShiftNo;
        e.StoreId = dto.StoreCode ?? string.Empty;
        e.DeviceId = dto.DeviceId;
        e.OwnerUserName = dto.OwnerUserName;
        e.StaffId = dto.StaffId;
        // A missing OpenedAt leaves the existing start time untouched rather than clearing it.
        if (dto.OpenedAt is { } openedAt)
            e.StartDateTime = openedAt;

        // Respect the local lifecycle: a pull must not reopen a shift that was
        // closed locally.
        if (e.Status == ShiftStatus.Closed) return;
        e.Status = ShiftStateParser.Parse(dto.Status);
        // The end time is kept only when the downloaded status parses as Closed, so an open shift
        // sent with a ClosedAt still gets null.
        e.EndDateTime = e.Status == ShiftStatus.Closed ? dto.ClosedAt : null;
    }

    protected override bool KeysMatch(Shift e, PosShiftDto dto)
        => string.Equals(e.BcShiftCode, dto.ShiftNo ?? string.Empty, StringComparison.OrdinalIgnoreCase);

    // After a download, first restore shifts lost by a reset, then fill the
    // starting amount of downloaded shifts from their drawer entries.
    protected override async Task OnSyncCompletedAsync(
        SyncContext ctx, BraratiaDbContext db, Microsoft.Extensions.Logging.ILogger logger, CancellationToken ct)
    {
        // Restore and fill sit in separate try blocks, so a failed restore still lets the fill
        // run; cancellation is not caught and stops both.
        try
        {
            // A missing device setting or company id becomes an empty string rather than stopping
            // the restore.
            var dev = await ctx.Services.GetRequiredService<ILocalSettingsService>().GetAsync("pos.deviceId") ?? string.Empty;
            var api = ctx.Services.GetRequiredService<IBcApiClient>();
            var restore = await ShiftRestore.RestoreAsync(db, api, ctx.CompanyId ?? string.Empty, dev, logger, ct);
            if (restore.ShiftsRestored > 0)
            {
                logger.LogWarning(
                    "Restored {Shifts} shift(s) after a reset: {Rows} drawer entry(ies) and {Sales} sale(s) from Business Central, {Skipped} entry(ies) without an idempotency key skipped.",
                    restore.ShiftsRestored, restore.DrawerRowsRestored, restore.SalesRestored, restore.RowsSkipped);
            }
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogWarning(ex, "Shift restore after a reset failed; it runs again on the next download.");
        }

        try
        {
            var filled = await ShiftStartingAmountFill.FillOpenShiftsAsync(db, ct);
            if (filled > 0)
                logger.LogInformation(
                    "Filled the starting amount of {Shifts} downloaded shift(s) from their Starting Amount drawer entries.",
                    filled);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogWarning(ex, "Filling the starting amount of downloaded shifts failed; it runs again on the next download.");
        }
    }
}
