/*
 * Declares an Entity Framework Core migration as a partial class with a public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    public partial class AddCanApproveRetryRejectedUpload : Migration
    {
        /// <summary>
        /// The body is empty, so constructing it only runs the base Migration constructor.
        /// </summary>
        public AddCanApproveRetryRejectedUpload()
        {
        }
    }
}
