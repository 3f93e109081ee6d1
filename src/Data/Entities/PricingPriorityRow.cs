/*
 * A synced lookup row that pairs a numeric pricing priority rank with its text name, implementing
 * ISyncEntity.
 */
namespace BRARATIA.App.Data.Entities;

public class PricingPriorityRow : ISyncEntity
{
    /// <summary>PricingPriorityTable.PricingPriority — priority rank.</summary>
    public int PricingPriority { get; set; }
    /// <summary>PricingPriorityTable.PricingPriorityName — authoritative text name.</summary>
    public string PricingPriorityName { get; set; } = string.Empty;

    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
