/*
 * Checks the discount arithmetic: cent rounding for double and decimal, and how a tax-inclusive
 * line with a discount splits into net, tax and tax-exclusive discount.
 */
using BRARATIA.App.Services;
using Xunit;

namespace BRARATIA.App.Tests.Rules;

public class DiscountMathTests
{
    [Fact]
    public void RoundToCents_rounds_half_away_from_zero_for_both_signs()
    {
        // 0.125 is exact in binary, so this really is a midpoint and goes away from zero to 0.13.
        Assert.Equal(0.13, DiscountMath.RoundToCents(0.125));
        Assert.Equal(-0.13, DiscountMath.RoundToCents(-0.125));
        Assert.Equal(2.35m, DiscountMath.RoundToCents(2.345m));
    }

    [Fact]
    public void SplitInclTaxLine_parts_add_back_to_the_net()
    {
        // 12.00 - 2.40 = 9.60 including tax; dividing by 1.20 gives 8.00 net and 1.60 tax, and
        // 2.40 / 1.20 gives the 2.00 discount excluding tax.
        var s = DiscountMath.SplitInclTaxLine(12.00, 2.40, 20);
        Assert.Equal(9.60, s.NetInclTax);
        Assert.Equal(8.00, s.NetExclTax);
        Assert.Equal(1.60, s.TaxAmount);
        Assert.Equal(2.00, s.DiscountExclTax);
        Assert.Equal(s.NetInclTax, DiscountMath.RoundToCents(s.NetExclTax + s.TaxAmount));
    }
}
