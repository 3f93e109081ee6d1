using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261001124041_RemoveStoreDepositDefaults")]
    public partial class RemoveStoreDepositDefaults : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // 先將現有的歷史資料 (Id <= 19) 補上剛加進去的新欄位
            migrationBuilder.Sql(@"
                UPDATE Stores 
                SET 
                    DepositMode = 'auto', 
                    DepositMonths = 12, 
                    DepositRoundTo = 1, 
                    DepositDueDayOfMonth = 15, 
                    DepositAutoPrint = 0, 
                    DepositReceiptTitle = '',
                    DepositConditions = '',
                    DepositPickupNotify = 'both'
                WHERE Id <= 19;
            ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
