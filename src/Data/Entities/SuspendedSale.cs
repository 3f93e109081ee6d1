/*
 * Holds a sale put on hold as a header with its lines, kept apart from RetailTransaction. The
 * header carries the store, original device and staff, expiry, recall details and transaction
 * discount. Each line carries the item, price, tax rate and line discount, and links back through
 * SuspendId and SuspendedSaleNavigation. Unlike RetailTransactionLine, a suspended line stores no
 * line or tax amounts.
 */
namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A sale put on hold before payment, to be recalled later.
/// </summary>
public class SuspendedSale
{
    public string SuspendId { get; set; } = string.Empty;

    public string IdempotencyKey { get; set; } = string.Empty;

    public string StoreId { get; set; } = string.Empty;

    public string OriginalDeviceId { get; set; } = string.Empty;

    public int OriginalStaffId { get; set; }

    public DateTime SuspendedAt { get; set; }

    /// <summary>
    /// ExpiresAt and Status are separate columns, so passing the expiry time does not by itself
    /// change Status.
    /// </summary>
    public DateTime ExpiresAt { get; set; }

    public SuspendStatus Status { get; set; }

    public DateTime? RecalledAt { get; set; }

    public int? RecalledByStaffId { get; set; }

    public string? CustomerNo { get; set; }

    public string? CustomerName { get; set; }

    public string? Comment { get; set; }

    public string? DocumentNo { get; set; }

    /// <summary>
    /// LineCount and AmountInclTax summarise the lines on the header. Changing Lines leaves both
    /// values as they were until they are set again.
    /// </summary>
    public int LineCount { get; set; }

    public decimal AmountInclTax { get; set; }

    public decimal TransactionDiscountPct { get; set; }

    public decimal TransactionDiscountAmount { get; set; }

    public string? TransactionDiscountReasonCode { get; set; }

    public int? TransactionDiscountOverrideStaffId { get; set; }

    public string? SalesPersonCode { get; set; }

    public string? SalesPersonName { get; set; }

    public bool PushedToRemote { get; set; }

    public Guid SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }

    public Store? StoreNavigation { get; set; }

    public Staff? StaffNavigation { get; set; }

    public ICollection<SuspendedSaleLine> Lines { get; set; } = [];
}

/// <summary>
/// One line of a <see cref="SuspendedSale"/>.
/// </summary>
public class SuspendedSaleLine
{
    public int Id { get; set; }

    public string SuspendId { get; set; } = string.Empty;

    public int LineNo { get; set; }

    public string ItemNo { get; set; } = string.Empty;

    public string? VariantCode { get; set; }

    public string Description { get; set; } = string.Empty;

    public string UnitOfMeasure { get; set; } = string.Empty;

    /// <summary>
    /// Nullable, unlike every other price field here, so a line may carry no unit-of-measure price
    /// basis.
    /// </summary>
    public decimal? UomPriceBasis { get; set; }

    public decimal Quantity { get; set; }

    public decimal UnitPriceExclTax { get; set; }

    public decimal TaxRate { get; set; }

    public decimal LineDiscountPct { get; set; }

    public decimal LineDiscountAmount { get; set; }

    public string? LineDiscountReasonCode { get; set; }

    public int? LineDiscountOverrideStaffId { get; set; }

    /// <summary>
    /// Defaults to 1, where every other number defaults to zero. A line built without it therefore
    /// counts one base unit per unit of measure.
    /// </summary>
    public decimal QtyPerUom { get; set; } = 1;

    public Guid SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }

    public SuspendedSale SuspendedSaleNavigation { get; set; } = null!;
}
