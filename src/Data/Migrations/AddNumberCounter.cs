/*
 * Adds the NumberCounters table: Up creates it with one row per device and counter type, and Down
 * drops it again.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddNumberCounter : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // LastValue and BlockCeiling are 64-bit longs stored in SQLite INTEGER columns, and
            // UpdatedAt is a DateTime stored as TEXT.
            migrationBuilder.CreateTable(
                name: "NumberCounters",
                columns: table => new
                {
                    DeviceId = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    CounterType = table.Column<int>(type: "INTEGER", nullable: false),
                    Prefix = table.Column<string>(type: "TEXT", maxLength: 50, nullable: false),
                    LastValue = table.Column<long>(type: "INTEGER", nullable: false),
                    BlockCeiling = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key rejects a second row with the same DeviceId and
                    // CounterType pair.
                    table.PrimaryKey("PK_NumberCounters", x => new { x.DeviceId, x.CounterType });
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the table, so every stored counter value is lost.
            migrationBuilder.DropTable(
                name: "NumberCounters");
        }
    }
}
