using System;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pull DTOs for store multi-currency, currency exchange rate and payment method master data.
/// </summary>

public sealed record StoreMultiCurrencyDto : PullDtoBase
{
    public string? StoreId { get; init; }                  // Store_No
    public string? FromCurrency { get; init; }             // From_Currency  (Char[10], ISO 4217)
    public string? ToCurrency { get; init; }               // To_Currency    (Char[10], ISO 4217)
    /// <summary>
    /// The Lcy and Amount pair together express the rate; both are plain decimals with no range
    /// enforced here, so zero arrives as zero.
    /// </summary>
    public decimal ExchangeRateLcy { get; init; }          // ExchangeRateLcy
    public decimal ExchangeRateAmount { get; init; }       // ExchangeRateAmount
    public decimal AmountRoundingPrecision { get; init; }  // AmountRoundingPrecision
}

/// <summary>
/// One rate row per currency and starting date; records are values only, so choosing the row in
/// effect for a given date is left to the caller.
/// </summary>
public sealed record CurrencyExchangeRateDto : PullDtoBase
{
    public string? CurrencyCode { get; init; }     // Currency_Code   (Char[10], ISO 4217)
    public DateTime StartingDate { get; init; }    // Starting_Date   (Date column)
    public decimal ExchangeRate { get; init; }     // ExchangeRate
}

/// <summary>
/// Payment-method setup for one tender code; nullable strings mean an absent source field stays
/// null rather than empty.
/// </summary>
public sealed record PaymentMethodDto : PullDtoBase
{
    public string? PaymentMethodCode { get; init; }     // Code                       (Char[20])
    public string? Description { get; init; }           // Description                (Text[50])
    /// <summary>
    /// Holds a payment method code, not a flag, despite the name; MaximumOvertender is read
    /// alongside it.
    /// </summary>
    public string? Overtender { get; init; }            // Overtender_Payment_Method_Code
    public decimal MaximumOvertender { get; init; }     // Maximum_Overtender
    public string? ChangeTenderCode { get; init; }      // Change_Tender_Code
    public string? Currency { get; init; }             // Currency_Type              (Char[10], ISO 4217)
    public bool OpenCashDrawer { get; init; }          // Open_Cash_Drawer           (Boolean)
    public bool StoreCredit { get; init; }             // Store_Credit               (Boolean)
    public bool AllowReturn { get; init; }             // Allow_Return               (Boolean)
    public bool RequireCommentOnPayment { get; init; } // Request_to_Enter_comm_on_payment (Boolean)
    public string? CommentPromptCaption { get; init; }  // Cmnt_on_payment_Prompt_cap  (Text[30])
    public decimal SurchargePct { get; init; }         // Surcharge_Pct
    /// <summary>
    /// Option fields arrive as their text captions, so comparisons must match the source strings
    /// exactly.
    /// </summary>
    public string? BalAccType { get; init; }            // Bal_Account_Type           (Option)
    public string? BalAccNo { get; init; }              // Bal_Account_No             (Code[20])
    public string? DefaultFunction { get; init; }       // Default_Function           (Option)
    /// <summary>
    /// These four flags gate which drawer operations may use this tender.
    /// </summary>
    public bool AllowForStartingAmount { get; init; }   // Allow_for_Starting_Amount
    public bool AllowForAddToDrawer { get; init; }      // Allow_for_Add_to_Drawer
    public bool AllowForRemoveFromDrawer { get; init; } // Allow_for_Remove_from_Drawer
    public bool AllowForClosingAmount { get; init; }    // Allow_for_Closing_Amount
    public bool EnableSafeDrop { get; init; }           // Enable_Safe_Drop           (Boolean)
    public bool EnableBankDrop { get; init; }           // Enable_Bank_Drop           (Boolean)
}
