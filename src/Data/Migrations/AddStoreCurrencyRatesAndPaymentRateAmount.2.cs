using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20261002130038_AddStoreCurrencyRatesAndPaymentRateAmount")]
    public partial class AddStoreCurrencyRatesAndPaymentRateAmount : Migration
    {
    }
}
