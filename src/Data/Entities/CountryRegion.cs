namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A country or region code with its name.
/// </summary>
public class CountryRegion : ISyncEntity
{
    public string Code { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
