/*
 * Adds ten required text columns to the Staff table and removes them again on rollback. The two
 * attributes bind the migration to BraratiaDbContext and give it the identifier that EF Core sorts
 * migrations by and records once applied. EF Core runs Up when the database is updated past this
 * migration and Down when it is reverted below it.
 */
using Microsoft.EntityFrameworkCore.Migrations;
namespace BRARATIA.App.Data.Migrations;
[Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(BraratiaDbContext))]
[Migration("20261010081936_StaffApprovingUsers")]
public partial class StaffApprovingUsers : Migration {
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Each new column is non-nullable with an empty-string default, so rows already in Staff
        // get "" and still satisfy NOT NULL. Without a default, adding a required column to a
        // populated table would leave those rows with no value.
        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserBankDrop",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        // The remaining nine columns repeat the same shape. Each AddColumn is independent, so
        // their order has no effect on the result.
        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserDisconnectTill",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserLineDiscount",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserRetryRejectedUpload",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserSafeDrop",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserSaleReturn",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserTransactionDiscount",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserVoidLine",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserVoidPayment",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");

        migrationBuilder.AddColumn<string>(
            name: "ApprovingUserVoidTransaction",
            table: "Staff",
            type: "TEXT",
            nullable: false,
            defaultValue: "");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Down drops exactly the ten columns that Up added, restoring the previous schema. Any
        // values written to them since the upgrade are lost on rollback.
        migrationBuilder.DropColumn(
            name: "ApprovingUserBankDrop",
            table: "Staff");

        migrationBuilder.DropColumn(
            name: "ApprovingUserDisconnectTill",
            table: "Staff");

        migrationBuilder.DropColumn(
            name: "ApprovingUserLineDiscount",
            table: "Staff");

        migrationBuilder.DropColumn(
            name: "ApprovingUserRetryRejectedUpload",
            table: "Staff");

        migrationBuilder.DropColumn(
            name: "ApprovingUserSafeDrop",
            table: "Staff");

        migrationBuilder.DropColumn(
            name: "ApprovingUserSaleReturn",
            table: "Staff");

        migrationBuilder.DropColumn(
            name: "ApprovingUserTransactionDiscount",
            table: "Staff");

        migrationBuilder.DropColumn(
            name: "ApprovingUserVoidLine",
            table: "Staff");

        migrationBuilder.DropColumn(
            name: "ApprovingUserVoidPayment",
            table: "Staff");

        migrationBuilder.DropColumn(
            name: "ApprovingUserVoidTransaction",
            table: "Staff");
    }
    /// <summary>
    /// EF Core creates migrations by reflection, so the class needs this public parameterless
    /// constructor.
    /// </summary>
    public StaffApprovingUsers() {
    }
}
