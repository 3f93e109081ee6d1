/*
 * Drops the database default values from two decimal deposit-percentage columns on the Stores
 * table, keeping their TEXT type and 18,2 precision and scale. Up removes the defaults and Down
 * restores 30 and 25. Only the defaults change, so stored rows keep their values and only later
 * inserts that omit these columns are affected.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations
{
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261001124041_RemoveStoreDepositDefaults")]
    public partial class RemoveStoreDepositDefaults : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Each call passes a null defaultValue along with the old default, so the column type,
        /// precision and scale stay the same and only the default is dropped.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AlterColumn<decimal>(
                name: "LayawayMinDepositPct",
                table: "Stores",
                type: "TEXT",
                precision: 18,
                scale: 2,
                defaultValue: null,
                oldClrType: typeof(decimal),
                oldType: "TEXT",
                oldPrecision: 18,
                oldScale: 2,
                oldDefaultValue: 30m);

            migrationBuilder.AlterColumn<decimal>(
                name: "CustomerOrderDepositPct",
                table: "Stores",
                type: "TEXT",
                precision: 18,
                scale: 2,
                defaultValue: null,
                oldClrType: typeof(decimal),
                oldType: "TEXT",
                oldPrecision: 18,
                oldScale: 2,
                oldDefaultValue: 25m);
        }

        /// <summary>
        /// Reverses Up by restoring the defaults; here the old arguments describe the default-free
        /// state that Up leaves.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AlterColumn<decimal>(
                name: "LayawayMinDepositPct",
                table: "Stores",
                type: "TEXT",
                precision: 18,
                scale: 2,
                defaultValue: 30m,
                oldClrType: typeof(decimal),
                oldType: "TEXT",
                oldPrecision: 18,
                oldScale: 2,
                oldDefaultValue: null);

            // Mirrors the second Up call, so running Up and then Down leaves the column with 25 as
            // its default again.
            migrationBuilder.AlterColumn<decimal>(
                name: "CustomerOrderDepositPct",
                table: "Stores",
                type: "TEXT",
                precision: 18,
                scale: 2,
                defaultValue: 25m,
                oldClrType: typeof(decimal),
                oldType: "TEXT",
                oldPrecision: 18,
                oldScale: 2,
                oldDefaultValue: null);
        }
    }
}
