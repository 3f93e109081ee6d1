using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls posStaff into local Staff - used by the login screen, which verifies a user against the local
/// row (no network round trip). Maps name, password, status, store/sales-profile/drawer codes and the
/// exception-approval flags with their approving users. The password is stored as a salted hash of what BC delivers.
/// </summary>
public sealed class StaffSyncer : PullSyncerBase<StaffDto, Staff>, IRequiredForSelling
{
    public override string EntityName => "Staff";
    public override string EntitySet => "posStaff";

    protected override bool PurgesDevSeed => true;

    // Login rows change rarely; every sync pulls the full set rather than a delta.
    protected override bool UseDeltaSync => false;

    protected override DbSet<Staff> Set(BraratiaDbContext db) => db.Staff;

    protected override string BusinessKeyOf(StaffDto dto) => dto.Id.ToString();

    protected override Task<Staff?> MatchByBusinessKeyAsync(BraratiaDbContext db, StaffDto dto, CancellationToken ct)
        => db.Staff.FirstOrDefaultAsync(s => s.Id == dto.Id, ct);

    protected override bool KeysMatch(Staff e, StaffDto dto) => e.Id == dto.Id;

    protected override void ApplyKeys(Staff e, StaffDto dto) => e.Id = dto.Id;

    protected override void Apply(Staff e, StaffDto dto)
    {
        e.Name = dto.Name ?? string.Empty;
        e.Password = StaffPassword.Hash(dto.Password ?? string.Empty);
        e.Status = !dto.Status ? 1 : 0;  // entity field is 0 = active
        e.Store = dto.Store ?? string.Empty;
        e.SalesProfile = dto.SalesProfile ?? string.Empty;
        e.Drawer = dto.Drawer ?? string.Empty;
        // Permission flags and the exception-approval fields straight from posStaff.
        e.CanApproveVoidTransaction = dto.CanApproveVoidTransaction;
        e.CanApproveVoidLine = dto.CanApproveVoidLine;
        e.CanApproveVoidPayment = dto.CanApproveVoidPayment;
        e.CanApproveSafeDrop = dto.CanApproveSafeDrop;
        e.CanApproveBankDrop = dto.CanApproveBankDrop;
        e.CanApproveSaleReturn = dto.CanApproveSaleReturn;
        e.CanApproveRetryRejectedUpload = dto.CanApproveRetryRejectedUpload;
        e.CanApproveLineDiscount = dto.CanApproveLineDiscount;
        e.CanApproveTransactionDiscount = dto.CanApproveTransactionDiscount;
        e.CanApproveDisconnectTill = dto.CanApproveDisconnectTill;
        e.MultipleUserLinks = dto.MultipleUserLinks;
        e.ApprovingUserVoidTransaction = dto.ApprovingUserVoidTransaction ?? string.Empty;
        e.ApprovingUserVoidLine = dto.ApprovingUserVoidLine ?? string.Empty;
        e.ApprovingUserVoidPayment = dto.ApprovingUserVoidPayment ?? string.Empty;
        e.ApprovingUserSafeDrop = dto.ApprovingUserSafeDrop ?? string.Empty;
        e.ApprovingUserBankDrop = dto.ApprovingUserBankDrop ?? string.Empty;
        e.ApprovingUserSaleReturn = dto.ApprovingUserSaleReturn ?? string.Empty;
        e.ApprovingUserRetryRejectedUpload = dto.ApprovingUserRetryRejectedUpload ?? string.Empty;
        e.ApprovingUserLineDiscount = dto.ApprovingUserLineDiscount ?? string.Empty;
        e.ApprovingUserTransactionDiscount = dto.ApprovingUserTransactionDiscount ?? string.Empty;
        e.ApprovingUserDisconnectTill = dto.ApprovingUserDisconnectTill ?? string.Empty;
    }
}
