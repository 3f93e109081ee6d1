namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A payment method as configured for one store: overtender, drawer, surcharge,
/// counting and posting settings.
/// </summary>
public class StorePaymentMethod : ISyncEntity
{
    public string StoreId { get; set; } = string.Empty;

    public string PaymentMethodCode { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Overtender mode held as a number; MaximumOvertender caps the overpayment.
    /// </summary>
    public int Overtender { get; set; }

    public decimal MaximumOvertender { get; set; }

    public bool OpenCashDrawer { get; set; }

    /// <summary>
    /// Whether this tender is store credit.
    /// </summary>
    public bool StoreCredit { get; set; }

    /// <summary>
    /// Percentage added when this tender is used, e.g. 2 on 100.00 adds 2.00.
    /// </summary>
    public decimal SurchargePct { get; set; }

    public bool AllowForTenderDiscount { get; set; }

    public bool AllowForStartingAmount { get; set; }

    public bool AllowForAddToDrawer { get; set; }

    public bool AllowForRemoveFromDrawer { get; set; }

    public bool AllowForClosingAmount { get; set; }

    /// <summary>
    /// Whether this tender must be counted at shift end.
    /// </summary>
    public bool CountingRequired { get; set; }

    public bool AllowReturn { get; set; }

    public bool RequireComment { get; set; }

    public string CommentPromptCaption { get; set; } = string.Empty;

    /// <summary>
    /// Tender that change is given in when this one is overpaid.
    /// </summary>
    public string ChangeTenderCode { get; set; } = string.Empty;

    public string CountingDiffGLAccount { get; set; } = string.Empty;

    /// <summary>
    /// The account and item a surcharge is posted to.
    /// </summary>
    public string SurchargeGLAccount { get; set; } = string.Empty;

    public string SurchargeItem { get; set; } = string.Empty;

    /// <summary>
    /// The balancing account type and number the tender posts to.
    /// </summary>
    public string BalAccType { get; set; } = string.Empty;

    public string BalAccNo { get; set; } = string.Empty;

    /// <summary>
    /// The function this tender is routed to.
    /// </summary>
    public string DefaultFunction { get; set; } = string.Empty;

    /// <summary>
    /// Null means the store's local currency.
    /// </summary>
    public string? Currency { get; set; }

    public bool EnableSafeDrop { get; set; }

    public bool EnableBankDrop { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
