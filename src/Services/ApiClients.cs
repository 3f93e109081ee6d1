using System;
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services;

/// <summary>
/// Drawer history entry exchanged with the back office; string properties default to empty rather
/// than null, so a missing JSON field reads as "".
/// </summary>
public sealed record BcDrawerHistoryDto
{
    public Guid SystemId { get; set; }
    public int No { get; set; }
    public string DrawerId { get; set; } = "";
    public string DocumentType { get; set; } = "";
    public string Description { get; set; } = "";
    public decimal Amount { get; set; }
    public string PaymentMethod { get; set; } = "";
    /// <summary>
    /// Date and time travel as separate strings and are not parsed here.
    /// </summary>
    public string PostingDate { get; set; } = "";
    public string PostingTime { get; set; } = "";
    public int StaffId { get; set; }
    public string StoreId { get; set; } = "";
    public string ReasonCode { get; set; } = "";
    public string DocumentNo { get; set; } = "";
    public bool ClosedOut { get; set; }
    public string ShiftNo { get; set; } = "";
    public string CurrencyCode { get; set; } = "";
    /// <summary>
    /// When the key is null, the property is left out of the serialized JSON entirely instead of
    /// being written as null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public Guid? ClientIdempotencyKey { get; set; }
    public string PaymentKind { get; set; } = "";
}

/// <summary>
/// Terminal registration record; SystemId and the timestamps are nullable, so they can be absent.
/// </summary>
public sealed record BcDeviceRegistrationDto
{
    public Guid? SystemId { get; set; }
    public string DeviceId { get; set; } = "";
    public string DeviceName { get; set; } = "";
    public string StoreId { get; set; } = "";
    public string AppVersion { get; set; } = "";
    public int QueueDepth { get; set; }
    public string ApprovalStatus { get; set; } = "";
    public DateTime? LastSeenDateTime { get; set; }
    public bool SelfRegistered { get; set; }
    public DateTime? RegisteredDateTime { get; set; }
}

/// <summary>Customer card as the back office takes and returns it.</summary>
public sealed record BcCustomerDto
{
    public Guid? SystemId { get; set; }
    public string No { get; set; } = "";
    public string Name { get; set; } = "";
    public string Address { get; set; } = "";
    public string City { get; set; } = "";
    public string PostCode { get; set; } = "";
    public string CountryRegionCode { get; set; } = "";
    public string PhoneNo { get; set; } = "";
    public string Email { get; set; } = "";
    public string VatRegistrationNo { get; set; } = "";
    public string LocationCode { get; set; } = "";
}

/// <summary>Ship-to address of a customer as the back office takes and returns it.</summary>
public sealed record BcShipToAddressDto
{
    public Guid? SystemId { get; set; }
    public string CustomerNo { get; set; } = "";
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public string Address { get; set; } = "";
    public string City { get; set; } = "";
    public string PostCode { get; set; } = "";
    public string CountryRegionCode { get; set; } = "";
    public string PhoneNo { get; set; } = "";
}

/// <summary>One distribution schedule row of the sync control plane.</summary>
public sealed record BcDistributionScheduleDto
{
    public string Code { get; set; } = "";
    public bool Enabled { get; set; }
    public bool RunNowRequested { get; set; }
    /// <summary>Manual, OnComplete, Interval, Hourly or Daily.</summary>
    public string Cadence { get; set; } = "";
    public int IntervalMinutes { get; set; }
    public int PollIntervalSeconds { get; set; }
    public string StoreId { get; set; } = "";
    public string Direction { get; set; } = "";
    public bool DetailLogging { get; set; }
}

/// <summary>One sync job of a distribution schedule.</summary>
public sealed record BcSyncJobDto
{
    public string Code { get; set; } = "";
    public string ScheduleCode { get; set; } = "";
    public bool Enabled { get; set; }
    public int BatchSize { get; set; }
}

/// <summary>One entity set a sync job runs, in Sequence order.</summary>
public sealed record BcSyncJobEntityDto
{
    public string JobCode { get; set; } = "";
    public string Endpoint { get; set; } = "";
    public int Sequence { get; set; }
    public bool Enabled { get; set; }
}

/// <summary>Inventory of one store location; a row carrying Error reports a failed lookup.</summary>
public sealed record InventoryLookupDto
{
    public string LocationCode { get; set; } = "";
    public decimal Quantity { get; set; }
    public string? Error { get; set; }
}

/// <summary>One page of an OData collection; NextLink is null on the last page.</summary>
public sealed record ODataPage<T>
{
    [JsonPropertyName("value")]
    public IReadOnlyList<T> Value { get; init; } = Array.Empty<T>();

    [JsonPropertyName("@odata.nextLink")]
    public string? NextLink { get; init; }
}

/// <summary>An OData collection read as a single array.</summary>
public sealed record ODataResponse<T>
{
    [JsonPropertyName("value")]
    public T[]? Value { get; init; }
}

/// <summary>The wrapper of an OData action's answer: Value holds the action's JSON text.</summary>
public sealed record ODataActionResult
{
    [JsonPropertyName("value")]
    public string? Value { get; init; }
}

/// <summary>The body of an OData action call: the action's JSON text in its payload parameter.</summary>
public sealed record ODataActionParams(string Payload);

/// <summary>Answer of the sales export: an error text or the exported rows as JSON text.</summary>
public sealed record ExportResponseEnvelope
{
    public string? ErrorText { get; init; }
    public string? ResponsePayload { get; init; }
}

/// <summary>A company of the standard API's companies list.</summary>
public sealed record BcCompanyDto
{
    public string Id { get; init; } = "";
    public string Name { get; init; } = "";
    public string DisplayName { get; init; } = "";
}
