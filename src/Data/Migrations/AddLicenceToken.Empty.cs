using Microsoft.EntityFrameworkCore.Migrations;

namespace BRARATIA.App.Data.Migrations
{
    public partial class AddLicenceToken : Migration
    {
    }
}
