/*
 * Validation period id plus description, both empty by default; SystemId stays null until set.
 */
namespace BRARATIA.App.Data.Entities;
public class ValidationListEntry : ISyncEntity
{
    public string ValidationPeriodId { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
