/*
 * Adds four non-nullable boolean flag columns to the PaymentMethods table and removes them again
 * on rollback. Up and Down name the same four columns, so applying and then reverting leaves the
 * table schema as it was. BuildTargetModel records only the ProductVersion annotation.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260730105460_AddPaymentMethodDrawerFlags")]
    public class AddPaymentMethodDrawerFlags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // 四つの新規フラグを PaymentMethods テーブルへ追加する。
            // いずれも default=true なので既存レコードも「すべてオン」で挙動が保たれる（破壊的変更なし）。
            // SQLite の AddColumn は一度に 1 カラムしか追加できないため個別に発行する。
            migrationBuilder.AddColumn<bool>(
                name: "AllowForStartingAmount",
                table: "PaymentMethods",
                type: "INTEGER",
                nullable: false,
                defaultValue: true);

            migrationBuilder.AddColumn<bool>(
                name: "AllowForAddToDrawer",
                table: "PaymentMethods",
                type: "INTEGER",
                nullable: false,
                defaultValue: true);

            // Because the column is NOT NULL, rows that already exist need the default to receive
            // a value when the column is added; removing defaultValue would leave them without
            // one.
            migrationBuilder.AddColumn<bool>(
                name: "AllowForRemoveFromDrawer",
                table: "PaymentMethods",
                type: "INTEGER",
                nullable: false,
                defaultValue: true);

            migrationBuilder.AddColumn<bool>(
                name: "AllowForClosingAmount",
                table: "PaymentMethods",
                type: "INTEGER",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // ロールバック時は追加した列を順に削除する。
            migrationBuilder.DropColumn(
                name: "AllowForStartingAmount",
                table: "PaymentMethods");

            // Dropping discards any flags set to false since Up ran; applying Up again refills
            // every row with true, not with the earlier values.
            migrationBuilder.DropColumn(
                name: "AllowForAddToDrawer",
                table: "PaymentMethods");

            migrationBuilder.DropColumn(
                name: "AllowForRemoveFromDrawer",
                table: "PaymentMethods");

            migrationBuilder.DropColumn(
                name: "AllowForClosingAmount",
                table: "PaymentMethods");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Sets only the product version annotation on the target model; no entities or columns
            // are described here.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.13");
        }
    }
}
