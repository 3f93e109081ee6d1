/*
 * Mutable record extending PullDtoBase whose nullable fields mark the values that may be absent,
 * while the others always hold a value.
 */
namespace BRARATIA.App.Services.Sync;
public sealed record PriceDto : PullDtoBase
{
    public string PriceListCode { get; set; }
    public int    LineNo       { get; set; }

    public string  PriceType              { get; set; }
    public string  SourceType             { get; set; }
    /// <summary>
    /// Nullable, unlike SourceType, so a missing source number can stay null rather than become an
    /// empty string.
    /// </summary>
    public string? SourceNo               { get; set; }

    public string  AssetType              { get; set; }
    public string  AssetNo                { get; set; }

    public string? UnitOfMeasureCode      { get; set; }
    public string? VariantCode            { get; set; }

    public string? CurrencyCode           { get; set; }

    /// <summary>
    /// Decimal keeps quantities and prices exact, avoiding binary floating-point rounding.
    /// </summary>
    public decimal  MinimumQuantity       { get; set; }
    public decimal  UnitPrice             { get; set; }

    public bool         PriceIncludesVat  { get; set; }

    public string       Status            { get; set; }
    /// <summary>
    /// Both dates are nullable, so a missing start or end is null rather than a default DateTime.
    /// </summary>
    public DateTime?    StartingDate      { get; set; }
    public DateTime?    EndingDate        { get; set; }
}
