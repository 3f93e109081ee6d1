namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A customer's ship-to address. <see cref="PendingOperation"/> and
/// <see cref="IdempotencyKey"/> let a clerk capture a new address while offline.
/// </summary>
public class ShipToAddress
{
    /// <summary>
    /// Local key; a new address has no server id until it syncs.
    /// </summary>
    public int Id { get; set; }

    public string CustomerNo { get; set; } = string.Empty;

    /// <summary>
    /// Unique per customer; CustomerNo and Code together name the address.
    /// </summary>
    public string Code { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public string? Address { get; set; }

    public string? City { get; set; }

    public string? PostCode { get; set; }

    public string? CountryRegion { get; set; }

    public string? PhoneNo { get; set; }

    public Guid? SystemId { get; set; }

    /// <summary>
    /// Null once the address is in step with the server.
    /// </summary>
    public string? PendingOperation { get; set; }

    public string? IdempotencyKey { get; set; }
}
