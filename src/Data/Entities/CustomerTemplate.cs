namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A template new customers are created from.
/// </summary>
public class CustomerTemplate : ISyncEntity
{
    public string Code { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    public bool TaxRegistrationIdMandatory { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
