using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddStorePaymentMethods : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes the table and every stored payment method row; the data is not
            // kept.
            migrationBuilder.DropTable(
                name: "StorePaymentMethods");
        }
    }
}
