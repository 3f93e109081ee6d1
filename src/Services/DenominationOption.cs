namespace BRARATIA.App.Services;

/// <summary>
/// One foreign-currency note/coin on a PayCurrency bundle grid, valued in
/// that payment currency (for example 100 for a $100 bill).
/// </summary>
public sealed record DenominationOption(decimal PayValue, string Description);
