/*
 * Adds a required decimal ThresholdPct column to the StoreOverrideRules table and removes it when
 * rolled back. Entity Framework Core runs Up when applying the migration and Down when reverting
 * it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261001100552_AddOverrideRuleThreshold")]
    public partial class AddOverrideRuleThreshold : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows are filled with 0. The value is
            // stored under the column type TEXT.
            migrationBuilder.AddColumn<decimal>(
                name: "ThresholdPct",
                table: "StoreOverrideRules",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any saved threshold values are lost here. Applying Up again brings the column back
            // with every row set to 0.
            migrationBuilder.DropColumn(
                name: "ThresholdPct",
                table: "StoreOverrideRules");
        }
    }
}
