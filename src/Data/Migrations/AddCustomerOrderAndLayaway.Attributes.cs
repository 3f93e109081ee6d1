using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using BRARATIA.App.Data;
#nullable disable
namespace BRARATIA.App.Data.Migrations;
[DbContext(typeof(BraratiaDbContext))]
[Migration("20260930055012_AddCustomerOrderAndLayaway")]
public partial class AddCustomerOrderAndLayaway : Migration
{
}
