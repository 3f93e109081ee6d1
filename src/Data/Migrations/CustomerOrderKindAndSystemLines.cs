using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// Adds two flags to customer order data.
    ///
    /// - <c>IsSystemLine</c> (on <c>CustomerOrderLines</c>): marks lines the POS itself generated, such as fees and
    ///   adjustments, so they can be told apart from item lines.
    /// - <c>IsCustomerOrder</c> (on <c>CustomerOrderHeaders</c>): marks headers that are genuine customer orders.
    ///
    /// Both default to false, so existing rows are unchanged unless the backfill below sets them.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261006092659_CustomerOrderKindAndSystemLines")]
    public partial class CustomerOrderKindAndSystemLines : Migration
    {
        /// <summary>
        /// The backfill UPDATE depends on IsCustomerOrder already existing, so it must stay after
        /// both AddColumn calls. Clearing LastCursor leaves the next sync of headers and lines with
        /// no stored position.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite stores bool as INTEGER 0/1. The false default fills every existing line with
            // 0, so no line counts as a system line after the upgrade.
            migrationBuilder.AddColumn<bool>(
                name: "IsSystemLine",
                table: "CustomerOrderLines",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsCustomerOrder",
                table: "CustomerOrderHeaders",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Backfill: non-layaway headers whose fulfillment status is PENDING, ERROR or NEEDS ATTENTION are
            // marked as customer orders.
            migrationBuilder.Sql(
                "UPDATE CustomerOrderHeaders SET IsCustomerOrder = 1 WHERE IsLayaway = 0 AND FulfillmentStatus IN ('PENDING', 'ERROR', 'NEEDS ATTENTION')");

            // Clear the sync cursors for the order header and line entities.
            migrationBuilder.Sql(
                "UPDATE SyncStates SET LastCursor = NULL WHERE EntityName IN ('CustomerOrderHeaders', 'CustomerOrderLines')");
        }

        /// <summary>
        /// Rolling back drops both flags and the backfilled values with them. Sync cursors cleared
        /// by Up stay cleared.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // On SQLite, EF Core may rebuild the table to drop a column.
            migrationBuilder.DropColumn(
                name: "IsSystemLine",
                table: "CustomerOrderLines");

            migrationBuilder.DropColumn(
                name: "IsCustomerOrder",
                table: "CustomerOrderHeaders");
        }
    }
}
