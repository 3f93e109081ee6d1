/*
 * Immutable record of four string fields, set only at initialization, extending PullDtoBase.
 */
namespace BRARATIA.App.Services.Sync;
public sealed record IncomeExpenseAccountDto : PullDtoBase
{
    public string StoreId { get; init; }
    public string ReasonCode { get; init; }
    public string Name { get; init; }
    public string Type { get; init; }
}
