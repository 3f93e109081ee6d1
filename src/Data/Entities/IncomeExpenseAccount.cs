namespace BRARATIA.App.Data.Entities;

/// <summary>
/// BC: Income Expense Account (libC_IncomeExpenseAccount.json)
/// Represents a GL account used for custom income/expense entries from POS.
/// </summary>
public class IncomeExpenseAccount : ISyncEntity
{
    /// <summary>BC field: reasonCode — primary key.</summary>
    public string ReasonCode { get; set; } = string.Empty;

    /// <summary>BC field: storeId</summary>
    public string StoreId { get; set; } = string.Empty;

    /// <summary>BC field: name</summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>BC field: type</summary>
    public IncomeExpenseType Type { get; set; }

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
