/*
 * Adds a currency column and bank-drop and safe-drop flags to the StorePaymentMethods table when
 * applied, and drops the same three columns when rolled back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddStorePaymentMethodCurrencyAndDropFlags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows simply get no currency and nothing needs backfilling.
            migrationBuilder.AddColumn<string>(
                name: "Currency",
                table: "StorePaymentMethods",
                type: "TEXT",
                maxLength: 10,
                nullable: true);

            // A non-null column needs a value for existing rows, so the false default leaves bank
            // drops off until a row is updated.
            migrationBuilder.AddColumn<bool>(
                name: "EnableBankDrop",
                table: "StorePaymentMethods",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Same as above: existing rows get false, so safe drops stay off.
            migrationBuilder.AddColumn<bool>(
                name: "EnableSafeDrop",
                table: "StorePaymentMethods",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the three columns added by Up, and any values stored in them are lost.
            migrationBuilder.DropColumn(
                name: "Currency",
                table: "StorePaymentMethods");

            migrationBuilder.DropColumn(
                name: "EnableBankDrop",
                table: "StorePaymentMethods");

            migrationBuilder.DropColumn(
                name: "EnableSafeDrop",
                table: "StorePaymentMethods");
        }
    }
}
