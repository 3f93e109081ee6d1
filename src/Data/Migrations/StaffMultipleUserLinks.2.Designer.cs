#pragma warning disable 1591

namespace BRARATIA.App.Data.Migrations
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::BRARATIA.App.Data.BraratiaDbContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20261009101113_StaffMultipleUserLinks")]
    public partial class StaffMultipleUserLinks : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}

#pragma warning restore 1591
