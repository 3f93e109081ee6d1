/*
 * Holds one pulled administration record as a sealed record of settable properties: two strings,
 * Code and SalesPostingMethod, and eight boolean flags. It has no logic, so what each flag does
 * rests with the code that reads it.
 */
namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulled BC "BRARATIA Administration" record.
/// </summary>
public sealed record AdministrationDto : PullDtoBase
{
    public string     Code                     { get; set; }
    public bool       CloseItemListOnSelect    { get; set; }
    public bool       StockoutWarningAtPos     { get; set; }
    /// <summary>
    /// A plain string, so no set of allowed posting methods is checked here.
    /// </summary>
    public string     SalesPostingMethod       { get; set; }
    public bool       DeletePayment            { get; set; }
    public bool       OpenDrawerWithoutSale    { get; set; }
    public bool       ShowExactMethods         { get; set; }
    public bool       ManualUnitPrice          { get; set; }
    public bool       RequireVoidReason        { get; set; }
    public bool       MultiCurrencyPayments    { get; set; }
}
