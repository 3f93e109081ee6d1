/*
 * Migrates the schema for per-payment-method shift reconciliation. Up adds four reconciliation
 * settings to Stores, a CountingRequired flag to PaymentMethods and an AppliesTo text to
 * CashDiscrepancyReasons. It then creates a ShiftReconciliations header table and a
 * ShiftReconciliationLines table whose rows point to a header by foreign key. Down undoes this in
 * reverse order: it drops the line table before its parent, then drops the added columns. The
 * class is partial and shares its migration id and target model with the designer class of the
 * same name.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class Add_ShiftReconciliation : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is NOT NULL, so rows that already exist need a default value. With false,
            // every existing store starts with blocking turned off.
            migrationBuilder.AddColumn<bool>(
                name: "BlockCloseOnDiscrepancy",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "DiscrepancyReasonCodeMandatory",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "EnableDayEndReconciliation",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The decimal is stored in a TEXT column. Existing stores get a tolerance of 0m, so
            // any nonzero over or short amount exceeds it.
            migrationBuilder.AddColumn<decimal>(
                name: "OverShortTolerance",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<bool>(
                name: "CountingRequired",
                table: "PaymentMethods",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The empty string meets the NOT NULL rule for reason rows that already exist. Those
            // rows then hold no AppliesTo value until they are updated.
            migrationBuilder.AddColumn<string>(
                name: "AppliesTo",
                table: "CashDiscrepancyReasons",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // No foreign key is declared to Stores, Shifts or Staff. StoreId, ShiftId and StaffId
            // are plain values that the database does not check.
            migrationBuilder.CreateTable(
                name: "ShiftReconciliations",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    StoreId = table.Column<string>(type: "TEXT", nullable: false),
                    RegisterId = table.Column<string>(type: "TEXT", nullable: false),
                    ShiftId = table.Column<string>(type: "TEXT", nullable: false),
                    StaffId = table.Column<int>(type: "INTEGER", nullable: false),
                    CashierName = table.Column<string>(type: "TEXT", nullable: false),
                    BusinessDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ClosedDateTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TotalVariance = table.Column<decimal>(type: "TEXT", nullable: false),
                    Status = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key is a Guid stored as TEXT. The model marks it ValueGeneratedOnAdd, so
                    // EF Core assigns the Guid when a row is added, not the database.
                    table.PrimaryKey("PK_ShiftReconciliations", x => x.Id);
                });

            // This table must be created after ShiftReconciliations because its foreign key
            // references that table.
            migrationBuilder.CreateTable(
                name: "ShiftReconciliationLines",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShiftReconciliationId = table.Column<Guid>(type: "TEXT", nullable: false),
                    PaymentMethodCode = table.Column<string>(type: "TEXT", nullable: false),
                    ExpectedAmount = table.Column<decimal>(type: "TEXT", nullable: false),
                    DeclaredAmount = table.Column<decimal>(type: "TEXT", nullable: false),
                    Variance = table.Column<decimal>(type: "TEXT", nullable: false),
                    WithinTolerance = table.Column<bool>(type: "INTEGER", nullable: false),
                    VarianceReasonCode = table.Column<string>(type: "TEXT", nullable: true),
                    Comment = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ShiftReconciliationLines", x => x.Id);
                    // With cascade, deleting a reconciliation header also deletes all of its
                    // lines. The model's Lines navigation matches this relationship.
                    table.ForeignKey(
                        name: "FK_ShiftReconciliationLines_ShiftReconciliations_ShiftReconciliationId",
                        column: x => x.ShiftReconciliationId,
                        principalTable: "ShiftReconciliations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This table goes first because its foreign key still references ShiftReconciliations.
            migrationBuilder.DropTable(
                name: "ShiftReconciliationLines");

            migrationBuilder.DropTable(
                name: "ShiftReconciliations");

            // Dropping these columns discards their stored values. Running Up again restores only
            // the defaults, not the old settings.
            migrationBuilder.DropColumn(
                name: "BlockCloseOnDiscrepancy",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "DiscrepancyReasonCodeMandatory",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "EnableDayEndReconciliation",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "OverShortTolerance",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "CountingRequired",
                table: "PaymentMethods");

            migrationBuilder.DropColumn(
                name: "AppliesTo",
                table: "CashDiscrepancyReasons");
        }
    }
}
