/*
 * Builds the SQLite-backed context that EF Core design-time tooling asks for, pointing it at the
 * database file under the shared data root for the environment slug.
 */
using BRARATIA.App.Configuration;
using BRARATIA.App.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace BRARATIA.App.Data;

public class BraratiaDbContextFactory : IDesignTimeDbContextFactory<BraratiaDbContext>
{
    public BraratiaDbContext CreateDbContext(string[] args)
    {
        // The fixed literal goes to EnvironmentSlug as its argument, and the tooling's args are
        // ignored.
        var slug = ConfigService.EnvironmentSlug("Solrelia-gen01");
        var dbPath = AppDataLayout.DatabasePath(
            AppDataLayout.EnvironmentRoot(AppDataLayout.SharedRoot, slug));
        var optionsBuilder = new DbContextOptionsBuilder<BraratiaDbContext>();
        optionsBuilder.UseSqlite($"Data Source={dbPath}");
        return new BraratiaDbContext(optionsBuilder.Options);
    }
}
