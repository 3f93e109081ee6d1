namespace BRARATIA.App.Services;

/// <summary>Values of <c>Staff.Status</c>.</summary>
public static class StaffStatus
{
    public const int Active = 0;
}
