namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Customers may be created offline, so No can be a local number until the server assigns one;
/// IdempotencyKey is what lets the later update find the server record.
/// </summary>
public class Customer : ISyncEntity
{
    /// <summary>Customer.No — primary key (no rerouting).</summary>
    public string No { get; set; } = string.Empty;
    /// <summary>Customer.Name — required.</summary>
    public string Name { get; set; } = string.Empty;
    /// <summary>Customer.Address.</summary>
    public string? Address { get; set; }
    /// <summary>Customer.City.</summary>
    public string? City { get; set; }
    /// <summary>Customer.PostCode.</summary>
    public string? PostCode { get; set; }
    /// <summary>Customer.CountryRegion — ISO country code.</summary>
    public string? CountryRegion { get; set; }
    /// <summary>Customer.PhoneNo.</summary>
    public string? PhoneNo { get; set; }
    /// <summary>Customer.Email.</summary>
    public string? Email { get; set; }
    /// <summary>Customer.VatRegistrationNo.</summary>
    public string? VatRegistrationNo { get; set; }
    /// <summary>Customer.GenBusPostingGroup.</summary>
    public string? GenBusPostingGroup { get; set; }
    /// <summary>Customer.VATBusPostingGroup — sent to BC for correct VAT calculation.</summary>
    public string? VatBusPostingGroup { get; set; }
    /// <summary>Customer.CustomerPostingGroup — required by BC for receivables posting.</summary>
    public string? CustomerPostingGroup { get; set; }
    /// <summary>Customer.CustomerPriceGroup — determines price list applied.</summary>
    public string? CustomerPriceGroup { get; set; }
    /// <summary>Customer.LocationCode — default fulfillment location.</summary>
    public string? LocationCode { get; set; }
    /// <summary>
    /// Computed from FactCustomerLedger — Amount (LCY) summed for this customer.
    /// Updated by SelectCustomerPage when the local ledger cache is checked.
    /// Positive = customer owes the store (asset/receivable).
    /// </summary>
    public decimal BalanceLcy { get; set; }
    /// <summary>
    /// Last write operation queued for this customer on the BC server.
    /// "Create" | "Update" | null. Set by WritePendingCustomerToBcAsync so
    /// all subsequent local edits are upserted (via BC Batch-file approach).
    /// </summary>
    public string? PendingOperation { get; set; }
    /// <summary>
    /// Optional BC customer template code (Customer Template.Code).
    /// When set, the POS prefers the BC UpdateCustomer + Batch-file approach
    /// for write operations instead of the direct CreateCustomer/UpdateCustomer.
    /// </summary>
    public string? CustomerTemplateCode { get; set; }

    /// <summary>
    /// Client-generated key that allows BC's UpdateCustomer to locate a record
    /// that was batch-processed after insert but whose BC-assigned number is
    /// still unknown. Set once when the customer is created offline.
    /// </summary>
    public string? IdempotencyKey { get; set; }

    /// <summary>
    /// Null for customers created offline and not yet written to the server; do not treat null as
    /// an error.
    /// </summary>
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
