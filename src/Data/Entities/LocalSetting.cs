namespace BRARATIA.App.Data.Entities;

/// <summary>
/// A setting kept on this device only, by key.
/// </summary>
public class LocalSetting
{
    public string Key { get; set; } = string.Empty;

    public string Value { get; set; } = string.Empty;

    public DateTime UpdatedAt { get; set; }

    public Guid SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
