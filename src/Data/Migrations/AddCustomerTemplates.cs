/*
 * Entity Framework migration that creates a CustomerTemplates table keyed by Code in Up and drops
 * it in Down, which reverses Up.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddCustomerTemplates : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Booleans are stored as INTEGER, and Guid and DateTime values as TEXT. SystemId is
            // the only nullable column.
            migrationBuilder.CreateTable(
                name: "CustomerTemplates",
                columns: table => new
                {
                    Code = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    TaxRegistrationIdMandatory = table.Column<bool>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Code is the primary key, so each template needs a unique, non-null code.
                    table.PrimaryKey("PK_CustomerTemplates", x => x.Code);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes the table together with every stored template row.
            migrationBuilder.DropTable(
                name: "CustomerTemplates");
        }
    }
}
