/*
 * Reshapes the CardTypes table so each card type is keyed by store, payment method and code,
 * rather than by code alone. Up swaps the single-column key for a three-part key, and Down
 * restores the code-only key.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class Add_Store_And_PaymentMethod_To_CardType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old key has to go first, because the new key reuses the name PK_CardTypes.
            migrationBuilder.DropPrimaryKey(
                name: "PK_CardTypes",
                table: "CardTypes");

            // The column is non-nullable, so every existing row receives the default value.
            migrationBuilder.AddColumn<string>(
                name: "StoreId",
                table: "CardTypes",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "PaymentMethodCode",
                table: "CardTypes",
                type: "TEXT",
                maxLength: 10,
                nullable: false,
                defaultValue: "");

            // This runs only after both new columns exist, because the key spans them.
            migrationBuilder.AddPrimaryKey(
                name: "PK_CardTypes",
                table: "CardTypes",
                columns: new[] { "StoreId", "PaymentMethodCode", "Code" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropPrimaryKey(
                name: "PK_CardTypes",
                table: "CardTypes");

            migrationBuilder.DropColumn(
                name: "StoreId",
                table: "CardTypes");

            migrationBuilder.DropColumn(
                name: "PaymentMethodCode",
                table: "CardTypes");

            // This fails if any two remaining rows share a Code, since Code is unique again.
            migrationBuilder.AddPrimaryKey(
                name: "PK_CardTypes",
                table: "CardTypes",
                column: "Code");
        }
    }
}
