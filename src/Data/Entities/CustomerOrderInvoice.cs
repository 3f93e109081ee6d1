namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A posted invoice of a customer order, with what is still to be paid on it.
/// </summary>
public class CustomerOrderInvoice : ISyncEntity
{
    public string InvoiceNo { get; set; } = string.Empty;

    public string SalesOrderNo { get; set; } = string.Empty;

    public string CustomerNo { get; set; } = string.Empty;

    public string CustomerName { get; set; } = string.Empty;

    /// <summary>
    /// Posting date as the ERP sends it.
    /// </summary>
    public string PostingDate { get; set; } = string.Empty;

    public string StoreId { get; set; } = string.Empty;

    public decimal InvoiceAmount { get; set; }

    public decimal AmountRemaining { get; set; }

    /// <summary>
    /// Paid locally but not yet posted to the ERP.
    /// </summary>
    public decimal PendingPaymentAmount { get; set; }

    public bool IsOpen { get; set; }

    public DateTime RefreshedAt { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
