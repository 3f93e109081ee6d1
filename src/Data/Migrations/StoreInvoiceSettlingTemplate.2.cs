#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
namespace BRARATIA.App.Data.Migrations
{
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261009080344_StoreInvoiceSettlingTemplate")]
    public partial class StoreInvoiceSettlingTemplate : Migration
    {
    }
}
