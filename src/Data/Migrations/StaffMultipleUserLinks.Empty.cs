#pragma warning disable 1591

namespace BRARATIA.App.Data.Migrations
{
    public partial class StaffMultipleUserLinks : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}

#pragma warning restore 1591
