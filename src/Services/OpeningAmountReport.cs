namespace BRARATIA.App.Services;

/// <summary>
/// Data for an opening-amount (starting amount) slip; the same fields as the closing-amount slip,
/// and text fields start empty so the slip never sees null.
/// </summary>
public class OpeningAmountReport
{
    public decimal  Amount        { get; set; }
    public DateTime RecordedAt    { get; set; }
    public string   StaffName     { get; set; } = string.Empty;
    public string   StoreName     { get; set; } = string.Empty;
    public string   StoreId       { get; set; } = string.Empty;
    public string   PaymentMethod { get; set; } = string.Empty;
    public string   City          { get; set; } = string.Empty;
    public string   Zip           { get; set; } = string.Empty;
}
