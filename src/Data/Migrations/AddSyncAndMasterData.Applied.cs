using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// No Designer records a model for this migration, and the first recorded model
    /// (AddVariantUomDiscountEntities) follows from InitialCreate alone, so it changes nothing.
    /// The first commit's body (AddSyncAndMasterData.cs, left out of the build) was written for
    /// tables this model lacks.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260612101545_AddSyncAndMasterData")]
    public partial class AddSyncAndMasterData : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
