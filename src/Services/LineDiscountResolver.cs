using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Cart-time line-discount resolver. It works from the locally synced
/// discount tables:
///   store → price group (PRICE_GROUP_STORES) → PRICE_GROUP_DISCOUNTS
///   → DISCOUNTS (Status "Enabled"), then the validity window (Standard
///   start/end dates, or Advanced weekday flags + date range + clock-time
///   window), then the item's DISCOUNT_LINESPART row (must be "Included"),
///   then the discount type (Simple, Quantity or Threshold).
/// Simple Discount applies PercentageOff to the whole line. Quantity
/// Discount applies once the line quantity reaches MinimumQuantity, either
/// as an absolute amount (converted to a %) or as a flat % off the line.
/// Threshold Discount picks the highest tier whose Amount the line total
/// reaches, as a % or an absolute amount converted to a %.
/// Anything that doesn't match applies no line-level discount.
/// </summary>
public class LineDiscountResolver : ILineDiscountResolver
{
    /// <summary>
    /// Stored as the variant code of base-item rows; an empty or null variant is looked up under
    /// this token, and rows with an empty code also match it.
    /// </summary>
    public const string NoVariant = "NA";
    private const string TypeSimple = "Simple Discount";
    /// <summary>
    /// The trailing space is part of the type name as stored; trimming it here would stop every
    /// Quantity Discount from matching.
    /// </summary>
    private const string TypeQuantity = "Quantity Discount ";
    private const string TypeThreshold = "Threshold Discount";

    private readonly BraratiaDbContext _db;
    private readonly ILogger<LineDiscountResolver> _logger;
    private readonly Func<DateTime> _clock;

    public LineDiscountResolver(BraratiaDbContext db, ILogger<LineDiscountResolver> logger, Func<DateTime>? clock = null)
    {
        _db = db;
        _logger = logger;
        // Local wall-clock time, because dates, weekdays and hours are compared as local values;
        // tests can pass a fixed clock.
        _clock = clock ?? (() => DateTime.Now);
    }

    public async Task<ResolvedLineDiscount> ResolveAsync(
        string itemNo, string? variantCode, decimal quantity, decimal unitPrice,
        string storeId, CancellationToken ct = default)
    {
        // Thresholds and minimum quantities are checked against the absolute quantity, so a return
        // of -3 qualifies like a sale of 3.
        var qty = Math.Abs(quantity); // return lines are negated after the fact
        var variantToken = string.IsNullOrEmpty(variantCode) ? NoVariant : variantCode;
        var now = _clock();
        var today = now.Date;
        decimal pct = 0, amount = 0;

        // Without a store there is no price group to resolve against.
        if (string.IsNullOrEmpty(storeId))
        {
            _logger.LogInformation("Line discount=0: no store id at cart time for item {Item}", itemNo);
            return ResolvedLineDiscount.None;
        }
        // Groups and names are read in ascending order so that "last match wins" gives the same
        // result on every run.
        var priceGroupIds = await _db.PriceGroupStores
            .Where(p => p.StoreId == storeId)
            .OrderBy(p => p.PriceGroup)
            .Select(p => p.PriceGroup).ToListAsync(ct);
        foreach (var priceGroup in priceGroupIds)
        {
            var discountNames = await _db.PriceGroupDiscounts
                .Where(d => d.PriceGroup == priceGroup)
                .OrderBy(d => d.DiscountName)
                .Select(d => d.DiscountName).ToListAsync(ct);
            foreach (var discountName in discountNames)
            {
                // Only Enabled offers count. If two rows share a name, the one with the lowest
                // type string is used.
                var disc = await _db.Discounts
                    .Where(d => d.Name == discountName && d.Status == "Enabled")
                    .OrderBy(d => d.Discount2Type) // stable pick on a duplicated name
                    .FirstOrDefaultAsync(ct);
                if (disc is null) continue;
                // An inactive offer is skipped without resetting an earlier match.
                if (!IsActive(disc, now, today)) continue;

                // A match can still carry a zero amount (quantity below the minimum, or no tier
                // reached). It does not replace an earlier match, so a later zero-value match cannot
                // cancel an earlier real discount.
                if (TryResolveForDiscount(disc, itemNo, variantToken, qty, unitPrice, out var p, out var a) && (p != 0m || a != 0m))
                {
                    // The last matching discount in price-group/name order wins.
                    pct = p; amount = a;
                }
            }
        }

        // Returns follow the original line's sign.
        if (quantity < 0m) amount = -amount;
        // The percentage keeps its sign; only the amount is negated for returns.
        return new ResolvedLineDiscount(pct, amount);
    }

    private bool IsActive(Discount d, DateTime now, DateTime today)
    {
        if (d.DateValidationType == "Standard")
        {
            // Calendar-date comparison.
            var s = (d.Startdate ?? DateTime.MinValue).Date;
            // A missing end date becomes MaxValue, so a Standard offer with no end date stays
            // active.
            var e = (d.Enddate ?? DateTime.MaxValue).Date;
            return s <= today && e >= today;
        }
        if (d.DateValidationType == "Advanced")
        {
            var vp = _db.ValidationPeriods.FirstOrDefault(v => v.ValidationPeriodId == d.ValidationPeriodCode);
            if (vp is null) return false;
            // Remaps .NET's Sunday=0 to 7 so the weekday index runs from Monday=1 to Sunday=7.
            var dow = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek; // Mon=1..Sun=7
            var ok = (dow, vp.Monday, vp.Tuesday, vp.Wednesday, vp.Thursday, vp.Friday, vp.Saturday, vp.Sunday) switch
            {
                (1, true, _, _, _, _, _, _) => true,
                (2, _, true, _, _, _, _, _) => true,
                (3, _, _, true, _, _, _, _) => true,
                (4, _, _, _, true, _, _, _) => true,
                (5, _, _, _, _, true, _, _) => true,
                (6, _, _, _, _, _, true, _) => true,
                (7, _, _, _, _, _, _, true) => true,
                _ => false,
            };
            // All three checks must pass: the weekday flag, then the date range, then the time
            // window.
            if (!ok) return false;
            var s = (d.StartingDate ?? DateTime.MinValue).Date;
            var e = (d.ExpirationDate ?? DateTime.MaxValue).Date;
            if (!(s <= today && e >= today)) return false;
            return TimeWindowOk(vp, now.TimeOfDay);
        }
        // Any other validation type means the offer is never active.
        return false;
    }

    private static bool TimeWindowOk(ValidationPeriod vp, TimeSpan nowTime)
    {
        var start = ParseTime(vp.StartTime);
        // An unparseable or empty time reads as 00:00:00. With the end time at midnight, the
        // "Within" window only matches exactly at midnight.
        var end = ParseTime(vp.EndTime);
        // Both bounds are inclusive. A range that crosses midnight (for example 22:00–02:00) never
        // matches "Within" and always matches "Outside". Any other ValidityPeriod value is never
        // active.
        return vp.ValidityPeriod switch
        {
            "Within Specified Time Range" => start <= nowTime && end >= nowTime,
            "Outside Specified Time Range" => start > nowTime || end < nowTime,
            _ => false,
        };
    }

    private static TimeSpan ParseTime(string? hhmmss) =>
        TimeSpan.TryParse(hhmmss, out var t) ? t : TimeSpan.Zero;

    /// <summary>
    /// Line %/amount for one active offer's own line filter + type. A
    /// variant lookup first looks for a row coded with the item's variant;
    /// a specific-variant row wins outright over a base-item row.
    /// </summary>
    private bool TryResolveForDiscount(Discount disc, string itemNo, string variantToken, decimal qty, decimal unitPrice, out decimal pct, out decimal amount)
    {
        pct = 0m; amount = 0m;

        if (variantToken != NoVariant)
        {
            // A row coded with the item's own variant decides on its own.
            var variantRow = FindLinespart(disc.Name, itemNo, variantToken);
            if (variantRow != null)
            {
                // An Excluded variant row blocks the offer even when the base item row is
                // Included.
                if (variantRow.LineType != "Included") return false; // Excluded/other = safe miss
                return ApplyType(disc, qty, unitPrice, out pct, out amount);
            }
            // No specific-variant row for this item — fall back to the
            // item's base (NA) row.
            var baseRow = FindLinespart(disc.Name, itemNo, NoVariant);
            if (baseRow is null || baseRow.LineType != "Included") return false;
            return ApplyType(disc, qty, unitPrice, out pct, out amount);
        }

        // Base-item lookup: only the item's NA (or uncoded) row applies.
        var row = FindLinespart(disc.Name, itemNo, NoVariant);
        if (row is null || row.LineType != "Included") return false;
        return ApplyType(disc, qty, unitPrice, out pct, out amount);
    }

    private DiscountLinespart? FindLinespart(string discountName, string itemNo, string code)
    {
        var isNoVariantLookup = code == NoVariant;
        // With several matching rows, which one FirstOrDefault returns is not pinned by an
        // ordering.
        return _db.DiscountLinesparts.FirstOrDefault(l =>
            l.DiscountName == discountName && l.Itemno == itemNo &&
            (l.Code == code || (isNoVariantLookup && string.IsNullOrEmpty(l.Code))));
    }

    private bool ApplyType(Discount disc, decimal qty, decimal unitPrice, out decimal pct, out decimal amount)
    {
        pct = 0m; amount = 0m;
        var lineBase = unitPrice * qty;

        switch (disc.Discount2Type)
        {
            case TypeSimple:
                pct = disc.PercentageOff;
                amount = lineBase * pct / 100m;
                return true;

            case TypeQuantity: // note trailing space in the type name
                if (disc.CalculationTypeQuantity == "Amount off")
                {
                    // Returns true with zero values, which ResolveAsync does not let replace an
                    // earlier match.
                    if (qty < disc.MinimumQuantity) return true; // eligible but zero amount
                    // Absolute-amount qty discount, converted to a % of the
                    // price of the minimum quantity.
                    var minQtyBase = unitPrice * disc.MinimumQuantity;
                    pct = minQtyBase == 0m ? 0m : Math.Round(disc.DiscountValue / minQtyBase * 100m, 2, MidpointRounding.AwayFromZero);
                    amount = disc.DiscountValue;
                    return true;
                }
                if (disc.CalculationTypeQuantity == "Percentage off")
                {
                    if (qty < disc.MinimumQuantity) return true; // eligible but zero amount
                    // Flat % off the whole line.
                    pct = disc.DiscountValue;
                    amount = lineBase * pct / 100m;
                    return true;
                }
                // An unknown calculation type still counts as a match with zero values.
                return true;

            case TypeThreshold:
                // Highest tier whose Amount the line total reaches.
                var tier = _db.ThresholdTiers.Where(t => t.DiscountName == disc.Name && t.Amount <= lineBase).OrderByDescending(t => t.Amount).FirstOrDefault();
                if (tier is null) return true; // line below every threshold → eligible with zero amount
                if (tier.CalculationType == "Percentage Off")
                {
                    pct = tier.DiscountValue;
                    amount = lineBase * pct / 100m;
                }
                else if (tier.CalculationType == "Amount Off")
                {
                    // Example: 10 off a line of 80 gives 12.50%. A line total of 0 gives 0%.
                    pct = lineBase == 0m ? 0m : Math.Round((tier.DiscountValue / lineBase) * 100m, 2, MidpointRounding.AwayFromZero);
                    amount = tier.DiscountValue;
                }
                // A tier with any other calculation type matches with zero values.
                return true;

            default:
                return false; // unknown type — safe miss
        }
    }
}
