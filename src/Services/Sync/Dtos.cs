/*
 * Declares records that System.Text.Json fills from sync pull responses. Each record inherits
 * PullDtoBase, and JsonPropertyName ties each property to a JSON key, so a property's C# name and
 * its JSON key can differ. Every property has a public setter, which lets the deserializer assign
 * values after construction.
 */
using System;
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// DTO for AllPriceGroup.
/// </summary>
public sealed record AllPriceGroupDto : PullDtoBase
{
    /// <summary>
    /// This string is filled from the JSON key PricingPriority, which has no underscore; the
    /// integer below reads a separate key, Pricing_Priority.
    /// </summary>
    [JsonPropertyName("PricingPriority")]
    public string? PriceGroup { get; set; }

    [JsonPropertyName("Name")]
    public string? Name { get; set; }

    [JsonPropertyName("Pricing_Priority")]
    public int PricingPriority { get; set; }
}


/// <summary>
/// DTO for Discount Line parts.
/// </summary>
public sealed record DiscountLinespartDto : PullDtoBase
{
    /// <summary>
    /// This is filled from Discount_Percent but held as a string, so the value is not parsed as a
    /// number here.
    /// </summary>
    [JsonPropertyName("Discount_Percent")]
    public string? Discount2Type { get; set; }

    [JsonPropertyName("Discount_Name")]
    public string? DiscountName { get; set; }

    [JsonPropertyName("No_")]
    public string? Itemno { get; set; }

    [JsonPropertyName("Name")]
    public string? ItemName { get; set; }

    [JsonPropertyName("Code")]
    public string? Code { get; set; }

    [JsonPropertyName("Description")]
    public string? Description { get; set; }

    [JsonPropertyName("Type_")]
    public string? LineType { get; set; }
}

/// <summary>
/// DTO for validation records.
/// </summary>
public sealed record ValidationDto : PullDtoBase
{
    [JsonPropertyName("Validation_Period_ID")]
    public string? ValidationPeriodId { get; set; }

    [JsonPropertyName("Description")]
    public string? Description { get; set; }

    /// <summary>
    /// These dates are nullable, so a missing or null date stays null; the times of day arrive
    /// separately as strings below.
    /// </summary>
    [JsonPropertyName("Starting_Date")]
    public DateTime? StartDate { get; set; }

    [JsonPropertyName("Ending_Date")]
    public DateTime? EndDate { get; set; }

    [JsonPropertyName("Starting_Time")]
    public string? StartTime { get; set; }

    [JsonPropertyName("Ending_Time")]
    public string? EndTime { get; set; }

    /// <summary>
    /// A missing day key leaves the value false, but a JSON null for these non-nullable bools makes
    /// deserialization throw.
    /// </summary>
    [JsonPropertyName("Monday")]
    public bool Monday { get; set; }

    [JsonPropertyName("Tuesday")]
    public bool Tuesday { get; set; }

    [JsonPropertyName("Wednesday")]
    public bool Wednesday { get; set; }

    [JsonPropertyName("Thursday")]
    public bool Thursday { get; set; }

    [JsonPropertyName("Friday")]
    public bool Friday { get; set; }

    [JsonPropertyName("Saturday")]
    public bool Saturday { get; set; }

    [JsonPropertyName("Sunday")]
    public bool Sunday { get; set; }

    [JsonPropertyName("Validity_Period")]
    public string? ValidityPeriod { get; set; }
}

/// <summary>
/// DTO for validation list records.
/// </summary>
public sealed record ValidationListDto : PullDtoBase
{
    /// <summary>
    /// This record reads the same two keys as ValidationDto, without its dates or days.
    /// </summary>
    [JsonPropertyName("Validation_Period_ID")]
    public string? ValidationPeriodId { get; set; }

    [JsonPropertyName("Description")]
    public string? Description { get; set; }
}

/// <summary>
/// DTO for pricing priority records.
/// </summary>
public sealed record PricingPriorityDto : PullDtoBase
{
    [JsonPropertyName("Pricing_Priority_Name")]
    public string? PricingPriorityName { get; set; }

    /// <summary>
    /// A missing key leaves this at 0, so a zero value cannot be told apart from an absent one.
    /// </summary>
    [JsonPropertyName("Pricing_Priority")]
    public int PricingPriority { get; set; }
}
