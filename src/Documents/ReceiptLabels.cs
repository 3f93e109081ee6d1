namespace BRARATIA.App.Documents;

/// <summary>
/// Receipt wording for the tender discount applied before tax.
/// </summary>
public static class ReceiptLabels
{
    /// <summary>
    /// Printed wording; any change shows on every receipt printed afterwards.
    /// </summary>
    public const string TenderDiscountBeforeTax = "Incl. tender discount before tax";
}
