using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using BRARATIA.App.Data;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    public partial class AddSyncStateInitialDownload : Migration
    {
    }
}
