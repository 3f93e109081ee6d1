/*
 * Adds four required columns to CustomerOrderPaymentEntries on Up and drops the same four on Down.
 * Three are TEXT columns with declared length caps of 20, 30 and 50, and one is a boolean stored
 * as INTEGER. None allows null, so each carries a default that the database writes into every row
 * already in the table. Rolling back discards whatever values were stored in these columns since
 * Up ran.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class QueuedOrderPaymentsWaitingForShift : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // DrawerId, PaymentKind and ShiftId default to an empty string, so entries created
            // before this migration read as empty text rather than null.
            migrationBuilder.AddColumn<string>(
                name: "DrawerId",
                table: "CustomerOrderPaymentEntries",
                type: "TEXT",
                maxLength: 20,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "PaymentKind",
                table: "CustomerOrderPaymentEntries",
                type: "TEXT",
                maxLength: 30,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "ShiftId",
                table: "CustomerOrderPaymentEntries",
                type: "TEXT",
                maxLength: 50,
                nullable: false,
                defaultValue: "");

            // WaitingForShift is stored as 0 or 1 with default false, so no pre-existing entry
            // starts out flagged.
            migrationBuilder.AddColumn<bool>(
                name: "WaitingForShift",
                table: "CustomerOrderPaymentEntries",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "DrawerId",
                table: "CustomerOrderPaymentEntries");

            migrationBuilder.DropColumn(
                name: "PaymentKind",
                table: "CustomerOrderPaymentEntries");

            migrationBuilder.DropColumn(
                name: "ShiftId",
                table: "CustomerOrderPaymentEntries");

            migrationBuilder.DropColumn(
                name: "WaitingForShift",
                table: "CustomerOrderPaymentEntries");
        }
    }
}
