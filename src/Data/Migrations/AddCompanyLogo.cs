/*
 * Adds a CompanyLogos table through an Entity Framework Core migration, storing each logo as
 * base64 text under a string identifier, and drops the table again when the migration is rolled
 * back.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddCompanyLogo : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The Guid and DateTime columns are declared with the TEXT store type, like the string
            // columns.
            migrationBuilder.CreateTable(
                name: "CompanyLogos",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    LogoBase64 = table.Column<string>(type: "TEXT", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id, capped at 50 characters, is the primary key, so each identifier holds at
                    // most one logo row.
                    table.PrimaryKey("PK_CompanyLogos", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back removes the table together with every stored logo.
            migrationBuilder.DropTable(
                name: "CompanyLogos");
        }
    }
}
