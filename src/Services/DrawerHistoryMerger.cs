using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// Combines the local till ledger and the BC-sourced history into the rows shown on the
/// Drawer History screen. Pure functions, no I/O — the view model fetches the inputs and
/// binds the result.
///
/// Local sales and returns are added from the retail transactions, and BC rows that
/// duplicate a local row are left out.
/// </summary>
public static class DrawerHistoryMerger
{
    public const string SaleType = "Sale";
    public const string ReturnType = "Return";
    public const string BcOrderType = "Order";
    public const string BcCreditMemoType = "Credit Memo";

    /// <summary>
    /// Local ledger rows for a shift, with the cash legs of the shift's sales and returns
    /// added. Thin wrapper over <see cref="WithSalesFromTransactions"/> with no drawer id.
    /// </summary>
    public static List<LocalDrawerEntry> ShiftDrawerRows(
        IReadOnlyCollection<LocalDrawerEntry> localEntries,
        IEnumerable<RetailTransaction> transactions,
        string cashCode)
        => WithSalesFromTransactions(localEntries.ToList(), transactions, cashCode, string.Empty);

    public static string SaleDescription(string receiptNo) => $"Sale {receiptNo}";
    public static string ReturnDescription(string receiptNo) => $"Return {receiptNo}";

    public static string DropDescription(string? reference, string? storedDescription, string? paymentMethodName)
    {
        // The reference wins over the stored description, which wins over the payment method name.
        // Blank or whitespace values are passed over.
        if (!string.IsNullOrWhiteSpace(reference)) return reference;
        if (!string.IsNullOrWhiteSpace(storedDescription)) return storedDescription;
        return paymentMethodName ?? string.Empty;
    }

    /// <summary>
    /// Returns <paramref name="localEntries"/> with the sales and returns for
    /// <paramref name="transactions"/> added. Pure: nothing logged, no I/O.
    ///
    /// Only cash-leg payment rows are added (across a payment split, each cash leg).
    /// Sales the history already holds as drawer-ledger rows are skipped — the history
    /// keeps real ledger rows over computed ones.
    /// </summary>
    public static List<LocalDrawerEntry> WithSalesFromTransactions(
        IReadOnlyList<LocalDrawerEntry> localEntries,
        IEnumerable<RetailTransaction> transactions,
        string cashCode,
        string drawerId)
    {
        var result = localEntries.ToList();
        foreach (var tx in transactions)
        {
            // A negative total counts as a return even when the document type says otherwise.
            var isReturn = tx.DocumentType == DocumentType.Return || tx.AmountInclTax < 0;
            // The receipt number is preferred, and the transaction number is the fallback when the
            // receipt number is empty.
            var docNo = !string.IsNullOrEmpty(tx.ReceiptNo) ? tx.ReceiptNo : tx.No;
            var type = isReturn ? ReturnType : SaleType;
            var desc = isReturn ? ReturnDescription(docNo) : SaleDescription(docNo);
            foreach (var p in tx.Payments.Where(p => ExpectedCashCalculator.IsCash(p.PaymentMethodCode, cashCode) && p.AmountApplied != 0))
            {
                // A till row counts as a match when it is in the same shift and is a sale or
                // return whose description is the built text, the transaction number, the receipt
                // number, or any text containing the document number.
                var alreadyOnLedger = localEntries.Any(e =>
                    e.ShiftNo == tx.ShiftId &&
                    IsSaleOrReturn(e.DocumentType) &&
                    (e.Description == desc || e.Description == tx.No || e.Description == tx.ReceiptNo ||
                     (!string.IsNullOrEmpty(docNo) && e.Description.Contains(docNo))));
                if (alreadyOnLedger) continue;

                result.Add(new LocalDrawerEntry
                {
                    ShiftNo = tx.ShiftId,
                    DrawerId = drawerId,
                    DocumentType = type,
                    Description = desc,
                    PaymentMethod = cashCode,
                    Amount = isReturn ? -Math.Abs(p.AmountApplied) : p.AmountApplied,
                    PostingDate = tx.PostingDateTime.ToString("yyyy-MM-dd"),
                    PostingTime = tx.PostingDateTime.ToString("HH:mm:ss"),
                    StaffId = tx.StaffId,
                    StoreId = tx.StoreId,
                    SyncedToBC = tx.BcSyncedAt.HasValue,
                    CreatedAt = tx.PostingDateTime
                });
            }
        }
        return result;
    }

    /// <summary>
    /// Merges the local rows with the BC rows, matching by idempotency key, document number
    /// and order-payment key. <paramref name="resolveShiftNo"/> maps the raw shift id to a
    /// display-ready one. Rows are ordered newest first.
    /// </summary>
    public static List<DrawerHistoryMergedItem> Merge(
        IReadOnlyList<LocalDrawerEntry> localEntries,
        IReadOnlyList<BcDrawerHistoryDto>? onlineRows,
        IEnumerable<RetailTransaction> transactions,
        IReadOnlyDictionary<string, string> paymentMethodNames,
        Func<string, string> resolveShiftNo)
    {
        var online = onlineRows is not null;
        // BC counts as returning keys only if at least one row carries a non-empty key. If every
        // key is null or Guid.Empty, matching falls back to document numbers for all rows.
        var keysReturned = onlineRows is not null && onlineRows.Any(r => r.ClientIdempotencyKey is { } k && k != Guid.Empty);
        var txList = transactions.ToList();
        var local = localEntries
            .Where(e => ShowLocal(e, online, keysReturned))
            .ToList();

        // Keys that don't parse as a Guid become Guid.Empty and are dropped, so those rows can
        // never suppress a BC row.
        var matchedKeys = local.Where(e => IsKeyedType(e.DocumentType))
                   .Select(e => Guid.TryParse(e.IdempotencyKey, out var k) ? k : Guid.Empty)
                   .Where(k => k != Guid.Empty).ToHashSet();

        // Sale and return rows the user rang up themselves are already listed — skip the
        // BC rows that duplicate them. Keyed by document number alone: these rows carry
        // no idempotency key, so the description is the only link to the local ledger.
        var localSaleDocNos = local
            .Where(e => IsSaleOrReturn(e.DocumentType))
            .SelectMany(e => SaleDocNos(e, txList))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        var merged = local.Select(e =>
            FromLocal(e, LocalPaymentKind(e, txList), paymentMethodNames, resolveShiftNo)).ToList();

        // Order payments logged on the till, keyed by type, description and amount.
        var orderKeys = local
            .Where(e => ExpectedCashCalculator.IsOrderPayment(e.DocumentType))
            .Select(e => OrderKey(e.DocumentType, e.Description, e.Amount))
            .ToList();

        // A null onlineRows means BC was not reached, and only local rows are returned.
        if (onlineRows is not null)
        {
            foreach (var d in onlineRows)
            {
                var orderType = ExpectedCashCalculator.BcOrderPaymentType(d.PaymentKind);
                if (orderType is not null)
                {
                    // An order payment already logged on the till suppresses BC's matching
                    // row only once (a matching pair), so a genuine same-amount second
                    // payment still shows.
                    var key = OrderKey(orderType, ExpectedCashCalculator.OrderPaymentDescription(orderType, d.DocumentNo ?? string.Empty), d.Amount);
                    // Remove takes out only one occurrence of the key. orderKeys is a list rather
                    // than a set, so two till-logged payments with the same key suppress two BC
                    // rows, and a third BC row still shows.
                    if (!orderKeys.Remove(key))
                        merged.Add(FromOnline(d, paymentMethodNames, resolveShiftNo));
                    continue;
                }

                // The ClientIdempotencyKey is the preferred match when BC returns keys at all.
                if (keysReturned)
                {
                    // A null key is treated as Guid.Empty, so the row goes on to the
                    // document-number check instead of being skipped.
                    Guid key = d.ClientIdempotencyKey ?? Guid.Empty;
                    if (key != Guid.Empty && matchedKeys.Contains(key)) continue;
                }

                // Document-number match: the primary path when keys are absent.
                if (IsBcSaleOrReturn(d.DocumentType) && !string.IsNullOrWhiteSpace(d.DocumentNo) && localSaleDocNos.Contains(d.DocumentNo))
                    continue;

                merged.Add(FromOnline(d, paymentMethodNames, resolveShiftNo));
            }
        }

        // PostingDate and PostingTime are compared as strings, so "yyyy-MM-dd" and "HH:mm:ss"
        // values sort newest first. The sort is stable, so rows with equal date and time keep
        // their merged order.
        return merged
            .OrderByDescending(x => x.PostingDate)
            .ThenByDescending(x => x.PostingTime)
            .ToList();
    }

    private static bool ShowLocal(LocalDrawerEntry e, bool online, bool keysReturned)
    {
        // Offline, every local row is shown, and so is any row not yet synced. Synced sales,
        // returns and order payments stay because they are deduplicated below. Any other synced
        // row is hidden and BC's copy stands in for it.
        if (!online || !e.SyncedToBC || IsSaleOrReturn(e.DocumentType) || ExpectedCashCalculator.IsOrderPayment(e.DocumentType)) return true;

        // Synced here and keyed: shown so the key match can drop BC's duplicate of it.
        return keysReturned && IsKeyedType(e.DocumentType);
    }

    /// <summary>
    /// Identity for matching an order-payment movement against BC's order-payment rows:
    /// document type, description and amount rounded to two decimals.
    /// </summary>
    private static string OrderKey(string documentType, string description, decimal amount)
        => string.Join('|', documentType.ToUpperInvariant(),
                            description.Trim().ToUpperInvariant(),
                            Math.Round(amount, 2).ToString(System.Globalization.CultureInfo.InvariantCulture));

    /// <summary>
    /// The document numbers a local sale/return row could match in BC: the BC receipt
    /// number, the receipt number and the transaction number of the matching transaction.
    /// </summary>
    private static IEnumerable<string> SaleDocNos(LocalDrawerEntry e, IReadOnlyList<RetailTransaction> transactions)
    {
        // Only transactions in the same shift are considered. BcReceiptNo is included so the BC
        // document number can match even when it differs from the till's numbers.
        foreach (var t in transactions.Where(t => t.ShiftId == e.ShiftNo))
        {
            var docNo = !string.IsNullOrEmpty(t.ReceiptNo) ? t.ReceiptNo : t.No;
            // The description tests mirror the ones used when the rows are added in
            // WithSalesFromTransactions. If the description format changes, these tests must
            // change with it.
            if (e.Description != SaleDescription(docNo) && e.Description != ReturnDescription(docNo)
                && e.Description != t.No && e.Description != t.ReceiptNo) continue;

            foreach (var alias in new[] { t.BcReceiptNo, t.ReceiptNo, t.No })
                if (!string.IsNullOrWhiteSpace(alias)) yield return alias;
        }
    }

    /// <summary>
    /// The payment kind for a till-logged movement, matched back to the transaction by
    /// description. Empty for the drawer's own movements.
    /// </summary>
    private static string LocalPaymentKind(LocalDrawerEntry e, IReadOnlyList<RetailTransaction> transactions)
    {
        // Order payments take their kind from the document type. Every other non-sale type,
        // returns included, gets an empty kind.
        if (ExpectedCashCalculator.IsOrderPayment(e.DocumentType))
            return ExpectedCashCalculator.PaymentKindOf(e.DocumentType);
        if (!string.Equals(e.DocumentType, SaleType, StringComparison.OrdinalIgnoreCase))
            return string.Empty;

        // If no transaction matches the description, the row is still labelled a sale.
        var t = transactions.FirstOrDefault(t =>
            t.ShiftId == e.ShiftNo &&
            (e.Description == SaleDescription(!string.IsNullOrEmpty(t.ReceiptNo) ? t.ReceiptNo : t.No)
             || e.Description == t.No || e.Description == t.ReceiptNo));
        // A customer order or layaway sale is a deposit.
        return t is null || (t.DocumentType != DocumentType.CustomerOrder && t.DocumentType != DocumentType.Layaway)
            ? SaleType
            : "Deposit";
    }

    private static DrawerHistoryMergedItem FromLocal(LocalDrawerEntry e, string paymentKind, IReadOnlyDictionary<string, string> names, Func<string, string> resolveShiftNo) => new()
    {
        ShiftId = resolveShiftNo(e.ShiftNo),
        DrawerId = e.DrawerId,
        DocumentType = DisplayType(e.DocumentType),
        PaymentKind = paymentKind,
        Description = IsDrop(e.DocumentType) ? DropDescription(e.Comment, e.Description, NameOf(names, e.PaymentMethod)) : e.Description,
        PaymentMethod = e.PaymentMethod,
        Amount = (double)Math.Round(e.Amount, 2, MidpointRounding.AwayFromZero),
        PostingDate = e.PostingDate,
        PostingTime = e.PostingTime,
        StaffId = e.StaffId.ToString(),
        StoreId = e.StoreId,
        CurrencyCode = e.CurrencyCode,
        Comment = e.Comment,
        LocalEntryId = e.Id > 0 ? e.Id : null,
        UploadError = e.UploadError
    };

    private static DrawerHistoryMergedItem FromOnline(BcDrawerHistoryDto d, IReadOnlyDictionary<string, string> names, Func<string, string> resolveShiftNo) => new()
    {
        ShiftId = resolveShiftNo(d.ShiftNo),
        DrawerId = d.DrawerId,
        DocumentType = ExpectedCashCalculator.BcOrderPaymentType(d.PaymentKind) ?? DisplayType(d.DocumentType),
        PaymentKind = ExpectedCashCalculator.PaymentKindOf(d.PaymentKind),
        Description = ExpectedCashCalculator.BcOrderPaymentType(d.PaymentKind) is { } orderType
            ? ExpectedCashCalculator.OrderPaymentDescription(orderType, d.DocumentNo)
            : OnlineDescription(d, names),
        PaymentMethod = d.PaymentMethod,
        Amount = (double)Math.Round(d.Amount, 2, MidpointRounding.AwayFromZero),
        PostingDate = d.PostingDate,
        PostingTime = d.PostingTime,
        StaffId = d.StaffId.ToString(),
        StoreId = d.StoreId,
        CurrencyCode = d.CurrencyCode
    };

    private static string OnlineDescription(BcDrawerHistoryDto d, IReadOnlyDictionary<string, string> names)
    {
        if (IsDrop(d.DocumentType)) return DropDescription(null, d.Description, NameOf(names, d.PaymentMethod));
        // The BC-side document number is shown so the row reads the way the till's own
        // sale/return rows do.
        if (!string.IsNullOrWhiteSpace(d.DocumentNo))
        {
            // Order and credit memo descriptions are rebuilt from the document number. Other types
            // keep BC's own description.
            if (string.Equals(d.DocumentType, BcOrderType, StringComparison.OrdinalIgnoreCase)) return SaleDescription(d.DocumentNo);
            if (string.Equals(d.DocumentType, BcCreditMemoType, StringComparison.OrdinalIgnoreCase)) return ReturnDescription(d.DocumentNo);
        }
        return d.Description;
    }

    /// <summary>
    /// BC posts sales as orders and returns as credit memos; the drawer report uses the
    /// till's own words for both, so the two screens read the same way.
    /// </summary>
    private static string DisplayType(string documentType)
    {
        if (string.Equals(documentType, BcOrderType, StringComparison.OrdinalIgnoreCase)) return SaleType;
        if (string.Equals(documentType, BcCreditMemoType, StringComparison.OrdinalIgnoreCase)) return ReturnType;
        return documentType;
    }

    /// <summary>
    /// The till logs the payment method under its code; the drawer report shows the
    /// readable name. A code missing from the cache stays as it is rather than becoming blank.
    /// </summary>
    private static string NameOf(IReadOnlyDictionary<string, string> names, string code)
        => names.TryGetValue(code, out var name) && !string.IsNullOrWhiteSpace(name) ? name : code;

    // The keyed (till-only) drawer movement types.
    private static readonly string[] KeyedTypes =
        { "Starting Amount", "Add to Drawer", "Removed from Drawer", "Safe Drop", "Bank Drop" };

    private static bool IsKeyedType(string documentType) => KeyedTypes.Any(t => string.Equals(t, documentType, StringComparison.OrdinalIgnoreCase));

    private static bool IsDrop(string documentType) =>
        string.Equals(documentType, "Safe Drop", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(documentType, "Bank Drop", StringComparison.OrdinalIgnoreCase);

    private static bool IsSaleOrReturn(string documentType) =>
        string.Equals(documentType, SaleType, StringComparison.OrdinalIgnoreCase) ||
        string.Equals(documentType, ReturnType, StringComparison.OrdinalIgnoreCase) ||
        IsBcSaleOrReturn(documentType);

    private static bool IsBcSaleOrReturn(string documentType) =>
        string.Equals(documentType, BcOrderType, StringComparison.OrdinalIgnoreCase) ||
        string.Equals(documentType, BcCreditMemoType, StringComparison.OrdinalIgnoreCase);
}
