using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// Adds support for sales orders that materialised into POS receipts:
    /// - <c>PosReceiptNo</c>: receipt number stamped on the CustomerOrder when a POS sale is finalised
    ///   from this order. Indexed for lookups.
    /// - <c>StatusReason</c>: human-readable reason for the last status change.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(BraratiaDbContext))]
    [Migration("20261005085555_AddCustomerOrderPosReceiptNo")]
    public partial class AddCustomerOrderPosReceiptNo : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing orders get NULL and need no default value.
            // SQLite does not enforce the length of 20 on TEXT; only the model does.
            migrationBuilder.AddColumn<string>(
                name: "PosReceiptNo",
                table: "CustomerOrderHeaders",
                type: "TEXT",
                maxLength: 20,
                nullable: true);

            // SQLite does not enforce the 250 limit either.
            migrationBuilder.AddColumn<string>(
                name: "StatusReason",
                table: "CustomerOrderHeaders",
                type: "TEXT",
                maxLength: 250,
                nullable: true);

            // The index is not unique, so several orders may carry the same receipt number, and
            // any number of rows may leave it NULL.
            migrationBuilder.CreateIndex(
                name: "IX_CustomerOrderHeaders_PosReceiptNo",
                table: "CustomerOrderHeaders",
                column: "PosReceiptNo",
                unique: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The index must go before its column, because SQLite will not drop a column that an
            // index still references.
            migrationBuilder.DropIndex(
                name: "IX_CustomerOrderHeaders_PosReceiptNo",
                table: "CustomerOrderHeaders");

            migrationBuilder.DropColumn(
                name: "PosReceiptNo",
                table: "CustomerOrderHeaders");

            migrationBuilder.DropColumn(
                name: "StatusReason",
                table: "CustomerOrderHeaders");
        }
    }
}
