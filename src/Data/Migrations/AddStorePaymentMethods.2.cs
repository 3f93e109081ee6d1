/*
 * Adds two nullable text columns to the Store table, a default payment method key and an enabled
 * payment methods column, and Down removes them again; Entity Framework Core runs Up when applying
 * the migration and Down when reverting it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260808143734_AddStorePaymentMethods")]
    public partial class AddStorePaymentMethods : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Store rows need no default value.
            migrationBuilder.AddColumn<string>(
                name: "DefaultPaymentMethodKey",
                table: "Store",
                type: "TEXT",
                maxLength: 32,
                nullable: true);

            // No maxLength here, so this column has no length limit.
            migrationBuilder.AddColumn<string>(
                name: "EnabledPaymentMethodsJson",
                table: "Store",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting discards any values already stored in both columns.
            migrationBuilder.DropColumn(
                name: "DefaultPaymentMethodKey",
                table: "Store");

            migrationBuilder.DropColumn(
                name: "EnabledPaymentMethodsJson",
                table: "Store");
        }
    }
}
