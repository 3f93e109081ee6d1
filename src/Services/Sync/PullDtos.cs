/*
 * Records that carry item units of measure, discounts, discount thresholds, and the links from
 * price groups to stores and to discounts, as pulled during sync. Each one derives from
 * PullDtoBase. Every member is a settable property, and only Amounts names its own
 * System.Text.Json converter.
 */
using System;
using System.Text.Json.Serialization;
namespace BRARATIA.App.Services.Sync;
public sealed record ItemUnitOfMeasureDto : PullDtoBase
{
    public string? ItemNo { get; set; }
    public string? Code { get; set; }
    /// <summary>
    /// Non-nullable numbers such as this one hold 0 when no value is set, so a zero looks the same
    /// as a missing value.
    /// </summary>
    public decimal QtyPerUnitOfMeasure { get; set; }
    public decimal QtyRoundingPrecision { get; set; }
}
public sealed record DiscountDto : PullDtoBase
{
    public string? Name { get; set; }
    public string? Discount2Type { get; set; }
    public string? PublishStatus { get; set; }
    public string? Status { get; set; }
    public string? Currency { get; set; }
    public string? DiscountAccount { get; set; }
    public decimal Percentageooff { get; set; }
    public decimal PercentageOff { get; set; }
    public string? DateValidationType { get; set; }
    /// <summary>
    /// Nullable, so an absent date stays null instead of becoming DateTime.MinValue.
    /// </summary>
    public DateTime? Startdate { get; set; }
    public DateTime? Enddate { get; set; }
    public string? ValidationPeriod { get; set; }
    public string? Itemno { get; set; }
    public string? ItemName { get; set; }
    public DateTime? StartingDate { get; set; }
    public DateTime? ExpirationDate { get; set; }
    /// <summary>
    /// This is an integer here, while ThresholdDto.DiscountValue is a decimal.
    /// </summary>
    public int DiscountValue { get; set; }
    public string? CalculationTypeQuantity { get; set; }
    public int MinimumQuantity { get; set; }
    /// <summary>
    /// Read through DecimalOrCurrencyConverter instead of the default decimal handling, so that
    /// converter decides which input forms are accepted.
    /// </summary>
    [JsonConverter(typeof(DecimalOrCurrencyConverter))]
    public decimal Amounts { get; set; }
    public string? PaymentMethod { get; set; }
    public string? DiscountFunding { get; set; }
}
public sealed record ThresholdDto : PullDtoBase
{
    public int Id { get; set; }
    public string? DiscountName { get; set; }
    public string? CalculationType { get; set; }
    public int Amount { get; set; }
    public decimal DiscountValue { get; set; }
}
public sealed record PriceGroupStoreDto : PullDtoBase
{
    public string? PriceGroup { get; set; }
    public string? Name { get; set; }
    public int PricingPriority { get; set; }
    public string? StoreId { get; set; }
}
public sealed record PriceGroupDiscountDto : PullDtoBase
{
    public string? PriceGroup { get; set; }
    public string? DiscountName { get; set; }
    public string? Name { get; set; }
    public int PricingPriority { get; set; }
}
