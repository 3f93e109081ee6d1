namespace BRARATIA.App.Services;

/// <summary>
/// Pure discount arithmetic: cent rounding, inclusive-tax line splits and apportioning
/// a total across lines. Rounding is half-away-from-zero (a plain .5 never lands on an
/// even cent).
/// </summary>
public static class DiscountMath
{
    /// <summary>Precision of the lowest currency unit every amount is recorded in.</summary>
    public const double AmountRoundingPrecision = 0.01;

    /// <summary>Decimal places matching <see cref="AmountRoundingPrecision"/>.</summary>
    public const int AmountRoundingDecimals = 2;

    /// <summary>
    /// Rounds the magnitude and restores the sign, so negatives mirror positives: -0.125 gives
    /// -0.13.
    /// </summary>
    public static double RoundToCents(double value)
        => Math.Sign(value) * Math.Round(Math.Abs(value) * 100d, MidpointRounding.AwayFromZero) / 100d;

    public static decimal RoundToCents(decimal value)
        => Math.Round(value, 2, MidpointRounding.AwayFromZero);

    /// <summary>One line's inclusive-tax pricing figures: the gross and discount exclusive
    /// of tax, the net exclusive of tax, the tax within the net, and the net inclusive of
    /// tax. NetExclTax + TaxAmount = NetInclTax.</summary>
    public readonly record struct InclTaxLineSplit(
        double GrossExclTax,
        double DiscountExclTax,
        double NetExclTax,
        double TaxAmount,
        double NetInclTax);

    /// <summary>VAT model factor: 1 + rate/100 (1.20 under a 20% rate).</summary>
    public static double TaxFactor(double taxRate) => 1d + taxRate / 100d;

    /// <summary>Unit price INCLUDING tax: the tax computed on the basis is rounded to
    /// cents and added, and the sum is rounded to cents again.</summary>
    public static double UnitPriceInclTax(double unitBasis, double taxRate)
        => RoundToCents(unitBasis + RoundToCents(unitBasis * taxRate / 100d));

    /// <summary>The gross amount of a <paramref name="quantity"/>-unit line at the
    /// tax-inclusive unit price derived from <paramref name="unitBasis"/>.</summary>
    public static double LineGrossInclTax(double quantity, double unitBasis, double taxRate)
        => RoundToCents(quantity * UnitPriceInclTax(unitBasis, taxRate));

    /// <summary>
    /// Discount amount (inclusive of tax) of a discount the line carries itself: gross ×
    /// discount% for a percent discount, otherwise the tax-exclusive amount grossed up
    /// with the tax factor.
    /// </summary>
    public static double OwnDiscountInclTax(bool percentDiscount, double discountPct,
        double discountAmountExclTax, double grossInclTax, double taxRate)
        => percentDiscount
            ? RoundToCents(grossInclTax * discountPct / 100d)
            : RoundToCents(discountAmountExclTax * TaxFactor(taxRate));

    /// <summary>
    /// Splits one inclusive-tax line into its receipt figures, so that
    /// NetExclTax + TaxAmount = NetInclTax = GrossInclTax − DiscountInclTax.
    /// </summary>
    public static InclTaxLineSplit SplitInclTaxLine(double grossInclTax,
        double discountInclTax, double taxRate)
    {
        // Net inclusive is fixed first. The exclusive net is derived from it, and tax is taken as
        // the difference so the two always add back to netIncl.
        double netIncl = RoundToCents(grossInclTax - discountInclTax);
        // With 12.00 at 20%: grossExcl is 10.00. Subtracting a 2.40 discount gives netIncl 9.60,
        // discExcl 8.00, tax 1.60 and DiscountExclTax 2.00.
        double grossExcl = RoundToCents(grossInclTax / TaxFactor(taxRate));
        double discExcl = RoundToCents(netIncl / TaxFactor(taxRate));
        return new(GrossExclTax: grossExcl,
            DiscountExclTax: RoundToCents(grossExcl - discExcl),
            NetExclTax: discExcl,
            TaxAmount: RoundToCents(netIncl - discExcl),
            NetInclTax: netIncl);
    }

    /// <summary>
    /// Splits a positive currency total across the unlocked lines in proportion to their
    /// weights, flooring each share to whole cents; the line with the largest weight takes the
    /// remainder so the allocations sum back to the rounded total.
    /// </summary>
    public static double[] ApportionToLargest(double total, IReadOnlyList<(double Weight, bool Locked)> lines)
    {
        var allocations = new double[lines.Count];
        double roundedTotal = RoundToCents(total);
        // A zero or negative total allocates nothing.
        if (roundedTotal <= 0)
            return allocations;

        int largest = -1;
        double weightSum = 0;
        for (int i = 0; i < lines.Count; i++)
        {
            if (lines[i].Locked)
                continue;
            // Negative weights count as zero.
            double weight = Math.Max(lines[i].Weight, 0d);
            weightSum += weight;
            // A strict greater-than means ties keep the first unlocked line.
            if (largest < 0 || weight > Math.Max(lines[largest].Weight, 0d))
                largest = i;
        }
        // With no unlocked line, or no positive weight, everything stays zero.
        if (largest < 0 || weightSum <= 0)
            return allocations;

        double assigned = 0;
        for (int i = 0; i < lines.Count; i++)
        {
            if (lines[i].Locked || i == largest)
                continue;
            allocations[i] = Math.Floor(Math.Round(roundedTotal * 100d) * Math.Max(lines[i].Weight, 0d) / weightSum) / 100d;
            assigned += allocations[i];
        }
        // The largest line absorbs all rounding drift, so the shares sum exactly to roundedTotal:
        // 0.10 over three equal lines gives 0.03, 0.03 and 0.04.
        allocations[largest] = RoundToCents(roundedTotal - assigned);
        return allocations;
    }

    /// <summary>
    /// Splits a positive currency total across the unlocked lines in whole cents using
    /// largest-remainder rounding. The total is rounded to whole cents first; exact shares
    /// are floored, then residual cents go to the largest fractional parts (tie-break:
    /// lower index). Without positive weights the total is shared evenly.
    /// </summary>
    public static double[] Apportion(double total, IReadOnlyList<(double Weight, bool Locked)> lines)
    {
        var allocations = new double[lines.Count];
        // Work in whole cents so the final shares sum exactly to totalCents.
        long totalCents = (long)Math.Round(total * 100d, MidpointRounding.AwayFromZero);
        if (totalCents <= 0)
            return allocations;

        var weights = new double[lines.Count];
        var eligible = new List<int>();
        double weightSum = 0;
        for (int i = 0; i < lines.Count; i++)
        {
            if (lines[i].Locked)
                continue;
            eligible.Add(i);
            weights[i] = Math.Max(lines[i].Weight, 0d);
            weightSum += weights[i];
        }
        if (eligible.Count == 0)
            return allocations;

        var centShares = new long[eligible.Count];
        var remainders = new List<(int Slot, int LineIndex, double Frac)>(eligible.Count);
        long floorSum = 0;
        for (int slot = 0; slot < eligible.Count; slot++)
        {
            int lineIndex = eligible[slot];
            double weightPortion = Math.Max(lines[lineIndex].Weight, 0d);
            // With a zero weight sum the cents are split evenly: 10 cents over 3 lines floors to 3
            // each, leaving 1 residual cent.
            double shareCents = weightSum > 0
                ? totalCents * weightPortion / weightSum
                : (double)totalCents / eligible.Count;
            long floorCents = (long)Math.Floor(shareCents);
            centShares[slot] = floorCents;
            floorSum += floorCents;
            remainders.Add((slot, lineIndex, shareCents - floorCents));
        }

        // Residual is below eligible.Count because each floor loses less than one cent. The modulo
        // only guards the loop.
        long residual = totalCents - floorSum;
        // Largest fraction first, with the lower line index on ties, so the result is
        // deterministic.
        remainders.Sort((a, b) =>
        {
            int byFrac = b.Frac.CompareTo(a.Frac);
            return byFrac != 0 ? byFrac : a.LineIndex.CompareTo(b.LineIndex);
        });

        int grant = 0;
        while (residual > 0)
        {
            centShares[remainders[grant % remainders.Count].Slot]++;
            residual--;
            grant++;
        }

        for (int slot = 0; slot < eligible.Count; slot++)
            allocations[eligible[slot]] = centShares[slot] / 100d;

        return allocations;
    }
}
