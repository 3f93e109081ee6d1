/*
 * Adds two columns to the CustomerOrderHeaders table through an Entity Framework Core migration,
 * and Down removes them to restore the prior schema.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261010052627_CustomerOrderChangePending")]
    public partial class CustomerOrderChangePending : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no value and hold null until set.
            migrationBuilder.AddColumn<string>(
                name: "ChangeError",
                table: "CustomerOrderHeaders",
                type: "TEXT",
                nullable: true);

            // Stored as INTEGER; the false default fills every existing row, which the non-null
            // constraint requires.
            migrationBuilder.AddColumn<bool>(
                name: "ChangePending",
                table: "CustomerOrderHeaders",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards their values, and reapplying Up does not bring them
            // back.
            migrationBuilder.DropColumn(
                name: "ChangeError",
                table: "CustomerOrderHeaders");

            migrationBuilder.DropColumn(
                name: "ChangePending",
                table: "CustomerOrderHeaders");
        }
    }
}
