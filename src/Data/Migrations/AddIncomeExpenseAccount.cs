/*
 * Adds the IncomeExpenseAccounts table to an existing database. Up creates it with a composite
 * primary key on StoreId and ReasonCode, every column NOT NULL except SystemId. Down drops the
 * table again. EF Core records which migrations have been applied, and runs Up or Down only when
 * the schema moves across this step.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddIncomeExpenseAccount : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // These column types and null rules match the IncomeExpenseAccount mapping in the
            // context.
            migrationBuilder.CreateTable(
                name: "IncomeExpenseAccounts",
                columns: table => new
                {
                    StoreId = table.Column<string>(type: "TEXT", nullable: false),
                    ReasonCode = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    SystemId = table.Column<Guid>(type: "TEXT", nullable: true),
                    SystemModifiedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table => table.PrimaryKey("PK_IncomeExpenseAccounts", x => new { x.StoreId, x.ReasonCode }));
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "IncomeExpenseAccounts");
        }
    }
}
