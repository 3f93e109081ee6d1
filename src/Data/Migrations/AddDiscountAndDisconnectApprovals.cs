using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261001100417_AddDiscountAndDisconnectApprovals")]
    public partial class AddDiscountAndDisconnectApprovals : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default, so rows already in ManagerApprovals get NULL here; readers
            // must treat a missing provider as a record made before this migration.
            migrationBuilder.AddColumn<string>(
                name: "AuthorizationProvider",
                table: "ManagerApprovals",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "EmployeeName",
                table: "ManagerApprovals",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards its values, so rolling back and reapplying leaves both
            // fields NULL on every existing approval.
            migrationBuilder.DropColumn(
                name: "AuthorizationProvider",
                table: "ManagerApprovals");

            migrationBuilder.DropColumn(
                name: "EmployeeName",
                table: "ManagerApprovals");
        }
    }
}
