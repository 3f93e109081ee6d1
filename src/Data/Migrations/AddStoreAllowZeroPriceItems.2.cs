using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    public partial class AddStoreAllowZeroPriceItems : Migration
    {
    }
}
