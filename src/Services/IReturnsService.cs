namespace BRARATIA.App.Services
{
    /// <summary>
    /// Handles the operator-side flow for returns/refunds: look up an original
    /// sale by receipt number, list its sale-type lines with how much remains
    /// returnable, and commit a new Type=Return record carrying OriginalReceiptNo
    /// so the POST ADMIN?operation=processTransaction proc wires the RetailTransactionHeader.
    /// </summary>
    public interface IReturnsService
    {
        /// <summary>
        /// Find a sale by its Receipt/ Document No. Fails with Result=NotFound when no
        /// row matches, or with IsCrossStore=true + Lines populated when the sale belongs
        /// to a different store (lets the operator override with an audit entry).
        /// Local hit → build summary; online miss → BC hit fallback.
        /// Network failure → Result=Error; operator sees "no connection — lookup unavailable".
        /// </summary>
        Task<OriginalSaleLookupResult> LookupOriginalSaleAsync(string receiptNo, string storeId);

        /// <summary>
        /// Return the PLU/property lines on the original sale with the subtraction applied:
        /// Remaining = original sale Qty + already-posted return Qty + any DRAFT return qty
        /// for the same item/variant. Lines at Remaining=0 are omitted from the return.
        /// </summary>
        Task<IReadOnlyList<ReturnableLineDto>> GetReturnableLinesAsync(string originalReceiptNo);

        /// <summary>
        /// Persist the return as a LocalTransaction with Type=Return and pushes to
        /// POST ADMIN?operation=processTransaction carrying returnReason.
        /// Server Ref-No skips uniqueness on negative-amount rows. Bumps the return-side
        /// NumberSeries and returns the composed Return No.
        /// </summary>
        Task<CompleteReturnResult> CompleteReturnAsync(CompleteReturnRequest request);

        /// <summary>
        /// Port of BC POS codeunit "wk_parametersGetReturn" (SPEC 12). Answers:
        ///   1. Is this a return transaction at all? (SearchRetailHeader by PosNo+FDocNo ⇒ JsonBool "returnTransaction")
        ///   2. Which flows are allowed on this POS + store? (POS Administration &amp; POS Store flags ⇒ JsonBool "Void"/"Margin")
        ///   3. Receipt details when Void allowed (Staff_ID ⇒ String "Receipt", inverted by Smart_POS_Inverted_Transaction ⇒ String "Document")
        ///
        /// Reads POS Administration cached in braratia.db, and performs a single live call
        /// to BC for POS Store and SearchRetailHeader. BC errors are surfaced as
        /// error fields on the return DTO rather than exceptions — the caller is an
        /// intent-handler that expects a Success/Error dictionary, not an exception.
        ///
        /// The two <c>Boolean</c> flags (<b>Allow Return</b> / <b>Allow Negative Sale</b>) on the POS Store
        /// card are the link into the Parameters structure: <b>originalReceiptNo</b> is truthy and the
        /// receipt resolves in ADMIN-SearchRetailHeader → <c>returnTransaction</c>; else the matching flag
        /// (NOT the admin <c>Return</c> label pr) gates Margin / Void-through.
        /// </summary>
        Task<ReturnParametersDto> GetReturnParametersAsync(string storeId, string? originalReceiptNo = null);
    }
}
