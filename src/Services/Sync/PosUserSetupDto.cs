/*
 * Record of four init-only strings extending PullDtoBase.
 */
namespace BRARATIA.App.Services.Sync;
public sealed record PosUserSetupDto : PullDtoBase
{
    public string Store { get; init; }
    public string ReasonCode { get; init; }
    /// <summary>
    /// Both discount limits are held as text, so numeric use needs parsing.
    /// </summary>
    public string MaxDiscountPercentage { get; init; }
    public string MaxDiscountAmount { get; init; }
}
