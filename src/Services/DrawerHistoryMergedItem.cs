/*
 * Holds one drawer-history row as plain settable properties. Its text fields start as empty
 * strings rather than null. LocalEntryId and UploadError are the only properties that start null.
 */
namespace BRARATIA.App.Services;

/// <summary>One row for Drawer-operatie: Date, Time, Type, Description, Payment method, Amount.</summary>
public class DrawerHistoryMergedItem
{
    public string ShiftId { get; set; } = string.Empty;
    public string DrawerId { get; set; } = string.Empty;
    public string DocumentType { get; set; } = string.Empty;
    public string PaymentKind { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string PaymentMethod { get; set; } = string.Empty;
    public double Amount { get; set; }
    /// <summary>
    /// Posting date and time are held as two separate strings, one for each of the Date and Time
    /// columns, not as one DateTime value.
    /// </summary>
    public string PostingDate { get; set; } = string.Empty;
    public string PostingTime { get; set; } = string.Empty;
    public string StaffId { get; set; } = string.Empty;
    public string StoreId { get; set; } = string.Empty;
    public string CurrencyCode { get; set; } = string.Empty;
    public string Comment { get; set; } = string.Empty;
    public int? LocalEntryId { get; set; }
    public string? UploadError { get; set; }
}
