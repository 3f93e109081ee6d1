namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A reason a cashier can give for a cash difference, per store.
/// </summary>
public class CashDiscrepancyReason : ISyncEntity
{
    public string StoreId { get; set; } = string.Empty;

    public string Code { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    public string AppliesTo { get; set; } = string.Empty;

    public bool Blocked { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
