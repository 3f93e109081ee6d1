/*
 * Pins the cash-drawer arithmetic: rounding a total to a cash step, the difference that rounding
 * leaves, the expected drawer cash built from drawer ledger rows, the payment-kind lookups and the
 * wording of the duplicate closing-amount message. Each test calls a static helper directly with
 * hand-picked values, so none of them needs a database or a host.
 */
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using Xunit;

namespace BRARATIA.App.Tests.Rules;

public class RoundingTests
{
    [Fact]
    public void Round_goes_to_whole_steps_midpoints_away_from_zero_and_zero_step_means_none()
    {
        // 2.675 / 0.05 = 53.5 steps, an exact midpoint, which goes away from zero to 54 steps =
        // 2.70; the negative value mirrors this to -54 steps = -2.70.
        Assert.Equal(2.70m, PosRounding.Round(2.675m, 0.05m));
        Assert.Equal(-2.70m, PosRounding.Round(-2.675m, 0.05m));
        // A step of zero returns the amount unchanged instead of dividing by it.
        Assert.Equal(2.675m, PosRounding.Round(2.675m, 0m));
    }

    [Fact]
    public void RoundedOff_is_rounded_minus_applied_and_may_be_negative()
    {
        // 9.98 rounds to 10.00 at a 0.05 step, so rounded minus applied is +0.02; 10.02 also
        // rounds to 10.00, giving -0.02.
        Assert.Equal(0.02m, CashRounding.RoundedOff(9.98m, 0.05m));
        Assert.Equal(-0.02m, CashRounding.RoundedOff(10.02m, 0.05m));
    }
}

public class ExpectedCashTests
{
    private static LocalDrawerEntry Row(string type, decimal amount, string method = "CASH")
        => new() { DocumentType = type, Amount = amount, PaymentMethod = method };

    [Fact]
    public void Compute_adds_inflows_subtracts_outflows_and_counts_only_cash_rows()
    {
        // Traced sums: the net of cash transactions is 50 - 15 = 35 (the 70 CARD sale would make
        // it 105), order payments are the 12 installment and other movements the 3 tip; outflows
        // count by absolute value, so the expectation is 100 + 20 + 5 + 35 + 12 + 3 - 10 - 8 - 30
        // = 127.
        var rows = new[]
        {
            Row("Starting Amount", 100m),
            Row("Sale", 50m),
            Row("Sale", 70m, "CARD"),          // not cash: ignored
            Row("Return", -15m),
            Row("Add to Drawer", 20m),
            Row("Removed from Drawer", -10m),
            Row("Bank Drop", -30m),
            Row("Income", -5m),                // absolute: still +5
            Row("Expense", 8m),
            Row("Installment", 12m),
            Row("Closing Amount", -999m),      // ignored
            Row("Tip", 3m),                    // other movement
        };
        // The method is passed as "cash" while the rows hold "CASH", so the cash filter has to
        // match regardless of case.
        var b = ExpectedCashCalculator.Compute(0m, rows, "cash");
        Assert.Equal(100m, b.StartingAmount);
        Assert.Equal(35m, b.CashTransactionsNet);
        Assert.Equal(12m, b.OrderPayments);
        Assert.Equal(3m, b.OtherMovements);
        Assert.Equal(100m + 20m + 5m + 35m + 12m + 3m - 10m - 8m - 30m, b.ExpectedCash);
    }

    [Fact]
    public void Compute_falls_back_to_the_shift_float_clamped_at_zero()
    {
        // With no Starting Amount row, the shift float passed in becomes the starting amount; a
        // negative float with no rows yields expected cash 0, not -40.
        Assert.Equal(40m, ExpectedCashCalculator.Compute(40m, [Row("Sale", 10m)], "CASH").StartingAmount);
        Assert.Equal(0m, ExpectedCashCalculator.Compute(-40m, [], "CASH").ExpectedCash);
    }

    [Fact]
    public void PaymentKindOf_decodes_odata_spaces_and_drops_unknown_kinds()
    {
        // "_x0020_" is the OData encoding of a space, and the result comes back capitalised; an
        // unknown kind gives an empty string, while a Sale has no order payment type at all
        // (null).
        Assert.Equal("Invoice Payment", ExpectedCashCalculator.PaymentKindOf("invoice_x0020_payment"));
        Assert.Equal(string.Empty, ExpectedCashCalculator.PaymentKindOf("Voucher"));
        Assert.Null(ExpectedCashCalculator.BcOrderPaymentType("Sale"));
    }
}

public class ClosingAmountGuardTests
{
    [Fact]
    public void AlreadyRecordedMessage_puts_the_amount_before_the_shift()
    {
        var text = ClosingAmountGuard.AlreadyRecordedMessage("SH-7", 12.5m);
        // N2 formats with the current culture, so the expected prefix is built the same way
        // instead of being written as a literal.
        Assert.StartsWith("A closing amount of " + 12.5m.ToString("N2"), text);
        Assert.Contains("for shift SH-7.", text);
    }
}
