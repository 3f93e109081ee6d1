using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260930081338_AddUploadPermanentFailure")]
    public partial class AddUploadPermanentFailure : Migration
    {
    }
}
