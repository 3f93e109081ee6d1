using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// The schema steps of this scaffold. It carries no migration id, so EF never runs it; on a
    /// database SchemaReconciliation adds the same column when it is missing.
    /// </summary>
    public partial class AddCanApproveRetryRejectedUpload
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "CanApproveRetryRejectedUpload",
                table: "Staff",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "CanApproveRetryRejectedUpload",
                table: "Staff");
        }
    }
}
