/*
 * Local record of a voided transaction with shift, store, staff, optional reason, item count,
 * tax-inclusive amount and time; no sync fields.
 */
namespace BRARATIA.App.Data.Entities;
public class VoidedTransaction
{
    public int Id { get; set; }
    public string ShiftId { get; set; } = string.Empty;
    public string StoreId { get; set; } = string.Empty;
    public int StaffId { get; set; }
    public string? ReasonCode { get; set; }
    public string? ReasonComment { get; set; }
    public int ItemCount { get; set; }
    public decimal AmountInclTax { get; set; }
    public DateTime VoidedAt { get; set; }
}
