/*
 * Carries one pulled cash discrepancy reason: code, description, blocked flag and two string
 * fields, with no validation.
 */
namespace BRARATIA.App.Services.Sync;

public sealed record CashDiscrepancyReasonDto : PullDtoBase
{
    public string Code       { get; set; }
    public string Description{ get; set; }
    public bool   Blocked    { get; set; }
    public string AppliesTo  { get; set; }
    public string StoreId    { get; set; }
}
