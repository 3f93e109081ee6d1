using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
  /// <inheritdoc />
  [DbContext(typeof(BraratiaDbContext))]
  [Migration("20261006082543_AddCustomerOrderLineInclVat")]
  public partial class AddCustomerOrderLineInclVat : Migration
  {
  }
}
