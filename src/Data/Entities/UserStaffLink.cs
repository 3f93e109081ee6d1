/*
 * Maps a user id to a staff code, with ISyncEntity sync fields.
 */
namespace BRARATIA.App.Data.Entities;
public class UserStaffLink : ISyncEntity
{
    public string UserId { get; set; } = string.Empty;
    public int StaffCode { get; set; }
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
