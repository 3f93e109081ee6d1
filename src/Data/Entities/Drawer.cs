/*
 * A synced cash drawer row that carries a Store code alongside a StoreNavigation reference to the
 * Store entity.
 */
namespace BRARATIA.App.Data.Entities;

public class Drawer : ISyncEntity
{
    public string Id { get; set; } = string.Empty;
    public string? Description { get; set; } = string.Empty;
    public decimal Amount { get; set; }
    public bool Blocked { get; set; }
    public string? Store { get; set; }

    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }

    public Store? StoreNavigation { get; set; }
}
