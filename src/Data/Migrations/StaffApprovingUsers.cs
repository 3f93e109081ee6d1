using Microsoft.EntityFrameworkCore.Migrations;
namespace BRARATIA.App.Data.Migrations;
[Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(BraratiaDbContext))]
[Migration("20261010081936_StaffApprovingUsers")]
public partial class StaffApprovingUsers : Migration {
    /// <summary>
    /// Parameterless constructor is left in place so EF Core tooling can instantiate the migration.
    /// </summary>
    public StaffApprovingUsers() {
    }
}
