using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class PosLineResolver : IPosLineResolver
{
    private readonly BraratiaDbContext _db;
    private readonly ILocalSettingsService? _settings;
    private readonly ILogger<PosLineResolver> _logger;

    // BC Sales Price (475) Source Type values as returned by OData (URL-encoded OptionString captions)
    private const string SourceCustomer          = "Customer";
    /// <summary>
    /// The encoded captions and their plain-space forms are both accepted by the filters below,
    /// since synced rows may carry either spelling.
    /// </summary>
    private const string SourceCustomerPriceGroup = "Customer_x0020_Price_x0020_Group";
    private const string SourceAllCustomers      = "All_x0020_Customers";
    /// <summary>
    /// Also treated as "no variant" when it appears in a price row's VariantCode.
    /// </summary>
    public  const string NoVariant              = "NA"; // catalog-wide sentinel

    public PosLineResolver(BraratiaDbContext db, ILogger<PosLineResolver> logger)
        : this(db, logger, null) { }

    public PosLineResolver(BraratiaDbContext db, ILogger<PosLineResolver> logger, ILocalSettingsService? settings)
    {
        _db       = db;
        _logger   = logger;
        _settings = settings;
    }

    public async Task<ResolvedLine> ResolveAsync(
        string itemNo, string? variantToken,
        string storeId, string? customerNo, decimal quantity,
        CancellationToken ct = default) =>
        await ResolveAsync(itemNo, variantToken, storeId, customerNo, quantity, null, ct);

    /// <summary>
    /// Resolves pricing + VAT for a POS line. When <paramref name="currencyCode"/> is non-empty
    /// the resolver only applies Sales Price rows whose <c>Currency_Code</c> matches that
    /// ISO code; otherwise the store's transaction currency is used for the match.
    /// When no Sales Price row applies, the Item Card price is used.
    /// </summary>
    public async Task<ResolvedLine> ResolveAsync(
        string itemNo, string? variantToken,
        string storeId, string? customerNo, decimal quantity, string? currencyCode,
        CancellationToken ct = default)
    {
        var item = await _db.Items.FirstOrDefaultAsync(i => i.No == itemNo, ct);
        if (item is null)
            return new ResolvedLine(0, 0, null);

        // VAT resolution: must come first because Sales Price rows can carry
        // 'Price Includes VAT = Yes', in which case the unit price already includes VAT
        // and we extract the pre-VAT amount.
        var vatPct = await ResolveVatAsync(item, storeId, customerNo, ct);

        // An empty or null variant is replaced by the catalog-wide sentinel so the price filter
        // and PickBest compare against one value instead of two.
        var (price, uom) = await ResolvePriceAsync(item,
            string.IsNullOrEmpty(variantToken) ? NoVariant : variantToken,
            storeId, customerNo, quantity, vatPct, currencyCode, ct);

        return new ResolvedLine(price, vatPct, uom);
    }

    private async Task<(decimal price, string? uom)> ResolvePriceAsync(
        Item item, string variantToken, string storeId, string? customerNo,
        decimal quantity, decimal vatPct, string? currencyCode, CancellationToken ct)
    {
        // A zero or negative quantity (e.g. a return line) is priced as one unit, so tier
        // filtering uses MinimumQuantity <= 1 and a negative line still gets the base tier rather
        // than no price.
        var qty = quantity <= 0 ? 1m : quantity;

        // Resolve effective customer: if cashier didn't attach one, fall back to the store's
        // POS Customer Profile so customer-scoped Sales Prices still match.
        string? resolvedCustNo = customerNo;
        // Only consulted for pricing when no customer was passed; a customer number that is not in
        // synced Customers leaves customer null and skips the customer and customer-group tiers
        // without trying the store profile.
        if (string.IsNullOrWhiteSpace(resolvedCustNo) && !string.IsNullOrWhiteSpace(storeId))
        {
            var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == storeId, ct);
            if (store != null && !string.IsNullOrWhiteSpace(store.PosCustomerProfile))
                resolvedCustNo = store.PosCustomerProfile;
        }

        Customer? customer = null;
        if (!string.IsNullOrWhiteSpace(resolvedCustNo))
            customer = await _db.Customers.FirstOrDefaultAsync(c => c.No == resolvedCustNo, ct);

        var today = DateTime.Today;
        // BC behaviour: a Sales Price row with MinimumQuantity > quantity is INACTIVE for the
        // transaction — BC finds no matching qty tier and falls back to the Item Card unit price.
        // We must not cap or clamp the qty; we filter strictly by MinimumQuantity <= qty.

        // Load all candidates from DB to evaluate in memory (to support complex OR / null logic)
        var allPrices = await _db.Prices
            .Where(x => (x.AssetType == "Item" || x.AssetType == "Item_x0020_") &&
                        x.AssetNo == item.No &&
                        (string.IsNullOrEmpty(x.Status) || x.Status == "Active" || x.Status == "Active_x0020_") &&
                        ((string.IsNullOrEmpty(variantToken) || variantToken == NoVariant)
                            ? (string.IsNullOrEmpty(x.VariantCode) || x.VariantCode == NoVariant)
                            : (x.VariantCode == variantToken || string.IsNullOrEmpty(x.VariantCode) || x.VariantCode == NoVariant)) &&
                        x.MinimumQuantity <= qty &&
                        (x.StartingDate == null || x.StartingDate == DateTime.MinValue || x.StartingDate <= today) &&
                        (x.EndingDate == null || x.EndingDate == DateTime.MinValue || x.EndingDate >= today))
            .ToListAsync(ct);

        // Currency filter: the cashier's explicit currency wins; otherwise the store's
        // transaction currency. A price row stamped in another currency is rejected
        // instead of being silently applied. A blank Currency_Code on a Sales Price row
        // means "transaction in LCY" and always matches.
        var effectiveCurrency = !string.IsNullOrWhiteSpace(currencyCode)
            ? currencyCode
            : await ResolveTransactionCurrencyAsync(storeId, ct);

        // Runs in memory after the database query, so the alias-aware comparison in
        // NormalizeCurrency is not bound by what the query provider can translate.
        bool IsCurrencyMatch(Price x) => IsPriceCurrencyMatching(x.CurrencyCode, effectiveCurrency);
        allPrices = allPrices.Where(IsCurrencyMatch).ToList();
        // Extracts the net amount from a VAT-inclusive row; e.g. 117.00 at 17% gives 117 / 1.17 =
        // 100.00. Rows with VAT zero are returned unchanged, so a VAT-inclusive row at a
        // non-tax-liable store keeps its gross figure.
        decimal NetOf(Price row) =>
            row.PriceIncludesVat && vatPct > 0m
                ? row.UnitPrice / (1m + vatPct / 100m)
                : row.UnitPrice;
        // Tie-break order: newest StartingDate first (a null date sorts as oldest), then an exact
        // variant match over catalog-wide rows, then the highest qualifying quantity tier, then
        // lowest price list code and line number so the pick is repeatable for identical rows.
        Price? PickBest(IEnumerable<Price> candidates) =>
            candidates
                .OrderByDescending(x => x.StartingDate ?? DateTime.MinValue)
                .ThenByDescending(x => !string.IsNullOrEmpty(variantToken) && variantToken != NoVariant && x.VariantCode == variantToken)
                .ThenByDescending(x => x.MinimumQuantity)
                .ThenBy(x => x.PriceListCode)
                .ThenBy(x => x.LineNo)
                .FirstOrDefault();

        // 1. Single Customer (Type 0)
        if (customer != null)
        {
            var custPrices = allPrices.Where(x =>
                (x.SourceType == SourceCustomer)
                && x.SourceNo == customer.No);
            var bestCustPrice = PickBest(custPrices);
            if (bestCustPrice != null)
            {
                _logger.LogInformation("Single Customer price applied. Customer={Customer}, Price={Price}", customer.No, bestCustPrice.UnitPrice);
                return (NetOf(bestCustPrice), bestCustPrice.UnitOfMeasureCode ?? string.Empty);
            }
        }

        // 3. Store Price Group (Type 1)
        // Sales Price rows keyed to a Customer Price Group apply when that group is one of
        // the store's configured Price Groups (PriceGroupStore.PriceGroup).
        if (!string.IsNullOrWhiteSpace(storeId))
        {
            // The store-group tier is checked before the customer's own price group, so a store's
            // configured group price overrides the customer's group price even for a customer with
            // a group.
            var storePriceGroups = await _db.PriceGroupStores
                .Where(pgs => pgs.StoreId == storeId)
                .Select(pgs => pgs.PriceGroup)
                .ToListAsync(ct);
            if (storePriceGroups.Count > 0)
            {
                // A null SourceNo is compared as empty and matches only if the store lists an
                // empty price group.
                var storePricePrices = allPrices.Where(x =>
                    (x.SourceType == SourceCustomerPriceGroup || x.SourceType == "Customer Price Group")
                    && storePriceGroups.Contains(x.SourceNo ?? ""));
                var bestStorePrice = PickBest(storePricePrices);
                if (bestStorePrice != null)
                {
                    _logger.LogInformation("Store Price Group price applied. Store={Store}, Price={Price}", storeId, bestStorePrice.UnitPrice);
                    return (NetOf(bestStorePrice), bestStorePrice.UnitOfMeasureCode ?? string.Empty);
                }
            }
        }

        // 4. Customer Price Group (Type 2)
        if (customer != null && !string.IsNullOrWhiteSpace(customer.CustomerPriceGroup))
        {
            var pgPrices = allPrices.Where(x =>
                (x.SourceType == SourceCustomerPriceGroup || x.SourceType == "Customer Price Group")
                && x.SourceNo == customer.CustomerPriceGroup);
            var bestPgPrice = PickBest(pgPrices);
            if (bestPgPrice != null)
            {
                _logger.LogInformation("Customer Price Group price applied. Group={Group}, Price={Price}", customer.CustomerPriceGroup, bestPgPrice.UnitPrice);
                return (NetOf(bestPgPrice), bestPgPrice.UnitOfMeasureCode ?? string.Empty);
            }
        }

        // 5a. All Customers price (Type 3), including rows with a blank Source Type.
        var allCustomersPrice = allPrices.Where(x =>
            string.IsNullOrEmpty(x.SourceType) || x.SourceType == SourceAllCustomers || x.SourceType == "All Customers");
        var all = PickBest(allCustomersPrice);
        if (all is not null)
            return (NetOf(all), all.UnitOfMeasureCode ?? string.Empty);

        // 5. Fallback to Item Card unit price.
        // BC Item Card List Price semantics: when Price Includes VAT = Yes, the Item
        // Card UnitPrice is VAT-inclusive and the actual sales price is net-of-VAT.
        // The same `vatPct` resolved by ResolveVatAsync above is used here.
        var unitPrice = item.PriceIncludesVat && vatPct > 0m
            ? item.UnitPrice / (1m + vatPct / 100m)
            : item.UnitPrice;
        // Null here, as opposed to the empty string returned by price rows without a UOM, marks
        // that no price row was used.
        return (unitPrice, null); // Let default UOM be applied
    }

    /// <summary>
    /// VAT%  comes from BC's VAT Posting Setup: key =
    /// VAT Bus. Posting Group (customer) + VAT Prod. Posting Group (item).
    /// Customer is resolved from the cashier-entered customerNo, falling back
    /// to the store's POS Customer Profile.
    /// Returns 0 if VAT is not applicable for this (store, customer, item).
    /// </summary>
    private async Task<decimal> ResolveVatAsync(Item item, string storeId, string? customerNo, CancellationToken ct)
    {
        // Without a store there is no tax-liable flag to check, so the line is VAT-free.
        if (string.IsNullOrEmpty(storeId)) return 0m;

        var store = await _db.Stores.FirstOrDefaultAsync(s => s.Id == storeId, ct);
        // If the store card is not marked tax-liable, suppress VAT regardless of what the
        // customer row says.
        if (store is null || !store.TaxLiable) return 0m;

        // Resolve the customer for VAT lookup: cashier's choice first, then store profile.
        var custNo = !string.IsNullOrEmpty(customerNo) ? customerNo : store.PosCustomerProfile;
        if (string.IsNullOrEmpty(custNo))
        {
            _logger.LogWarning("VAT=0: store {Store} has no POS Customer Profile and no attached customer",
                storeId);
            return 0m;
        }

        var cust = await _db.Customers.FirstOrDefaultAsync(c => c.No == custNo, ct);
        if (cust is null)
        {
            _logger.LogWarning("VAT=0: default/attached customer {Cust} (store {Store}) is NOT in synced Customers",
                custNo, storeId);
            return 0m;
        }

        // A customer with no VAT business posting group is matched against setup rows whose group
        // is empty.
        var setup = await _db.VatSetups.FirstOrDefaultAsync(v =>
            v.VatBusPostingGroup == (cust.VatBusPostingGroup ?? "") &&
            v.VatProdPostingGroup == item.TaxGroupCode, ct);
        // A missing posting setup combination yields zero VAT rather than an error, so the line
        // prices as untaxed.
        if (setup is null) return 0m;
        // VAT Calculation Type "Sales Tax" routes the tax to a separate ledger, so it
        // contributes no VAT to the line.
        if (string.Equals(BRARATIA.App.Services.Sync.BcOption.Decode(setup.VatCalculationType),
                          "Sales Tax", StringComparison.OrdinalIgnoreCase))
            return 0m;
        return setup.VatPct;
    }

    /// <summary>
    /// Transaction-currency authority.
    ///
    /// Source-of-truth precedence (highest first):
    ///   1. Local cached company currency from the most recent BC sync
    ///      (<c>bc.companyCurrencyCode</c>).
    ///   2. The store's first non-blank multi-currency row.
    ///   3. Any other store's first non-blank row when the store isn't listed.
    ///   4. Hardcoded "PKR" fallback.
    /// </summary>
    public async Task<string> ResolveTransactionCurrencyAsync(string storeId, CancellationToken ct = default)
    {
        // 1) Explicit BC company currency from the last sync.
        if (_settings != null)
        {
            // A synced company currency overrides every store-level row, so store multi-currency
            // rows apply only when the setting service is absent or has no value.
            var lcy = await _settings.GetAsync("bc.companyCurrencyCode");
            if (!string.IsNullOrWhiteSpace(lcy))
                return lcy.Trim();
        }

        // 2) The store's first NON-BLANK row (BC's primary).
        if (!string.IsNullOrWhiteSpace(storeId))
        {
            // Row order is not specified here, so with several non-blank rows for one store the
            // row returned is whichever the database yields first.
            var storePriCode = await _db.StoreMultiCurrencies
                .Where(s => s.StoreId == storeId && !string.IsNullOrWhiteSpace(s.FromCurrency))
                .Select(s => s.FromCurrency).FirstOrDefaultAsync(ct);
            if (!string.IsNullOrWhiteSpace(storePriCode))
                return storePriCode.Trim();
        }

        // 3) Any other store's non-blank primary.
        var anyCode = await _db.StoreMultiCurrencies
            .Where(s => !string.IsNullOrWhiteSpace(s.FromCurrency))
            .Select(s => s.FromCurrency).FirstOrDefaultAsync(ct);
        if (!string.IsNullOrWhiteSpace(anyCode))
            return anyCode.Trim();

        // 4) Last-resort PKR fallback.
        return "PKR";
    }

    /// <summary>
    /// Pure predicate consumed by <c>ResolvePriceAsync</c> per Price row. Returns true when
    /// the supplied Sales Price row should apply at the transaction currency.
    ///
    /// Rules:
    ///   * <c>priceCurrency</c> blank AND <c>transactionCurrency</c> blank → match
    ///     (LCY tx + LCY price row; both unset).
    ///   * <c>priceCurrency</c> blank → match. Blank Source.Currency_Code means
    ///     "transaction in LCY" (BC behaviour), so it matches any transaction currency.
    ///   * <c>transactionCurrency</c> blank with a non-blank price currency → no match.
    ///   * Normalized-currency direct equality on the two sides when both are
    ///     non-blank (e.g. USD price row + USD transaction → match).
    /// </summary>
    public static bool IsPriceCurrencyMatching(string? priceCurrency, string? transactionCurrency)
    {
        var priceIsBlank = string.IsNullOrWhiteSpace(priceCurrency);
        var txIsBlank    = string.IsNullOrWhiteSpace(transactionCurrency);

        if (priceIsBlank && txIsBlank) return true;   // LCY tx + LCY price row
        // Placed before the transaction-blank check so LCY price rows stay usable under any
        // transaction currency; the line above is covered by this one and kept for clarity.
        if (priceIsBlank)              return true;   // blank → LCY; matches any tx
        // A foreign-currency row never applies when no transaction currency is known.
        if (txIsBlank)                 return false;  // non-blank price vs LCY tx — reject
        return AreSameCurrency(priceCurrency, transactionCurrency!);
    }

    /// <summary>
    /// Case-insensitive, alias-aware equality. Two blanks are treated as equal.
    /// </summary>
    public static bool AreSameCurrency(string? c1, string? c2)
    {
        // Two blanks count as equal; callers pricing rows never reach here with a blank side
        // because IsPriceCurrencyMatching handles those first.
        if (string.IsNullOrWhiteSpace(c1) && string.IsNullOrWhiteSpace(c2)) return true;
        if (string.IsNullOrWhiteSpace(c1) || string.IsNullOrWhiteSpace(c2)) return false;
        return string.Equals(NormalizeCurrency(c1!), NormalizeCurrency(c2!), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Canonicalises ISO currency codes so shorthand correspondences
    /// ("RS" ≡ "PKR", "USD" ≡ "$") match. Add new aliases here when the dataset surfaces
    /// another shorthand variant.
    /// </summary>
    public static string NormalizeCurrency(string currency)
    {
        // Trimmed and upper-cased before matching, so " rs. " and "Rs." both map to PKR; codes
        // with no alias are returned in their upper-cased form.
        var c = currency.Trim().ToUpperInvariant();
        return c switch
        {
            "RS" or "RS." or "PKR" => "PKR",
            "US" or "USD" or "$"   => "USD",
            _ => c,
        };
    }
}
