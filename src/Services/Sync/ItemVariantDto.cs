namespace BRARATIA.App.Services.Sync;
public sealed record ItemVariantDto : PullDtoBase
{
    public string ItemNo { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
    public string Description2 { get; set; }

    /// <summary>
    /// The two block flags are separate and can be set independently.
    /// </summary>
    public bool Blocked { get; set; }
    public bool SalesBlocked { get; set; }

    public decimal ZaldarexQtyByLocation { get; set; }

    /// <summary>
    /// Only this quantity is nullable, so an absent value can be told apart from zero here but not
    /// in ZaldarexQtyByLocation.
    /// </summary>
    public decimal? QtyAtLocation { get; set; }
}
