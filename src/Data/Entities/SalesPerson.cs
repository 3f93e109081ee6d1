using System.ComponentModel.DataAnnotations;

namespace BRARATIA.App.Data.Entities;

/// <summary>
/// Salesperson rows, read as a plain lookup table the sales assistant picks from.
/// </summary>
public class SalesPerson : ISyncEntity
{
    /// <summary>
    /// Code is the key, so two salespeople can never share a code.
    /// </summary>
    [Key]
    public string Code { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public string? Store { get; set; }

    /// <summary>
    /// Commission percentage, e.g. 5 for five per cent.
    /// </summary>
    public decimal CommissionPct { get; set; }

    /// <summary>
    /// A blocked salesperson stays in the table but is not to be chosen.
    /// </summary>
    public bool Blocked { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
