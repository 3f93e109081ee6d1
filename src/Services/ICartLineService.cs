namespace BRARATIA.App.Services
{
    /// <summary>
    /// Sales-panel variant combobox data. Hits BC-SERVER
    /// GET /api/valrodor/pos/valrodor-variants/v1.0/companies({id})/{item}/variants.
    /// </summary>
    public interface ICartLineService
    {
        /// <summary>
        /// Variant rows for the sales-panel combobox. May be empty when the item has no variants.
        /// </summary>
        Task<IReadOnlyList<VariantListing>> GetVariantsAsync(string itemNo, CancellationToken ct = default);

        /// <summary>Per-item unit-of-measure rows (Base + non-zero conversions), ordered Base first.</summary>
        Task<IReadOnlyList<UomListing>> GetUnitsOfMeasureAsync(string itemNo, CancellationToken ct = default);

        /// <summary>POS> Administration.Allow User Defined UOM. Cached, refreshed on authenticated sync.</summary>
        Task<bool> GetUomEnabledAsync(CancellationToken ct = default);

        /// <summary>Pick variant + resolve price for the Add-to-Sale path.</summary>
        Task<AddLineResolution> ResolveAddLineAsync(
            string itemNo, string? variantCode, decimal quantity,
            string? customerNo, CancellationToken ct = default);

        /// <summary>Refusal text when the item is flagged price-locked-at-zero, else null (POS_DIRECT_PRICE_SPEC §3).</summary>
        Task<string?> GetZeroPriceRefusalAsync(string itemNo, string? variantCode, CancellationToken ct = default);

        /// <summary>
        /// Re-resolve unit price after a variant pick. Replaces the standard
        /// correction hook (unit price is editable freely, no manager gate).
        /// </summary>
        Task<ResolvedLine> ResolvePriceAsync(
            string itemNo, string? variantCode, decimal quantity,
            string? customerNo, CancellationToken ct = default);

        /// <summary>
        /// DT Flag 4000 override on the UOM picker. Re-resolves price and
        /// classifies Allow_Sales so the caller can enforce the UOM gate.
        /// </summary>
        Task<UomSwitchResolution> ResolveUomSwitchAsync(
            string itemNo, string? variantCode, string uomCode, decimal currentUnitPrice,
            CancellationToken ct = default);

        /// <summary>
        /// Line-discount cap for the (item, variant, qty) combo. Null when no
        /// discount-group assigned. Used by the DISC. enable gate. Delegates to
        /// <see cref="ILineDiscountResolver"/> — kept here for the pre-existing
        /// call-site shape; new code should inject the resolver directly.
        /// </summary>
        Task<ResolvedLineDiscount> ResolveLineDiscountAsync(
            string itemNo, string? variantCode, decimal quantity, decimal unitPrice,
            CancellationToken ct = default);
    }
}
