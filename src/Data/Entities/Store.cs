/*
 * Holds one store's configuration as a flat settings record with no behaviour of its own. It
 * covers address and tax, till number formats and number series, receipt layout, return limits,
 * customer order and layaway defaults, and settlement batches. Staff, Shift, SalesProfile and
 * SuspendedSale reach this type through their StoreNavigation properties. Every string column
 * starts as empty rather than null, except PosCashAccount and EmailTemplateCode.
 */
namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Store settings: address, tax, number series and formats, receipt layout,
/// customer order defaults and settlement settings.
/// </summary>
public class Store : ISyncEntity
{
    public string Id { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public int StaffId { get; set; }

    public string Address { get; set; } = string.Empty;

    public string City { get; set; } = string.Empty;

    public string State { get; set; } = string.Empty;

    public string Zip { get; set; } = string.Empty;

    public bool TaxLiable { get; set; }

    public string LocationCode { get; set; } = string.Empty;

    public string? PosCashAccount { get; set; }

    public bool CountAtCloseOut { get; set; }

    public bool CountAtStart { get; set; }

    public string? EmailTemplateCode { get; set; }

    /// <summary>
    /// The Till…NoFormat strings sit beside TillSequenceLength and MaxNumberLength. This type only
    /// stores them and applies none of them itself.
    /// </summary>
    public string TillReturnReceiptNoFormat { get; set; } = string.Empty;

    public string PosCustomerProfile { get; set; } = string.Empty;

    /// <summary>
    /// Despite its name, this is a bool flag, not a unit code, so it cannot hold a unit of measure.
    /// </summary>
    public bool UnitOfMeasure { get; set; }

    public string TillReceiptNoFormat { get; set; } = string.Empty;

    public string TillTransactionNoFormat { get; set; } = string.Empty;

    public string TillShiftNoFormat { get; set; } = string.Empty;

    public string TillSuspendNoFormat { get; set; } = string.Empty;

    public string TillSafeDropNoFormat { get; set; } = string.Empty;

    public string TillBankDropNoFormat { get; set; } = string.Empty;

    public int TillSequenceLength { get; set; }

    public int MaxNumberLength { get; set; }

    /// <summary>
    /// SalesReceiptNo through ExpenseNo form a second set of number columns, kept separate from the
    /// Till…NoFormat strings above.
    /// </summary>
    public string SalesReceiptNo { get; set; } = string.Empty;

    public string ReturnReceiptNo { get; set; } = string.Empty;

    public string ShiftNo { get; set; } = string.Empty;

    public string SuspendedSalesNo { get; set; } = string.Empty;

    public string SafeDropNo { get; set; } = string.Empty;

    public string BankDropNo { get; set; } = string.Empty;

    public string IncomeNo { get; set; } = string.Empty;

    public string ExpenseNo { get; set; } = string.Empty;

    /// <summary>
    /// These two limits are the only nullable numbers here. A store can therefore leave either one
    /// unset, where every other number falls back to zero.
    /// </summary>
    public int? ReturnPeriodDays { get; set; }

    public decimal? MaxReturnAmount { get; set; }

    public string FooterNote { get; set; } = string.Empty;

    public string ReceiptDateFormat { get; set; } = string.Empty;

    public string ReceiptTimeFormat { get; set; } = string.Empty;

    public bool HideDrawerInsights { get; set; }

    public bool SuspendedSalesInvoice { get; set; }

    public string CustomerOrderPickupLocation { get; set; } = string.Empty;

    public string CustomerOrderNoSeries { get; set; } = string.Empty;

    public string CustomerTemplateCode { get; set; } = string.Empty;

    /// <summary>
    /// Deposit settling and invoice settling each take a batch name and a template name, stored in
    /// pairs as plain strings.
    /// </summary>
    public string DepositSettlingBatch { get; set; } = string.Empty;

    public string DepositSettlingTemplate { get; set; } = string.Empty;

    public string InvoiceSettlingBatch { get; set; } = string.Empty;

    public string InvoiceSettlingTemplate { get; set; } = string.Empty;

    /// <summary>
    /// These shipment methods belong to the ship and pickup paths that
    /// RetailTransactionLine.FulfillmentMethod names.
    /// </summary>
    public string ShipShipmentMethod { get; set; } = string.Empty;

    public string PickupShipmentMethod { get; set; } = string.Empty;

    /// <summary>
    /// Default deposit percentage for a customer order.
    /// </summary>
    public decimal CustomerOrderDepositPct { get; set; }

    public decimal LayawayMinDepositPct { get; set; }

    /// <summary>
    /// Default delivery period for a customer order, in days.
    /// </summary>
    public int CustomerOrderDefaultDelivery { get; set; }

    public bool AllowZeroPriceItems { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
