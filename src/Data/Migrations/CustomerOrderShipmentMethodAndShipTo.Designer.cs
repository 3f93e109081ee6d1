using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable enable

namespace BRARATIA.App.Data.Migrations
{
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261012082241_CustomerOrderShipmentMethodAndShipTo")]
    public partial class CustomerOrderShipmentMethodAndShipTo : Migration
    {
    }
}
