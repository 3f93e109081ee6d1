/*
 * Adds a nullable TEXT column RequestPayload to SenderLogs on upgrade and drops it on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class Add_RequestPayload_To_SenderLog : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default, so existing SenderLogs rows simply hold null here.
            migrationBuilder.AddColumn<string>(
                name: "RequestPayload",
                table: "SenderLogs",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards any payloads already stored in this column.
            migrationBuilder.DropColumn(
                name: "RequestPayload",
                table: "SenderLogs");
        }
    }
}
