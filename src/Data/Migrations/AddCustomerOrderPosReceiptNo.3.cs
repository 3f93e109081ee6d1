using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261005085555_AddCustomerOrderPosReceiptNo")]
    public partial class AddCustomerOrderPosReceiptNo : Migration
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
