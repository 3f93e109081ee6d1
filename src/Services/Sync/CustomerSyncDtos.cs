using System.Text.Json;
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// One row from <c>/api/posTerminal/customers</c>. Pure DTO — no follow-ups,
/// no JIT lookups; everything the local-first handler needs is in the row.
/// </summary>
public sealed record CustomerDto : PullDtoBase
{
    /// <summary>
    /// Every string field is nullable, so consumers must handle a column the server omitted.
    /// </summary>
    public string? No { get; set; }
    public string? Name { get; set; }
    public string? Address { get; set; }
    public string? City { get; set; }
    public string? PostCode { get; set; }
    public string? CountryRegionCode { get; set; }
    public string? PhoneNo { get; set; }
    public string? Email { get; set; }
    public string? VatRegistrationNo { get; set; }
    public string? GenBusPostingGroup { get; set; }
    public string? VatBusPostingGroup { get; set; }
    public string? CustomerPostingGroup { get; set; }
    public string? CustomerPriceGroup { get; set; }
    /// <summary>
    /// Null when the server sends no location for the customer.
    /// </summary>
    public string? LocationCode { get; set; }
    /// <summary>
    /// Not nullable, so a row that omits the balance reads as zero rather than as missing.
    /// </summary>
    public decimal BalanceLcy { get; set; }
}

/// <summary>
/// Result of creating a customer; Duplicate tells the caller whether a record already existed
/// rather than a new one being written.
/// </summary>
public sealed record CustomerCreateIngestResult
{
    public string? No { get; set; }
    /// <summary>
    /// Non-nullable, so a response without this field yields Guid.Empty, not null.
    /// </summary>
    public Guid SystemId { get; set; }
    public string? Name { get; set; }
    public bool Duplicate { get; set; }
}

/// <summary>
/// Result of <see cref="BRARATIA.App.Services.AlNavClient.CreateCustomerShipToAsync"/>.
/// The server returns what it actually wrote (BC trims / defaults on insert);
/// trust its values over the request body — when the caller didn't pre-fill
/// fields, the BC defaults are what we should echo back to local SQL.
/// </summary>
public sealed record ShipToCreateIngestResult
{
    public string? CustomerNo { get; set; }
    public string? Code { get; set; }
    /// <summary>
    /// Nullable, unlike the customer result, so a missing id stays distinguishable from an empty
    /// Guid.
    /// </summary>
    public Guid? SystemId { get; set; }
    public bool Duplicate { get; set; }

    /// <summary>
    /// BRARATIA-specific lifecycle flag — see the matching field on
    /// <see cref="AlNavClient.CustShipAddrResponse"/>. Caller writes this to
    /// the local SQL mirror's <c>braratia_status</c> column so the POS can
    /// see the address is still in the approval queue.
    /// </summary>
    public string? Status { get; set; }

    /// <summary>Populated when Status = "Failed" (workflow rejected).</summary>
    public string? Reason { get; set; }
}

/// <summary>Row shape of the DefaultCustomerTemplateBC / Approval-Excl / Onsite endpoints.</summary>
public sealed record CustomerTemplateDto : PullDtoBase
{
    public string? Code { get; set; }
    public string? Description { get; set; }

    /// <summary>
    /// If false, the POS skips the MyInvois SST/TIN wizard on invoice print
    /// and uses the regular receipt path.
    /// </summary>
    public bool TaxRegistrationIdMandatory { get; set; }
}

/// <summary>One row from <c>/api/posTerminal/countryRegions</c>.</summary>
public sealed record CountryRegionDto : PullDtoBase
{
    public string? Code { get; set; }
    public string? Name { get; set; }
}
