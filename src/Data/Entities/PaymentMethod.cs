namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Tender setup; flags below decide where the method appears and how change and counting work.
/// </summary>
public class PaymentMethod : ISyncEntity
{
    /// <summary>PaymentMethod.Code — primary key.</summary>
    public string Code { get; set; } = string.Empty;
    /// <summary>PaymentMethod.Description.</summary>
    public string Description { get; set; } = string.Empty;
    /// <summary>PaymentMethod.Overtender — flags as overtender payment type (0 = not overtender).</summary>
    public int Overtender { get; set; }
    /// <summary>PaymentMethod.Change Tender Code — payment method used for change (empty = system default).</summary>
    public string ChangeTenderCode { get; set; } = string.Empty;
    /// <summary>
    /// Currency of the tender; empty means local currency.
    /// </summary>
    public string Currency { get; set; } = string.Empty;
    /// <summary>PaymentMethod.Maximum Overtender amount allowed for this method.</summary>
    public decimal MaximumOvertender { get; set; }
    /// <summary>PaymentMethod.Counting Required — must be counted when closing the shift.</summary>
    public bool CountingRequired { get; set; }
    /// <summary>PaymentMethod.Comment Prompt Caption — caption shown for comment prompt.</summary>
    public string CommentPromptCaption { get; set; } = string.Empty;
    /// <summary>PaymentMethod.Open Cash Drawer — physical drawer opens on payment.</summary>
    public bool OpenCashDrawer { get; set; }
    /// <summary>PaymentMethod.Store Credit — store credit rather than money or card.</summary>
    public bool StoreCredit { get; set; }
    /// <summary>PaymentMethod.Allow Return — allow this method when making returns.</summary>
    public bool AllowReturn { get; set; }
    /// <summary>PaymentMethod.Require Comment — require the cashier to add a comment.</summary>
    public bool RequireComment { get; set; }
    /// <summary>PaymentMethod.Surcharge % — percentage surcharge applied on payment using this method.</summary>
    public decimal SurchargePct { get; set; }
    /// <summary>Enable Safe Drop — show the Safe Drop button for this payment method.</summary>
    public bool EnableSafeDrop { get; set; }
    /// <summary>Enable Bank Drop — show the Bank Drop button for this payment method.</summary>
    public bool EnableBankDrop { get; set; }
    /// <summary>Balancing Account Type — null/None = cash counting, G/L Account = bank.</summary>
    public string BalAccType { get; set; } = string.Empty;
    /// <summary>Balancing Account No. — GL account for bank, or cash drawer.</summary>
    public string BalAccNo { get; set; } = string.Empty;
    /// <summary>Default Function — controls transaction type (e.g. "DEPOSIT"). Optional.</summary>
    public string DefaultFunction { get; set; } = string.Empty;

    /// <summary>Allow for Starting Amount — true if this payment type is allowed when opening a drawer.</summary>
    public bool AllowForStartingAmount { get; set; } = true;
    /// <summary>Allow for Add-To-Drawer — true if this payment type is allowed when adding cash.</summary>
    public bool AllowForAddToDrawer { get; set; } = true;
    /// <summary>Allow for Remove-From-Drawer — true if this payment type is allowed when removing cash.</summary>
    public bool AllowForRemoveFromDrawer { get; set; } = true;
    /// <summary>Allow for Closing — true if this payment type is allowed when closing a drawer.</summary>
    public bool AllowForClosingAmount { get; set; } = true;

    /// <summary>
    /// Server identity and change stamp for sync.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
