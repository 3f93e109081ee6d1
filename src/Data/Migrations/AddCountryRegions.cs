/*
 * Schema migration that adds a CountryRegions table when applied and removes it when rolled back,
 * so Up and Down must stay mirror images.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    public partial class AddCountryRegions : Migration
    {
        /// <summary>
        /// Guid and DateTime columns are declared as TEXT, so their values are kept as text in this
        /// table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "CountryRegions",
                columns: table => new
                {
                    Code = table.Column<string>(type: "TEXT", maxLength: 10, nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Keying on Code makes each region code unique, so inserting a duplicate code
                    // fails.
                    table.PrimaryKey("PK_CountryRegions", x => x.Code);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the whole table, so every stored row is lost.
            migrationBuilder.DropTable(
                name: "CountryRegions");
        }
    }
}
