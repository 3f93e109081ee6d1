/*
 * Holds one synced discount row, keyed by Name according to its summary, with type, percentage,
 * date-window, item, payment-method and funding fields; it carries no behaviour of its own.
 */
namespace BRARATIA.App.Data.Entities;

/// <summary>Discount.Name — primary key (no rerouting).</summary>
public class Discount : ISyncEntity
{
    /// <summary>Discount.Name — primary key.</summary>
    public string Name { get; set; } = string.Empty;
    public string Discount2Type { get; set; } = string.Empty;
    public decimal Percentageooff { get; set; }
    public decimal PercentageOff { get; set; }
    /// <summary>
    /// Startdate/Enddate and StartingDate/ExpirationDate are separate nullable pairs, so either
    /// bound can be left null rather than holding a default date.
    /// </summary>
    public DateTime? Startdate { get; set; }
    public DateTime? Enddate { get; set; }
    public string PublishStatus { get; set; } = string.Empty;
    public string Status { get; set; } = string.Empty;
    public DateTime? StartingDate { get; set; }
    public DateTime? ExpirationDate { get; set; }
    /// <summary>
    /// DiscountValue is an int, while the percentage fields and Amounts are decimal, so only the
    /// decimal fields can hold fractional values.
    /// </summary>
    public int DiscountValue { get; set; }
    public string Currency { get; set; } = string.Empty;
    public string DiscountAccount { get; set; } = string.Empty;
    public int MinimumQuantity { get; set; }
    public string DateValidationType { get; set; } = string.Empty;
    public string ValidationPeriodCode { get; set; } = string.Empty;
    public string Itemno { get; set; } = string.Empty;
    public string ItemName { get; set; } = string.Empty;
    public string CalculationTypeQuantity { get; set; } = string.Empty;
    public string PaymentMethod { get; set; } = string.Empty;
    /// <summary>Discount.DiscountFunding — "StoreFunded" or "BankFunded".</summary>
    public string DiscountFunding { get; set; } = "BankFunded";
    public decimal Amounts { get; set; }

    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
