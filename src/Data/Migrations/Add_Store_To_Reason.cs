/*
 * Adds a nullable Store text column to the Reasons table when applied and drops it when reverted,
 * so the schema matches the Reason model in the paired target snapshot.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class Add_Store_To_Reason : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Reason rows need no value; length 20 matches the snapshot.
            migrationBuilder.AddColumn<string>(
                name: "Store",
                table: "Reasons",
                type: "TEXT",
                maxLength: 20,
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting discards any stored Store values.
            migrationBuilder.DropColumn(
                name: "Store",
                table: "Reasons");
        }
    }
}
