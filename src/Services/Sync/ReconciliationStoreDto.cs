/*
 * Pairs a store ID with a store name as one pulled record, with no logic.
 */
namespace BRARATIA.App.Services.Sync;

public sealed record ReconciliationStoreDto : PullDtoBase
{
    public string StoreId   { get; set; }
    public string StoreName { get; set; }
}
