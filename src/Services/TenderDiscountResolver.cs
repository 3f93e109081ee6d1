/*
 * Works out the tender discount for one payment line by walking the store's price groups in sort
 * order, then each group's discount names in sort order, and applying each enabled channel tender
 * discount that is active now, matches the payment method and whose threshold the remaining amount
 * still reaches. Each applied discount is taken from the amount left after the previous ones, so
 * discounts compound rather than add. Activity is decided by IsActive, which checks either plain
 * date bounds or a validation period read from the same context. The result carries the total, the
 * last applied percentage and the store-funded share.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Resolves active tender discounts for one payment line by price group.
/// </summary>
public sealed class TenderDiscountResolver : ITenderDiscountResolver
{
    /// <summary>
    /// Only discounts whose Discount2Type equals this text are considered.
    /// </summary>
    private const string ChannelTenderType = "Channel Tender Discount";

    private readonly BraratiaDbContext _db;
    private readonly ILogger<TenderDiscountResolver> _logger;
    /// <summary>
    /// Supplies the current time; without a clock local time is used, and passing one fixes the day
    /// and time of day that IsActive checks.
    /// </summary>
    private readonly Func<DateTime> _clock;

    public TenderDiscountResolver(
        BraratiaDbContext db,
        ILogger<TenderDiscountResolver> logger,
        Func<DateTime>? clock = null)
    {
        _db     = db;
        _logger = logger;
        _clock  = clock ?? (() => DateTime.Now);
    }

    public async Task<ResolvedTenderDiscount> ResolveAsync(
        string  storeId,
        string  paymentMethodCode,
        decimal payableInclTax,
        CancellationToken ct = default)
    {
        // An empty store or payment method code yields no discount without querying.
        if (string.IsNullOrEmpty(storeId) || string.IsNullOrEmpty(paymentMethodCode))
            return ResolvedTenderDiscount.None;

        var now   = _clock();
        var today = now.Date;

        // The amount still open to discount; each applied discount lowers it, so later discounts
        // work on a smaller base.
        var running       = payableInclTax;
        var totalDiscount = 0m;
        var storeFunded   = 0m;
        var lastPct       = 0m;

        // A discount linked to several price groups is applied once, under the first price group
        // in sort order that lists it.
        var seen = new HashSet<string>(StringComparer.Ordinal);

        var priceGroups = await _db.PriceGroupStores
            .Where(p => p.StoreId == storeId)
            .OrderBy(p => p.PriceGroup)
            .Select(p => p.PriceGroup)
            .ToListAsync(ct);

        foreach (var priceGroup in priceGroups)
        {
            var discountNames = await _db.PriceGroupDiscounts
                .Where(d => d.PriceGroup == priceGroup)
                .OrderBy(d => d.DiscountName)
                .Select(d => d.DiscountName)
                .ToListAsync(ct);

            foreach (var discountName in discountNames)
            {
                if (!seen.Add(discountName)) continue;

                var discount = await _db.Discounts
                    .FirstOrDefaultAsync(d =>
                        d.Name == discountName &&
                        d.Discount2Type == ChannelTenderType &&
                        d.Status == "Enabled",
                        ct);
                if (discount is null) continue;
                if (!IsActive(discount, now, today)) continue;
                if (!string.Equals(discount.PaymentMethod, paymentMethodCode, StringComparison.Ordinal))
                    continue;
                // Amounts acts as a minimum: the discount is skipped once the remaining amount
                // falls below it, even if an earlier discount caused the drop.
                if (running < discount.Amounts) continue;

                // Rounded to cents with halves away from zero. Example: payable 100.00 with a 10%
                // then a 5% discount gives 10.00, leaving 90.00, then 4.50, for a total of 14.50
                // and a reported Percentage of 5.
                var d = Math.Round(
                    running * discount.Percentageooff / 100m,
                    2, MidpointRounding.AwayFromZero);

                totalDiscount += d;
                // Only discounts that IsStoreFunded accepts add to the store-funded share; the
                // total includes all of them.
                if (TenderDiscountFunding.IsStoreFunded(discount.DiscountFunding))
                    storeFunded += d;
                running -= d;
                // Only the last applied percentage is kept, not a combined rate.
                lastPct  = discount.Percentageooff;
            }
        }

        return new ResolvedTenderDiscount(totalDiscount, lastPct, storeFunded);
    }

    private bool IsActive(Discount d, DateTime now, DateTime today)
    {
        if (d.DateValidationType == "Standard")
        {
            // A missing start date falls back to the minimum date and a missing end date to the
            // maximum, so a discount with no end date stays active.
            var s = (d.Startdate ?? DateTime.MinValue).Date;
            var e = (d.Enddate   ?? DateTime.MaxValue).Date;
            return s <= today && e >= today;
        }

        // Any DateValidationType other than "Standard" needs a validation period; if none is found
        // the discount counts as inactive.
        var period = _db.ValidationPeriods
            .FirstOrDefault(v => v.ValidationPeriodId == d.ValidationPeriodCode);
        if (period is null) return false;

        // DayOfWeek numbers Sunday as 0; mapping it to 7 gives Monday 1 through Sunday 7 for
        // picking the period's day flag.
        var dayOk = ((int)now.DayOfWeek == 0 ? 7 : (int)now.DayOfWeek) switch
        {
            1 => period.Monday,
            2 => period.Tuesday,
            3 => period.Wednesday,
            4 => period.Thursday,
            5 => period.Friday,
            6 => period.Saturday,
            7 => period.Sunday,
            _ => false
        };
        if (!dayOk) return false;

        var nowT   = now.TimeOfDay;
        // An empty or unparsable time is read as midnight.
        var startT = ParseTime(period.StartTime);
        var endT   = ParseTime(period.EndTime);
        // The inside range includes both ends; the outside range holds only strictly before the
        // start or after the end; any other ValidityPeriod value makes the discount inactive.
        var timeOk = period.ValidityPeriod switch
        {
            "Within Specified Time Range"  => startT <= nowT && endT >= nowT,
            "Outside Specified Time Range" => startT > nowT  || endT < nowT,
            _                              => false
        };
        if (!timeOk) return false;

        // Even when day and time match, StartingDate and ExpirationDate must still bracket today,
        // with a missing bound left open.
        var s2 = (d.StartingDate   ?? DateTime.MinValue).Date;
        var e2 = (d.ExpirationDate ?? DateTime.MaxValue).Date;
        return s2 <= today && e2 >= today;
    }

    private static TimeSpan ParseTime(string? hhmmss)
        => TimeSpan.TryParse(hhmmss, out var t) ? t : TimeSpan.Zero;
}
