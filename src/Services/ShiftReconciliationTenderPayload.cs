/*
 * Immutable record of one payment method's expected and declared amounts, with value equality.
 */
namespace BRARATIA.App.Services;

/// <summary>
/// Variance is stored as passed in and is not computed from the other amounts.
/// </summary>
public sealed record ShiftReconciliationTenderPayload(
    string PaymentMethodCode,
    decimal ExpectedAmount,
    decimal DeclaredAmount,
    decimal Variance,
    bool Counted,
    string ReasonCode,
    string Comment);
