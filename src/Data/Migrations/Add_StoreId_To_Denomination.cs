/*
 * Gives each Denominations row a store: Up swaps the primary key for one led by the new StoreId
 * column, and Down restores the two-column key. Both directions drop the key before changing
 * columns and re-add it afterwards.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using BRARATIA.App.Data;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class Add_StoreId_To_Denomination : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropped first because the new key uses a column that does not exist yet.
            migrationBuilder.DropPrimaryKey(
                name: "PK_Denominations",
                table: "Denominations");

            // Existing rows get an empty StoreId and stay unique, since the old key already kept
            // PaymentMethodCode and PayValue pairs unique.
            migrationBuilder.AddColumn<string>(
                name: "StoreId",
                table: "Denominations",
                type: "TEXT",
                maxLength: 10,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddPrimaryKey(
                name: "PK_Denominations",
                table: "Denominations",
                columns: new[] { "StoreId", "PaymentMethodCode", "PayValue" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropPrimaryKey(
                name: "PK_Denominations",
                table: "Denominations");

            migrationBuilder.DropColumn(
                name: "StoreId",
                table: "Denominations");

            // This only succeeds if no PaymentMethodCode and PayValue pair appears under more than
            // one store.
            migrationBuilder.AddPrimaryKey(
                name: "PK_Denominations",
                table: "Denominations",
                columns: new[] { "PaymentMethodCode", "PayValue" });
        }
    }
}
