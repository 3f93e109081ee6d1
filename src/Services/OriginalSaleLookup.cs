using System;
using System.Collections.Generic;

namespace BRARATIA.App.Services;

/// <summary>
/// One tender the original sale applied: the tender's payment method code and the amount it applied.
/// </summary>
public record OriginalSalePaymentDto(string PaymentMethodCode, decimal AmountApplied);

/// <summary>
/// The original sale's detail as the original-sale flow renders it — the number, posting date, operator identity,
/// VAT-inclusive total and the tenders it applied.
/// </summary>
public record OriginalSaleSummary(
    string No,
    DateTime PostingDateTime,
    int StaffId,
    string StaffName,
    decimal AmountInclTax,
    IReadOnlyList<OriginalSalePaymentDto> Payments);

/// <summary>
/// Outcome of the original-sale lookup for a refund: success carries the <see cref="Sale"/> view; every failure
/// carries the customer-facing <see cref="Message"/> and the stable <see cref="Reason"/> token naming the branch.
/// </summary>
public record OriginalSaleLookupResult
{
    /// <summary><c>true</c> when a sale was matched and <see cref="Sale"/> carries its detail.</summary>
    public bool Found { get; init; }

    /// <summary>The stable negative-outcome token; <c>null</c> when <see cref="Found"/>.</summary>
    public string? Reason { get; init; }

    /// <summary>The customer-facing sentence for a negative outcome; <c>null</c> when <see cref="Found"/>.</summary>
    public string? Message { get; init; }

    /// <summary>The matched sale's detail view; <c>null</c> unless <see cref="Found"/>.</summary>
    public OriginalSaleSummary? Sale { get; init; }
}
