namespace BRARATIA.App.Data.Entities;

/// <summary>
/// BC: POS Administration (libC_POSAdministration.json line 11)
/// Represents POS-level configuration settings synced from BC.
/// </summary>
public class PosAdministration : ISyncEntity
{
    /// <summary>BC field: Code — primary key.</summary>
    public string Code { get; set; } = string.Empty;

    /// <summary>BC field: Sales Posting Method — SalesInvoice or Cash.</summary>
    public string SalesPostingMethod { get; set; } = string.Empty;

    /// <summary>BC field: Close Item List On Select — bool.</summary>
    public bool CloseItemListOnSelect { get; set; }

    /// <summary>BC field: Stockout Warning At POS — bool.</summary>
    public bool StockoutWarningAtPos { get; set; }

    /// <summary>BC field: Delete Payment — allows deleting payment lines in POS.</summary>
    public bool DeletePayment { get; set; }

    /// <summary>BC field: Open Drawer Without Sale — allows opening cash drawer without a sale.</summary>
    public bool OpenDrawerWithoutSale { get; set; }

    /// <summary>BC field: Show Exact Methods — shows exact payment methods during payment.</summary>
    public bool ShowExactMethods { get; set; }

    /// <summary>BC field: Manual Unit Price — allows cashier to override unit prices in POS.</summary>
    public bool ManualUnitPrice { get; set; }

    /// <summary>BC field: Require Void Reason — requires a reason when voiding a sale.</summary>
    public bool RequireVoidReason { get; set; }

    /// <summary>BC field: Multi-Currency Payments — allows payment in foreign currencies.</summary>
    public bool MultiCurrencyPayments { get; set; }

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
