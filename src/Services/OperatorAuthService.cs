/*
 * Authenticates a till operator by staff id and password against the local database. It returns
 * either a success carrying the staff record and its store, or a failure with a reason. Each
 * refusal is logged together with the store and device ids read through TillDevice. A successful
 * login also checks the operator's drawer, which only produces warnings.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class OperatorAuthService : IOperatorAuthService
{
    private readonly BraratiaDbContext _db;
    private readonly ILogger<OperatorAuthService> _logger;

    public OperatorAuthService(BraratiaDbContext db, ILogger<OperatorAuthService> logger)
    {
        _db = db;
        _logger = logger;
    }

    /// <summary>
    /// The checks run in a fixed order: not found, then non-active status, then password mismatch.
    /// The first failing check sets the reason, so a blocked operator who gives a wrong password is
    /// reported as Blocked.
    /// </summary>
    public async Task<OperatorLoginResult> LoginAsync(int staffId, string password)
    {
        // StoreNavigation is loaded eagerly because the success result hands it back to the
        // caller.
        var staff = await _db.Staff
            .Include(s => s.StoreNavigation)
            .FirstOrDefaultAsync(s => s.Id == staffId);

        if (staff is null)
            return await RefuseAsync(staffId, LoginFailureReason.NotFound);

        if (staff.Status != StaffStatus.Active)
            return await RefuseAsync(staffId, LoginFailureReason.Blocked);

        if (!StaffPassword.Matches(staff.Password, password))
            return await RefuseAsync(staffId, LoginFailureReason.WrongPassword);

        await WarnIfDrawerUnresolvableAsync(staff);

        return new OperatorLoginResult.Success(staff, staff.StoreNavigation);
    }

    private async Task<OperatorLoginResult> RefuseAsync(int staffId, LoginFailureReason reason)
    {
        // The device identity is read again on each refusal, and only to enrich the log entry.
        var device = await TillDevice.ReadAsync(_db);

        _logger.LogWarning(
            "Operator login refused: staffId={StaffId} store={StoreId} device={DeviceId} reason={Reason}",
            staffId, device.StoreId, device.DeviceId, reason);

        return new OperatorLoginResult.Failure(reason);
    }

    // Sanity check only — does NOT gate the login; a missing or unknown drawer is only logged.
    private async Task WarnIfDrawerUnresolvableAsync(Staff staff)
    {
        if (string.IsNullOrWhiteSpace(staff.Drawer))
        {
            _logger.LogWarning(
                "Operator {StaffId} (store {Store}) has no drawer assigned (DLCStaff.Drawer is blank); " +
                "Hardware Profile cannot be resolved and receipts will fall back to PDF.",
                staff.Id, staff.Store);
            return;
        }

        // A drawer counts only when its id matches and it belongs to the same store as the staff
        // member.
        var drawerExists = await _db.Drawers.AnyAsync(d => d.Id == staff.Drawer && d.Store == staff.Store);
        if (!drawerExists)
        {
            _logger.LogWarning(
                "Operator {StaffId} drawer '{Drawer}' does not exist in the local Drawers table for store {Store}; " +
                "Hardware Profile cannot be resolved and receipts will fall back to PDF.",
                staff.Id, staff.Drawer, staff.Store);
        }
    }
}
