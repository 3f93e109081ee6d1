namespace BRARATIA.App.Services
{
    /// <summary>
    /// Resolves the line-discount cap for an (item, variant, qty, unit price, store) combo.
    /// v1.3.9 folded the per-Item discount group and the per-Item+Store override into one
    /// endpoint; the old tie-break (variant group wins over Item group) moved into BC.
    ///
    /// Default lookup is the parameterised endpoint
    /// (<c>/api/valrodor/pos/valrodor-stialinedisc?$filter=no='{itemNo}'</c>) on valrodor-server, the
    /// same row the AL <c>GetLineDiscountCust</c> helper resolves for the live-DB AL-proc pass.
    /// Fails silent — returns no restriction on any error so sales still proceed.
    /// </summary>
    public interface ILineDiscountResolver
    {
        /// <summary>
        /// Never throws for lookup errors. A failure yields a result with no discount restriction,
        /// so the sale continues.
        /// </summary>
        Task<ResolvedLineDiscount> ResolveAsync(
            string itemNo,
            string? variantCode,
            decimal quantity,
            decimal unitPrice,
            string? storeId,
            CancellationToken ct = default);
    }
}
