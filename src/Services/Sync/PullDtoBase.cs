using System.Text.Json;
using System.Text.Json.Serialization;

namespace BRARATIA.App.Services.Sync;

// ---------------------------------------------------------------
// Pull DTOs — the shape of an OData record returned by the POS API,
// carrying the record's system id and last-modified timestamp.
// ---------------------------------------------------------------
public abstract record PullDtoBase : IHasSystemMeta
{
    /// <summary>
    /// Every pulled record carries these two system fields, the record id and the time it was last
    /// modified remotely.
    /// </summary>
    public Guid SystemId { get; set; }
    public DateTime SystemModifiedAt { get; set; }
}
