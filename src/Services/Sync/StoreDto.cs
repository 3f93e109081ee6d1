/*
 * Defines one store row pulled for till and receipt setup, as a record that System.Text.Json fills
 * through the JsonPropertyName attributes, plus the row version and deletion flag inherited from
 * PullDtoBase. Every string here is nullable with no initialiser, so an absent or null member
 * arrives as null rather than empty. A few value fields (return period, return amount,
 * suspended-invoice flag, deposit percentages) are nullable too, which lets consumers tell "not
 * sent" from zero or false. The remaining ints and bools turn a missing value into 0 or false.
 */
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulled from BRARATIAConnect's /v1.0/pos/companies/:c/stores endpoint.
/// Field selection covers the BC POS Config surface the Terminal
/// needs to configure tills, receipts, and operational flags per
/// store.
/// </summary>
public sealed record StoreDto : PullDtoBase
{
    /// <summary>
    /// Id is typed as a string, so even a numeric-looking id must arrive as a JSON string; under
    /// default options a JSON number in this member makes deserialisation throw.
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; init; }

    [JsonPropertyName("name")]
    public string? Name { get; init; }

    [JsonPropertyName("address")]
    public string? Address { get; init; }

    [JsonPropertyName("city")]
    public string? City { get; init; }

    [JsonPropertyName("state")]
    public string? State { get; init; }

    [JsonPropertyName("zipCode")]
    public string? ZipCode { get; init; }

    [JsonPropertyName("locationCode")]
    public string? LocationCode { get; init; }

    /// <summary>
    /// Non-nullable int: a missing staffId yields 0, which cannot be told apart from a real value
    /// of 0.
    /// </summary>
    [JsonPropertyName("staffId")]
    public int StaffId { get; init; }

    [JsonPropertyName("taxLiable")]
    public bool TaxLiable { get; init; }

    [JsonPropertyName("salesReceiptNo")]
    public string? SalesReceiptNo { get; init; }

    [JsonPropertyName("tillReturnReceiptNoFormat")]
    public string? TillReturnReceiptNoFormat { get; init; }

    [JsonPropertyName("tillReceiptNoFormat")]
    public string? TillReceiptNoFormat { get; init; }

    [JsonPropertyName("tillTransactionNoFormat")]
    public string? TillTransactionNoFormat { get; init; }

    [JsonPropertyName("tillShiftNoFormat")]
    public string? TillShiftNoFormat { get; init; }

    /// <summary>
    /// TillSequenceLength and MaxNumberLength default to 0 when absent, so a consumer cannot tell
    /// an unset length from an explicit zero.
    /// </summary>
    [JsonPropertyName("tillSequenceLength")]
    public int TillSequenceLength { get; init; }

    [JsonPropertyName("maxNumberLength")]
    public int MaxNumberLength { get; init; }

    [JsonPropertyName("hideDrawerInsights")]
    public bool HideDrawerInsights { get; init; }

    [JsonPropertyName("allowZeroPriceItems")]
    public bool AllowZeroPriceItems { get; init; }

    [JsonPropertyName("returnReceiptNo")]
    public string? ReturnReceiptNo { get; init; }

    [JsonPropertyName("posCustomerProfile")]
    public string? PosCustomerProfile { get; init; }

    /// <summary>
    /// Bound as a bool, so the wire must send true or false here; under default options a string or
    /// number in this member makes deserialisation throw.
    /// </summary>
    [JsonPropertyName("unitOfMeasure")]
    public bool UnitOfMeasure { get; init; }

    [JsonPropertyName("slipFootnoteText")]
    public string? SlipFootnoteText { get; init; }

    [JsonPropertyName("countAtCloseOut")]
    public bool CountAtCloseOut { get; init; }

    [JsonPropertyName("countAtStart")]
    public bool CountAtStart { get; init; }

    [JsonPropertyName("posCashAccount")]
    public string? PosCashAccount { get; init; }

    /// <summary>
    /// This int? and the decimal? after it stay null when the server omits the member or sends
    /// null, so an unset value stays distinguishable from 0.
    /// </summary>
    [JsonPropertyName("returnPeriodDays")]
    public int? ReturnPeriodDays { get; init; }

    [JsonPropertyName("maxReturnAmount")]
    public decimal? MaxReturnAmount { get; init; }

    [JsonPropertyName("emailTemplateCode")]
    public string? EmailTemplateCode { get; init; }

    /// <summary>
    /// The bool? has three states, true, false and null when absent, so callers must decide how to
    /// treat null instead of getting false silently.
    /// </summary>
    [JsonPropertyName("suspendedSalesInvoice")]
    public bool? SuspendedSalesInvoice { get; init; }

    [JsonPropertyName("suspendedSalesNo")]
    public string? SuspendedSalesNo { get; init; }

    [JsonPropertyName("tillSuspendNoFormat")]
    public string? TillSuspendNoFormat { get; init; }

    [JsonPropertyName("shiftNo")]
    public string? ShiftNo { get; init; }

    [JsonPropertyName("safeDropNo")]
    public string? SafeDropNo { get; init; }

    [JsonPropertyName("bankDropNo")]
    public string? BankDropNo { get; init; }

    [JsonPropertyName("incomeNo")]
    public string? IncomeNo { get; init; }

    [JsonPropertyName("expenseNo")]
    public string? ExpenseNo { get; init; }

    [JsonPropertyName("tillSafeDropNoFormat")]
    public string? TillSafeDropNoFormat { get; init; }

    [JsonPropertyName("tillBankDropNoFormat")]
    public string? TillBankDropNoFormat { get; init; }

    [JsonPropertyName("receiptDateFormat")]
    public string? ReceiptDateFormat { get; init; }

    [JsonPropertyName("receiptTimeFormat")]
    public string? ReceiptTimeFormat { get; init; }

    /// <summary>
    /// Both percentage fields bind exactly as sent, so 25 and 0.25 arrive unchanged; nothing here
    /// scales or validates them, and null means the member was missing or null.
    /// </summary>
    [JsonPropertyName("customerOrderDepositPct")]
    public decimal? CustomerOrderDepositPct { get; init; }

    [JsonPropertyName("layawayMinDepositPct")]
    public decimal? LayawayMinDepositPct { get; init; }

    [JsonPropertyName("customerOrderDeliveryMethod")]
    public string? CustomerOrderDeliveryMethod { get; init; }

    [JsonPropertyName("customerOrderPickupLocation")]
    public string? CustomerOrderPickupLocation { get; init; }

    [JsonPropertyName("customerOrderNoSeries")]
    public string? CustomerOrderNoSeries { get; init; }

    [JsonPropertyName("customerTemplateCode")]
    public string? CustomerTemplateCode { get; init; }

    [JsonPropertyName("depositSettlingBatch")]
    public string? DepositSettlingBatch { get; init; }

    [JsonPropertyName("depositSettlingTemplate")]
    public string? DepositSettlingTemplate { get; init; }

    [JsonPropertyName("invoiceSettlingBatch")]
    public string? InvoiceSettlingBatch { get; init; }

    [JsonPropertyName("invoiceSettlingTemplate")]
    public string? InvoiceSettlingTemplate { get; init; }

    [JsonPropertyName("shipShipmentMethod")]
    public string? ShipShipmentMethod { get; init; }

    [JsonPropertyName("pickupShipmentMethod")]
    public string? PickupShipmentMethod { get; init; }
}
