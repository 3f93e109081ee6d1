/*
 * VAT rate for one pairing of business and product posting groups, with optional calculation type
 * and identifier.
 */
namespace BRARATIA.App.Data.Entities;
public class VatSetup : ISyncEntity
{
    public string VatBusPostingGroup { get; set; } = string.Empty;
    public string VatProdPostingGroup { get; set; } = string.Empty;
    public decimal VatPct { get; set; }
    public string? VatCalculationType { get; set; }
    public string? VatIdentifier { get; set; }
    public Guid? SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
