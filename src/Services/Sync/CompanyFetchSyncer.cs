/*
 * Fetches the company list through the API client resolved from the sync context and reports
 * success with the number fetched, saving nothing locally.
 */
using BRARATIA.App.Data;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Services.Sync;

public class CompanyFetchSyncer : IEntitySyncer
{
    public string EntityName => "Companies";
    public string EntitySet => "companies";
    public SyncDirection Direction => SyncDirection.Pull;

    public async Task<SyncEntityResult> SyncAsync(SyncContext ctx, CancellationToken ct)
    {
        var bc = ctx.Services.GetRequiredService<IBcApiClient>();
        var result = await bc.GetCompaniesAsync();
        if (!result.Success)
            return SyncEntityResult.Failed(EntityName, result.ErrorMessage ?? "Failed to fetch companies");

        // A missing list counts as zero companies rather than as a failure.
        return SyncEntityResult.Ok(EntityName, 0, 0, result.Data?.Count ?? 0);
    }
}
