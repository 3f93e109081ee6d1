/*
 * Creates a table of per-store override rules, keyed by store and security operation, and removes
 * it again on rollback. Up builds the table with its composite key and a cascading link to the
 * tenamt table, then adds a unique index over the same pair. Down drops the table, which also
 * removes its key and index.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260928122204_AddStoreOverrideRules")]
    public partial class AddStoreOverrideRules : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All columns, including the decimal limits and timestamps, use store type TEXT. The
            // four limit columns and UpdatedAt are nullable, while CreatedAt is required.
            // Precision 12, scale 2 allows values up to 9999999999.99, and the percent column's 5,
            // 2 allows up to 999.99.
            migrationBuilder.CreateTable(
                name: "StoreOverrideRules",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    StoreId = table.Column<Guid>(type: "TEXT", nullable: false),
                    SecurityOperation = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    OverrideMode = table.Column<string>(type: "TEXT", maxLength: 30, nullable: false),
                    MaxVarianceZero = table.Column<decimal>(type: "TEXT", precision: 12, scale: 2, nullable: true),
                    MaxVariancePercent = table.Column<decimal>(type: "TEXT", precision: 5, scale: 2, nullable: true),
                    MaxRefundAmount = table.Column<decimal>(type: "TEXT", precision: 12, scale: 2, nullable: true),
                    MaxRefundPerVoid = table.Column<decimal>(type: "TEXT", precision: 12, scale: 2, nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the StoreId and SecurityOperation pair rather than Id, so a store
                    // holds at most one rule per operation, and a second insert for the same pair
                    // fails.
                    table.PrimaryKey("PK_StoreOverrideRules", x => new { x.StoreId, x.SecurityOperation });
                    // Deleting a tenamt row also deletes its override rules.
                    table.ForeignKey(
                        name: "FK_StoreOverrideRules_tenamt_StoreId",
                        column: x => x.StoreId,
                        principalTable: "tenamt",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Enforces the same pair uniqueness as the primary key, under its own index name.
            migrationBuilder.CreateIndex(
                name: "IX_StoreOverrideRules_StoreId_SecurityOperation",
                table: "StoreOverrideRules",
                columns: new[] { "StoreId", "SecurityOperation" },
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored rule.
            migrationBuilder.DropTable(
                name: "StoreOverrideRules");
        }
    }
}
